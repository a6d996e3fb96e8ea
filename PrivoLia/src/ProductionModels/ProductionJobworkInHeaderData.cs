/*
 * Holds the header fields of a production jobwork-in voucher as bindable properties and reacts
 * when they are edited. Each notifying setter stores its value and calls FirePropertyChanged. That
 * method raises PropertyChanged and then runs a reaction for that property. Reference fields are
 * reset from null to empty objects, and branch, location and bin edits refresh stock balances in
 * the view model's body lists. A party edit loads account preferences, balance, addresses and
 * registration data through MasterPropertiesHelper, while price list, tax class and finished
 * quantity edits are pushed into the body and charge rows. Reactions run only while
 * PropertyChanged has a subscriber.
 */
using System;
using System.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;

namespace PrivoLia.ProductionModels
{
   /// <summary>
    /// Holds the header data of each field of a production jobwork in voucher.
   /// </summary>
    public class ProductionJobworkInHeaderData : System.ComponentModel.INotifyPropertyChanged
    {
        #region Constructors
        /// <summary>
        /// The owning view model. FirePropertyChanged reads its body, BOM, adhoc and charge lists
        /// and its PriceListList and ExecutiveList, and calls back into it for footer, charge
        /// summary and electricity updates. It must therefore be non-null whenever one of those
        /// reactions runs.
        /// </summary>
        private ProductionJobworkInViewModel _viewModel;
        /// <summary>
        /// Lookup helper for account preferences, balance, addresses and registration data; only
        /// the Party reaction uses it.
        /// </summary>
        private MasterPropertiesHelper _mph;
        public ProductionJobworkInHeaderData(ProductionJobworkInViewModel viewModel)
        {
            // Stored without a null check; nothing is read from it until a property reaction runs.
            _viewModel = viewModel;
            // Each header creates its own helper instance rather than receiving one.
            _mph = new MasterPropertiesHelper();
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// FirePropertyChanged checks this for null before doing anything else. Until a subscriber
        /// attaches, setters store their values silently and none of the reactions run, including
        /// the null resets and the party load.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;           
        /// <summary>
        /// Starts at the local time of construction. DueDate is derived from it only when Party
        /// changes.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// For Date Property.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            // No reaction handles Date, so setting it raises the event and nothing else; DueDate
            // is not moved.
            set { date = value; FirePropertyChanged("Date"); }
        }

        private string lastVNo = string.Empty;
        /// <summary>
        /// For LastVNo Property.
        /// </summary>
        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanged("LastVNo"); }
        }
        /// <summary>
        /// Backing field for DueDate, whose property sits with the date-format helpers further
        /// down. The Party reaction sets it to Date plus the party's due days, or to Date itself.
        /// </summary>
        private DateTime dueDate = DateTime.Now;
        

        /// <summary>
        /// Branch, Location and StorageBin form a chain: a location with a positive id is dropped
        /// while Branch.Id is 0, and a storage or adhoc bin while Location.Id is 0. Reassigning any
        /// of them triggers a balance refresh.
        /// </summary>
        CommonMstData branch = new CommonMstData();
        /// <summary>
        /// For Branch Property.
        /// </summary>
        public CommonMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
        }

        /// <summary>
        /// A null assigned here is replaced by an empty CommonMstData in the Currency reaction, as
        /// for most reference properties of this class.
        /// </summary>
        CommonMstData transCurrency = new CommonMstData();
        /// <summary>
        /// For Currency Property.
        /// </summary>
        public CommonMstData Currency
        {
            get { return transCurrency; }
            set { transCurrency = value; FirePropertyChanged("Currency"); }
        }

        CommonMstData exchangeRateType = new CommonMstData();
        /// <summary>
        /// For ExchangeRateType Property.
        /// </summary>
        public CommonMstData ExchangeRateType
        {
            get { return exchangeRateType; }
            set { exchangeRateType = value; FirePropertyChanged("ExchangeRateType"); }
        }

        /// <summary>
        /// Defaults to one; no reaction recomputes it when Currency or ExchangeRateType change.
        /// </summary>
        decimal exchangeRate = decimal.One;
        /// <summary>
        /// For ExchangeRate Property.
        /// </summary>
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); }
        }

        /// <summary>
        /// Only reset from null; unlike FinishedProductQty, changing it does not touch the body
        /// rows.
        /// </summary>
        CommonMstData finishedProduct = new CommonMstData();
        /// <summary>
        /// For FinishedProduct Property.
        /// </summary>
        public CommonMstData FinishedProduct
        {
            get { return finishedProduct; }
            set { finishedProduct = value; FirePropertyChanged("FinishedProduct"); }
        }

        /// <summary>
        /// Setting this copies the value into every body row and sets each row's Qty to its BOMQty
        /// times this value. With a BOMQty of 2.5 and a value of 4, that row's Qty becomes 10.
        /// </summary>
        decimal finishedProdcutQty = 0;
        /// <summary>
        /// For FinishedProductQty Property.
        /// </summary>
        public decimal FinishedProductQty
        {
            get { return finishedProdcutQty; }
            set { finishedProdcutQty = value; FirePropertyChanged("FinishedProductQty"); }
        }

        /// <summary>
        /// Set either directly or by the Party reaction when party-wise price lists are enabled.
        /// Each change reprices the body rows that have a product.
        /// </summary>
        CommonMstData priceList = new CommonMstData();
        /// <summary>
        /// For PriceList Property.
        /// </summary>
        public CommonMstData PriceList
        {
            get { return priceList; }
            set { priceList = value; FirePropertyChanged("PriceList"); }
        }

        CommonMstData voucherType = new CommonMstData();
        /// <summary>
        /// For VoucherType Property.
        /// </summary>
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; FirePropertyChanged("VoucherType"); }
        }

        /// <summary>
        /// May be assigned by the Party reaction from the view model's ExecutiveList; a null
        /// becomes an empty object.
        /// </summary>
        CommonMstData executive = new CommonMstData();
        /// <summary>
        /// For Executive Property.
        /// </summary>
        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }

        string refBillNo = string.Empty;
        /// <summary>
        /// For RefBillNo Property.
        /// </summary>
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanged("RefBillNo"); }
        }

        /// <summary>
        /// Defaults to construction time; RefBillDateAsString exposes it in year-month-day form.
        /// </summary>
        DateTime refBillDate = DateTime.Now;
        /// <summary>
        /// For RefBillDate Property.
        /// </summary>
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; FirePropertyChanged("RefBillDate"); }
        }        

        string remarks = string.Empty;
        /// <summary>
        /// For Remarks Property.
        /// </summary>
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }

        DateTime effectiveFrom = DateTime.Now;
        /// <summary>
        /// For EffectiveFrom Property.
        /// </summary>
        public DateTime EffectiveFrom
        {
            get { return effectiveFrom; }
            set { effectiveFrom = value; FirePropertyChanged("EffectiveFrom"); }
        }         

        bool select = false;
        /// <summary>
        /// For Select Property.
        /// </summary>
        public bool Select
        {
            get { return select; }
            set { select = value; FirePropertyChanged("Select"); }
        }

        int voucherNo = 0;
        /// <summary>
        /// For VoucherNo Property.
        /// </summary>
        public int VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; FirePropertyChanged("VoucherNo"); }
        }

        /// <summary>
        /// VoucherSeries and VoucherSeriesNo below are auto-properties. Their setters raise no
        /// PropertyChanged, so bound views are not told when they change.
        /// </summary>
        string voucherSeries = string.Empty;
        /// <summary>
        /// For VoucherSeries Property.
        /// </summary>
        public string VoucherSeries
        {
            get;
            set;
        }

        string voucherSeriesNo = string.Empty;
        /// <summary>
        /// For VoucherSeriesNo Property.
        /// </summary>
        public string VoucherSeriesNo
        {
            get;
            set;
        }

        /// <summary>
        /// A StorageBin id above zero is required, along with positive branch and location ids,
        /// before either balance refresh touches the body or BOM lists.
        /// </summary>
        CommonMstData storageBin = new CommonMstData();
        /// <summary>
        /// For StorageBin Property.
        /// </summary>
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set { storageBin = value; FirePropertyChanged("StorageBin"); }
        }

        /// <summary>
        /// Only reset from null; it plays no part in the balance lookups.
        /// </summary>
        CommonMstData toStorageBin = new CommonMstData();
        /// <summary>
        /// For ToStorageBin Property.
        /// </summary>
        public CommonMstData ToStorageBin
        {
            get { return toStorageBin; }
            set { toStorageBin = value; FirePropertyChanged("ToStorageBin"); }
        }

        /// <summary>
        /// Location.Id gates StorageBin and AdhocBin: a bin with a positive id is cleared while
        /// Location.Id is 0.
        /// </summary>
        CommonMstData location = new CommonMstData();
        /// <summary>
        /// For Location Property.
        /// </summary>
        public CommonMstData Location
        {
            get { return location; }
            set { location = value; FirePropertyChanged("Location"); }
        }

        decimal weightOfProduct = 0;
        /// <summary>
        /// For WeightOfProduct Property.
        /// </summary>
        public decimal WeightOfProduct
        {
            get { return weightOfProduct; }
            set { weightOfProduct = value; FirePropertyChanged("WeightOfProduct"); }
        }

        decimal finishedProductRate = 0;
        /// <summary>
        /// For FinishedProductRate Property.
        /// </summary>
        public decimal FinishedProductRate
        {
            get { return finishedProductRate; }
            set { finishedProductRate = value; FirePropertyChanged("FinishedProductRate"); }
        }

        /// <summary>
        /// The damaged and scrap bins are only reset from null; no balances depend on them.
        /// </summary>
        CommonMstData damagedBin = new CommonMstData();
        /// <summary>
        /// For DamagedBin Property.
        /// </summary>
        public CommonMstData DamagedBin
        {
            get { return damagedBin; }
            set { damagedBin = value; FirePropertyChanged("DamagedBin"); }
        }

        CommonMstData scrapBin = new CommonMstData();
        /// <summary>
        /// For ScrapBin Property.
        /// </summary>
        public CommonMstData ScrapBin
        {
            get { return scrapBin; }
            set { scrapBin = value; FirePropertyChanged("ScrapBin"); }
        }

        /// <summary>
        /// Typed as MstType rather than CommonMstData; a null is replaced with a new MstType.
        /// </summary>
        MstType productsGroupMstType = new MstType();
        /// <summary>
        /// For ProductsGroupMstType Property.
        /// </summary>
        public MstType ProductsGroupMstType
        {
            get { return productsGroupMstType; }
            set { productsGroupMstType = value; FirePropertyChanged("ProductsGroupMstType"); }
        }

        decimal rate = 0;
        /// <summary>
        /// For Rate Property.
        /// </summary>
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanged("Rate"); }
        }

        /// <summary>
        /// Each change calls the view model's GetConsumedElectricityUnits; nothing else is derived
        /// here.
        /// </summary>
        int elecUnits = 0;
        /// <summary>
        /// For ElecUnits Property.
        /// </summary>
        public int ElecUnits
        {
            get { return elecUnits; }
            set { elecUnits = value; FirePropertyChanged("ElecUnits"); }
        }

        /// <summary>
        /// Used instead of StorageBin for adhoc product balances. Its id must be above zero, along
        /// with the branch and location ids, before those balances refresh.
        /// </summary>
        CommonMstData adhocBin = new CommonMstData();
        /// <summary>
        /// For AdhocBin Property.
        /// </summary>
        public CommonMstData AdhocBin
        {
            get { return adhocBin; }
            set { adhocBin = value; FirePropertyChanged("AdhocBin"); }
        }

        /// <summary>
        /// Assigning a party drives the largest reaction. Preferences, balance, due date, price
        /// list, executive, both address sets and registration data are all reloaded through the
        /// helper.
        /// </summary>
        CommonMstData party = new CommonMstData();
        /// <summary>
        /// For Party Property.
        /// </summary>
        public CommonMstData Party
        {
            get { return party; }
            set { party = value; FirePropertyChanged("Party"); }
        }

        /// <summary>
        /// Filled from Party.Name by SetPartyAddressData on each Party change.
        /// </summary>
        string partyName = string.Empty;
        /// <summary>
        /// For PartyName Property.
        /// </summary>
        public string PartyName
        {
            get { return partyName; }
            set { partyName = value; FirePropertyChanged("PartyName"); }
        }

        /// <summary>
        /// PartyAddress1 through PartyAltEmail are overwritten from the party's address record on
        /// each Party change.
        /// </summary>
        string partyAddress1 = string.Empty;
        /// <summary>
        /// For PartyAddress1 Property.
        /// </summary>
        public string PartyAddress1
        {
            get { return partyAddress1; }
            set { partyAddress1 = value; FirePropertyChanged("PartyAddress1"); }
        }

        string partyAddress2 = string.Empty;
        /// <summary>
        /// For PartyAddress2 Property.
        /// </summary>
        public string PartyAddress2
        {
            get { return partyAddress2; }
            set { partyAddress2 = value; FirePropertyChanged("PartyAddress2"); }
        }

        string partyAddress3 = string.Empty;
        /// <summary>
        /// For PartyAddress3 Property.
        /// </summary>
        public string PartyAddress3
        {
            get { return partyAddress3; }
            set { partyAddress3 = value; FirePropertyChanged("PartyAddress3"); }
        }

        string partyCity = string.Empty;
        /// <summary>
        /// For PartyCity Property.
        /// </summary>
        public string PartyCity
        {
            get { return partyCity; }
            set { partyCity = value; FirePropertyChanged("PartyCity"); }
        }

        string partyState = string.Empty;
        /// <summary>
        /// For PartyState Property.
        /// </summary>
        public string PartyState
        {
            get { return partyState; }
            set { partyState = value; FirePropertyChanged("PartyState"); }
        }

        string partyCountry = string.Empty;
        /// <summary>
        /// For PartyCountry Property.
        /// </summary>
        public string PartyCountry
        {
            get { return partyCountry; }
            set { partyCountry = value; FirePropertyChanged("PartyCountry"); }
        }

        string partyPIN = string.Empty;
        /// <summary>
        /// For PartyPIN Property.
        /// </summary>
        public string PartyPIN
        {
            get { return partyPIN; }
            set { partyPIN = value; FirePropertyChanged("PartyPIN"); }
        }

        string partyMobileNo = string.Empty;
        /// <summary>
        /// For PartyMobileNo Property.
        /// </summary>
        public string PartyMobileNo
        {
            get { return partyMobileNo; }
            set { partyMobileNo = value; FirePropertyChanged("PartyMobileNo"); }
        }

        string partyAltMobileNo = string.Empty;
        /// <summary>
        /// For PartyAltMobileNo Property.
        /// </summary>
        public string PartyAltMobileNo
        {
            get { return partyAltMobileNo; }
            set { partyAltMobileNo = value; FirePropertyChanged("PartyAltMobileNo"); }
        }

        string partyOfficeNo = string.Empty;
        /// <summary>
        /// For PartyOfficeNo Property.
        /// </summary>
        public string PartyOfficeNo
        {
            get { return partyOfficeNo; }
            set { partyOfficeNo = value; FirePropertyChanged("PartyOfficeNo"); }
        }

        string partyResidenceNo = string.Empty;
        /// <summary>
        /// For PartyResidenceNo Property.
        /// </summary>
        public string PartyResidenceNo
        {
            get { return partyResidenceNo; }
            set { partyResidenceNo = value; FirePropertyChanged("PartyResidenceNo"); }
        }

        string partyContactPerson = string.Empty;
        /// <summary>
        /// For PartyContactPerson Property.
        /// </summary>
        public string PartyContactPerson
        {
            get { return partyContactPerson; }
            set { partyContactPerson = value; FirePropertyChanged("PartyContactPerson"); }
        }

        string partyEmail = string.Empty;
        /// <summary>
        /// For PartyEmail Property.
        /// </summary>
        public string PartyEmail
        {
            get { return partyEmail; }
            set { partyEmail = value; FirePropertyChanged("PartyEmail"); }
        }

        string partyAltEmail = string.Empty;
        /// <summary>
        /// For PartyAltEmail Property.
        /// </summary>
        public string PartyAltEmail
        {
            get { return partyAltEmail; }
            set { partyAltEmail = value; FirePropertyChanged("PartyAltEmail"); }
        }

        /// <summary>
        /// The PartySec fields mirror the primary address fields, but they are filled from the
        /// delivery address lookup.
        /// </summary>
        string partySecAddress1 = string.Empty;
        /// <summary>
        /// For PartySecAddress1 Property.
        /// </summary>
        public string PartySecAddress1
        {
            get { return partySecAddress1; }
            set { partySecAddress1 = value; FirePropertyChanged("PartySecAddress1"); }
        }

        string partySecAddress2 = string.Empty;
        /// <summary>
        /// For PartySecAddress2 Property.
        /// </summary>
        public string PartySecAddress2
        {
            get { return partySecAddress2; }
            set { partySecAddress2 = value; FirePropertyChanged("PartySecAddress2"); }
        }

        string partySecAddress3 = string.Empty;
        /// <summary>
        /// For PartySecAddress3 Property.
        /// </summary>
        public string PartySecAddress3
        {
            get { return partySecAddress3; }
            set { partySecAddress3 = value; FirePropertyChanged("PartySecAddress3"); }
        }

        string partySecCity = string.Empty;
        /// <summary>
        /// For PartySecCity Property.
        /// </summary>
        public string PartySecCity
        {
            get { return partySecCity; }
            set { partySecCity = value; FirePropertyChanged("PartySecCity"); }
        }

        string partySecState = string.Empty;
        /// <summary>
        /// For PartySecState Property.
        /// </summary>
        public string PartySecState
        {
            get { return partySecState; }
            set { partySecState = value; FirePropertyChanged("PartySecState"); }
        }

        string partySecCountry = string.Empty;
        /// <summary>
        /// For PartySecCountry Property.
        /// </summary>
        public string PartySecCountry
        {
            get { return partySecCountry; }
            set { partySecCountry = value; FirePropertyChanged("PartySecCountry"); }
        }

        string partySecPIN = string.Empty;
        /// <summary>
        /// For PartySecPIN Property.
        /// </summary>
        public string PartySecPIN
        {
            get { return partySecPIN; }
            set { partySecPIN = value; FirePropertyChanged("PartySecPIN"); }
        }

        string partySecMobileNo = string.Empty;
        /// <summary>
        /// For PartySecMobileNo Property.
        /// </summary>
        public string PartySecMobileNo
        {
            get { return partySecMobileNo; }
            set { partySecMobileNo = value; FirePropertyChanged("PartySecMobileNo"); }
        }

        string partySecAltMobileNo = string.Empty;
        /// <summary>
        /// For PartySecAltMobileNo Property.
        /// </summary>
        public string PartySecAltMobileNo
        {
            get { return partySecAltMobileNo; }
            set { partySecAltMobileNo = value; FirePropertyChanged("PartySecAltMobileNo"); }
        }

        string partySecOfficeNo = string.Empty;
        /// <summary>
        /// For PartySecOfficeNo Property.
        /// </summary>
        public string PartySecOfficeNo
        {
            get { return partySecOfficeNo; }
            set { partySecOfficeNo = value; FirePropertyChanged("PartySecOfficeNo"); }
        }

        string partySecResidenceNo = string.Empty;
        /// <summary>
        /// For PartySecResidenceNo Property.
        /// </summary>
        public string PartySecResidenceNo
        {
            get { return partySecResidenceNo; }
            set { partySecResidenceNo = value; FirePropertyChanged("PartySecResidenceNo"); }
        }

        string partySecContactPerson = string.Empty;
        /// <summary>
        /// For PartySecContactPerson Property.
        /// </summary>
        public string PartySecContactPerson
        {
            get { return partySecContactPerson; }
            set { partySecContactPerson = value; FirePropertyChanged("PartySecContactPerson"); }
        }

        string partySecEmail = string.Empty;
        /// <summary>
        /// For PartySecEmail Property.
        /// </summary>
        public string PartySecEmail
        {
            get { return partySecEmail; }
            set { partySecEmail = value; FirePropertyChanged("PartySecEmail"); }
        }

        string partySecAltEmail = string.Empty;
        /// <summary>
        /// For PartySecAltEmail Property.
        /// </summary>
        public string PartySecAltEmail
        {
            get { return partySecAltEmail; }
            set { partySecAltEmail = value; FirePropertyChanged("PartySecAltEmail"); }
        }

        /// <summary>
        /// PartyPAN through PartyCEDivision are copied from the party's registration record.
        /// </summary>
        string partyPAN = string.Empty;
        /// <summary>
        /// For PartyPAN Property.
        /// </summary>
        public string PartyPAN
        {
            get { return partyPAN; }
            set { partyPAN = value; FirePropertyChanged("PartyPAN"); }
        }

        string partyTIN = string.Empty;
        /// <summary>
        /// For PartyTIN Property.
        /// </summary>
        public string PartyTIN
        {
            get { return partyTIN; }
            set { partyTIN = value; FirePropertyChanged("PartyTIN"); }
        }

        string partyGST = string.Empty;
        /// <summary>
        /// For PartyGST Property.
        /// </summary>
        public string PartyGST
        {
            get { return partyGST; }
            set { partyGST = value; FirePropertyChanged("PartyGST"); }
        }

        string partyCST = string.Empty;
        /// <summary>
        /// For PartyCST Property.
        /// </summary>
        public string PartyCST
        {
            get { return partyCST; }
            set { partyCST = value; FirePropertyChanged("PartyCST"); }
        }

        string partyLicenceNo = string.Empty;
        /// <summary>
        /// For PartyLicenceNo Property.
        /// </summary>
        public string PartyLicenceNo
        {
            get { return partyLicenceNo; }
            set { partyLicenceNo = value; FirePropertyChanged("PartyLicenceNo"); }
        }

        string partyCENo = string.Empty;
        /// <summary>
        /// For PartyCENo Property.
        /// </summary>
        public string PartyCENo
        {
            get { return partyCENo; }
            set { partyCENo = value; FirePropertyChanged("PartyCENo"); }
        }

        string partyCEDivision = string.Empty;
        /// <summary>
        /// For PartyCEDivision Property.
        /// </summary>
        public string PartyCEDivision
        {
            get { return partyCEDivision; }
            set { partyCEDivision = value; FirePropertyChanged("PartyCEDivision"); }
        }

        /// <summary>
        /// Set to the name of the party's Group only when Party.Id is above zero; otherwise the
        /// previous value stays.
        /// </summary>
        string partyGroup = string.Empty;
        /// <summary>
        /// For PartyGroup Property.
        /// </summary>
        public string PartyGroup
        {
            get { return partyGroup; }
            set { partyGroup = value; FirePropertyChanged("PartyGroup"); }
        }

        /// <summary>
        /// Copied from the party's Description only when Party.Id is above zero.
        /// </summary>
        string description = string.Empty;
        /// <summary>
        /// For Description Property.
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; FirePropertyChanged("Description"); }
        }

        /// <summary>
        /// PartyCreditLimit, PartyCreditDays and PartyLeadDays come from the party's account
        /// preferences, again only when Party.Id is above zero.
        /// </summary>
        decimal partyCreditLimit = 0;
        /// <summary>
        /// For PartyCreditLimit Property.
        /// </summary>
        public decimal PartyCreditLimit
        {
            get { return partyCreditLimit; }
            set { partyCreditLimit = value; FirePropertyChanged("PartyCreditLimit"); }
        }

        int partyCreditDays = 0;
        /// <summary>
        /// For Party CreditDays Property.
        /// </summary>
        public int PartyCreditDays
        {
            get { return partyCreditDays; }
            set { partyCreditDays = value; FirePropertyChanged("PartyCreditDays"); }
        }

        int partyLeadDays = 0;
        /// <summary>
        /// For Party LeadDays Property.
        /// </summary>
        public int PartyLeadDays
        {
            get { return partyLeadDays; }
            set { partyLeadDays = value; FirePropertyChanged("PartyLeadDays"); }
        }

        /// <summary>
        /// Zeroed when Party is assigned null, and fetched with GetAccountBalanceData when Party.Id
        /// is above zero. For any other party with an id of zero or less, it keeps its earlier
        /// value.
        /// </summary>
        decimal partyBalance = 0;
        /// <summary>
        /// For Party Balance Property.
        /// </summary>
        public decimal PartyBalance
        {
            get { return partyBalance; }
            set { partyBalance = value; FirePropertyChanged("PartyBalance"); }
        }

        bool inclusive = false;
        /// <summary>
        /// For Inclusive Property.
        /// </summary>
        public bool Inclusive
        {
            get { return inclusive; }
            set { inclusive = value; FirePropertyChanged("Inclusive"); }
        }

        /// <summary>
        /// Has no reaction, so a null assigned here stays null, unlike the properties that reset on
        /// null.
        /// </summary>
        CommonMstData contraAccount = new CommonMstData();
        /// <summary>
        /// For ContraAccount Property.
        /// </summary>
        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; FirePropertyChanged("ContraAccount"); }
        }

        int manualVoucher = 0;
        /// <summary>
        /// For ManualVoucher Property.
        /// </summary>
        public int ManualVoucher
        {
            get { return manualVoucher; }
            set { manualVoucher = value; FirePropertyChanged("ManualVoucher"); }
        }

        /// <summary>
        /// Set by the Party reaction as well as directly. The format helpers below read the backing
        /// field.
        /// </summary>
        public DateTime DueDate
        {
            get { return dueDate; }
            set { dueDate = value; FirePropertyChanged("DueDate"); }
        }
        /// <summary>
        /// DueDateAsString and DueDateAsyyyyMMdd produce the same year-month-day text. The other
        /// two put day or month first, and all four are hyphen-separated.
        /// </summary>
        public string DueDateAsString { get { return dueDate.ToString("yyyy-MM-dd"); } }
        public string DueDateAsddMMyyyy { get { return dueDate.ToString("dd-MM-yyyy"); } }
        public string DueDateAsMMddyyyy { get { return dueDate.ToString("MM-dd-yyyy"); } }
        public string DueDateAsyyyyMMdd { get { return dueDate.ToString("yyyy-MM-dd"); } }

        /// <summary>
        /// Same pattern for Date: the first two return identical year-month-day strings.
        /// </summary>
        public string DateAsString { get { return date.ToString("yyyy-MM-dd"); } }
        public string DateAsyyyyMMdd { get { return date.ToString("yyyy-MM-dd"); } }
        public string DateAsddMMyyyy { get { return date.ToString("dd-MM-yyyy"); } }
        public string DateAsMMddyyyy { get { return date.ToString("MM-dd-yyyy"); } }
        /// <summary>
        /// RefBillDate and EffectiveFrom are offered only in year-month-day form.
        /// </summary>
        public string RefBillDateAsString { get { return refBillDate.ToString("yyyy-MM-dd"); } }
        public string EffectiveFromAsyyyyMMdd { get { return effectiveFrom.ToString("yyyy-MM-dd"); } }

        #region Import/Export Property
        /// <summary>
        /// A plain integer with change notification and no reaction.
        /// </summary>
        int import = 0;
        /// <summary>
        /// For Import Property.
        /// </summary>
        public int Import
        {
            get { return import; }
            set { import = value; FirePropertyChanged("Import"); }
        }

        /// <summary>
        /// Changing the tax class reapplies tax rates to the product rows and assigns it to every
        /// charge or deduction row.
        /// </summary>
        CommonMstData taxClass = new CommonMstData();
        /// <summary>
        /// For TaxClass Property.
        /// </summary>
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; FirePropertyChanged("TaxClass"); }
        }

        /// <summary>
        /// No reaction is attached, so a null assigned here stays null.
        /// </summary>
        CommonMstData roundoffAccount = new CommonMstData();
        /// <summary>
        /// For Round Off Account Property.
        /// </summary>
        public CommonMstData RoundoffAccount
        {
            get { return roundoffAccount; }
            set { roundoffAccount = value; FirePropertyChanged("RoundoffAccount"); }
        }

        /// <summary>
        /// The Agent and Transporter setters do not call FirePropertyChanged. Assigning them
        /// neither notifies bound views nor resets a null.
        /// </summary>
        CommonMstData agent = new CommonMstData();
        /// <summary>
        /// For Agent Property.
        /// </summary>
        public CommonMstData Agent
        {
            get { return agent; }
            set { agent = value; }
        }

        CommonMstData transporter = new CommonMstData();
        /// <summary>
        /// For Transporter Property.
        /// </summary>
        public CommonMstData Transporter
        {
            get { return transporter; }
            set { transporter = value; }
        }

        /// <summary>
        /// Reset from null like TaxType and CostCentre, with no further effect.
        /// </summary>
        CommonMstData vatAccount = new CommonMstData();
        /// <summary>
        /// For VAT Account Property
        /// </summary>
        public CommonMstData VATAccount
        {
            get { return vatAccount; }
            set { vatAccount = value; FirePropertyChanged("VATAccount"); }
        }

        CommonMstData taxType = new CommonMstData();
        /// <summary>
        /// For Tax Type Property
        /// </summary>
        public CommonMstData TaxType
        {
            get { return taxType; }
            set { taxType = value; FirePropertyChanged("TaxType"); }
        }

        string broker = string.Empty;
        /// <summary>
        /// For Broker property.
        /// </summary>
        public string Broker
        {
            get { return broker; }
            set { broker = value; FirePropertyChanged("Broker"); }
        }

        string waybill = string.Empty;
        /// <summary>
        /// For Way Bill property.
        /// </summary>
        public string Waybill
        {
            get { return waybill; }
            set { waybill = value; FirePropertyChanged("Waybill"); }
        }

        string vehicle = string.Empty;
        /// <summary>
        /// For Vehicle property.
        /// </summary>
        public string Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; FirePropertyChanged("Vehicle"); }
        }

        string driver = string.Empty;
        /// <summary>
        /// For Driver property.
        /// </summary>
        public string Driver
        {
            get { return driver; }
            set { driver = value; FirePropertyChanged("Driver"); }
        }

        CommonMstData costCentre = new CommonMstData();
        /// <summary>
        /// For Cost Centre Property
        /// </summary>
        public CommonMstData CostCentre
        {
            get { return costCentre; }
            set { costCentre = value; FirePropertyChanged("CostCentre"); }
        }

        string lrNo = string.Empty;
        /// <summary>
        /// For LRNo Property.
        /// </summary>
        public string LRNo
        {
            get { return lrNo; }
            set { lrNo = value; FirePropertyChanged("LRNo"); }
        }

        /// <summary>
        /// Defaults to construction time and is exposed in three formats below.
        /// </summary>
        DateTime lrDate = DateTime.Now;
        /// <summary>
        /// For LR Date Property.
        /// </summary>
        public DateTime LRDate
        {
            get { return lrDate; }
            set { lrDate = value; FirePropertyChanged("LRDate"); }
        }
        /// <summary>
        /// LRDateAsString is in year-month-day form; the other two put day or month first.
        /// </summary>
        public string LRDateAsString { get { return lrDate.ToString("yyyy-MM-dd"); } }
        public string LRDateAsddMMyyyy { get { return lrDate.ToString("dd-MM-yyyy"); } }
        public string LRDateAsMMddyyyy { get { return lrDate.ToString("MM-dd-yyyy"); } }
        #endregion

        #endregion

        #region Public Methods

        /// <summary>
        /// For Property changed events.
        /// </summary>
        /// <param name="propertyName"></param>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscriber there is neither an event nor any reaction. Once a view binds,
            // every notifying setter runs through here.
            if (PropertyChanged != null)
            {
                // An empty or null name is ignored entirely.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Subscribers are notified before the reaction runs. Any assignments made
                    // below then raise their own events afterwards, re-entering this method.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    #region PropertyChanged Handling
                    // Resetting Branch from null re-enters this method through the setter, which
                    // already refreshes balances with the new empty branch. The outer call then
                    // refreshes them again.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }
                        if (Branch != null)
                        {
                            // Both refreshes read the backing fields and do nothing unless the
                            // branch, location and bin ids are all above zero, so an incomplete
                            // selection leaves existing balances as they were.
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                            // This call covers the BOM and adhoc material receipt lists, so a
                            // Branch or Location change refreshes all three lists.
                            SetBodyProductBalanceByChangeOfBranchOrLocationInMaterialReceiptsOfPO(branch.Id, location.Id);
                            //Get balance of product and assign to balance column in body
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if ((Location == null))
                        {
                            Location = new CommonMstData();
                        }
                        // A location cannot stand without a branch. With Branch.Id 0 and a
                        // positive Location.Id, Location is set to null, and the nested call turns
                        // that into an empty CommonMstData.
                        if (Branch.Id == 0)
                        {
                            if (Location.Id > 0)
                            {
                                Location = null;
                            }
                        }
                        // After any nested reset Location is non-null here, so balances are
                        // refreshed with whatever ids remain.
                        if (Location != null)
                        {
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                            SetBodyProductBalanceByChangeOfBranchOrLocationInMaterialReceiptsOfPO(branch.Id, location.Id);
                            //Get balance of product and assign to balance column in body
                        }
                    }
                    else if (propertyName.Equals("StorageBin"))
                    {
                        // A null bin becomes an empty object first, so the StorageBin.Id read that
                        // follows has an object to read.
                        if ((StorageBin == null))
                        {
                            StorageBin = new CommonMstData();
                        }
                        // The same rule one level down: a positive bin is cleared while
                        // Location.Id is 0.
                        if (Location.Id == 0)
                        {
                            if (StorageBin.Id > 0)
                            {
                                StorageBin = null;
                            }
                        }
                        // As with Location, StorageBin is non-null here after any reset. The
                        // refresh still needs a positive StorageBin.Id to change anything.
                        if (StorageBin != null)
                        {
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                            SetBodyProductBalanceByChangeOfBranchOrLocationInMaterialReceiptsOfPO(branch.Id, location.Id);
                            //Get balance of product and assign to balance column in body
                        }

                    }
                    else if (propertyName.Equals("ToStorageBin"))
                    {
                        // ToStorageBin, DamagedBin and ScrapBin are only kept non-null; they feed
                        // no balance lookup.
                        if ((ToStorageBin == null))
                        {
                            ToStorageBin = new CommonMstData();
                        }

                    }
                    else if (propertyName.Equals("DamagedBin"))
                    {
                        if ((DamagedBin == null))
                        {
                            DamagedBin = new CommonMstData();
                        }

                    }
                    else if (propertyName.Equals("ScrapBin"))
                    {
                        if ((ScrapBin == null))
                        {
                            ScrapBin = new CommonMstData();
                        }

                    }
                    else if (propertyName.Equals("AdhocBin"))
                    {
                        if ((AdhocBin == null))
                        {
                            AdhocBin = new CommonMstData();
                        }
                        // AdhocBin follows the StorageBin rule, but it refreshes only the material
                        // receipt lists, because that is where AdhocBin is used.
                        if (Location.Id == 0)
                        {
                            if (AdhocBin.Id > 0)
                            {
                                AdhocBin = null;
                            }
                        }
                        if (AdhocBin != null)
                        {
                            SetBodyProductBalanceByChangeOfBranchOrLocationInMaterialReceiptsOfPO(branch.Id, location.Id);
                            //Get balance of product and assign to balance column in body
                        }

                    }
                    else if (propertyName == "Party")
                    {
                        // Resetting a null party re-enters this method with the empty party. That
                        // nested call runs the full load below once, before the outer call zeroes
                        // PartyBalance and continues.
                        if ((Party == null))
                        {
                            Party = new CommonMstData();
                            PartyBalance = 0;
                        }
                        // Preferences are fetched even when Party.Id is 0. The due date, price
                        // list, executive and address steps below use the result either way; the
                        // id check guards only the descriptive and credit fields.
                        var iAMDP = _mph.GetMstAccountPreferencesDataByGivenId(Party.Id);
                        if ((Party != null))
                        {
                            // For an id of zero or less, Description, credit limit, credit and
                            // lead days, group and balance keep their previous values.
                            if (Party.Id > 0)
                            {
                                Description = party.Description;
                                PartyCreditLimit = iAMDP.CreditLimit;
                                PartyCreditDays = iAMDP.DueDays;
                                PartyLeadDays = iAMDP.LeadDays;
                                PartyGroup = party.Group.Name;
                                PartyBalance = _mph.GetAccountBalanceData(Party.Id);
                            }
                            // Due days above zero offset DueDate from Date; otherwise DueDate
                            // equals Date. With 30 due days, DueDate becomes Date plus 30 days,
                            // using whatever Date holds at the moment the party is chosen.
                            if (iAMDP.DueDays > 0)
                            {
                                DueDate = date.AddDays(iAMDP.DueDays);
                            }
                            else
                            {
                                DueDate = date;
                            }
                            // When party-wise price lists are on, the first PriceListList entry
                            // whose Id matches the preference's price list is taken. With no
                            // match, PriceList is set to null, which its own reaction replaces
                            // with an empty object before repricing the rows.
                            if (LoginUserOptions.EnablePartyWisePriceListInPurchase)
                            {
                                var priceListList = _viewModel.PriceListList.Where(x => x.Id.Equals(iAMDP.PriceList.Id)).ToList();
                                // ToList returns a list even when nothing matches, so the Count
                                // test decides between a match and null.
                                if (priceListList != null && priceListList.Count > 0)
                                {
                                    PriceList = priceListList[0];
                                }
                                else
                                {
                                    PriceList = null;
                                }
                            }
                            // Executives follow the same match-or-null pattern against
                            // ExecutiveList, under their own option.
                            if (LoginUserOptions.EnablePartyWiseExecutivesInPurchase)
                            {
                                var exec = _viewModel.ExecutiveList.Where(x => x.Id.Equals(iAMDP.Executive.Id)).ToList();
                                if (exec != null && exec.Count > 0)
                                {
                                    Executive = exec[0];
                                }
                                else
                                {
                                    Executive = null;
                                }
                            }
                            // Addresses and registration data are looked up by the party id and
                            // copied field by field. Each setter fires its own PropertyChanged.
                            var AccountAddressData = _mph.GetMstAddressDataByGivenId(Party.Id);
                            var AccountDeliveryAddressData = _mph.GetMstDeliveryAddressDataByGivenId(Party.Id);
                            var AccountRegistrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Party.Id);
                            // SetPartyAddressData also copies Party.Name into PartyName.
                            SetPartyAddressData(AccountAddressData);
                            SetPartyDeliveryAddressData(AccountDeliveryAddressData);
                            SetPartyRegistrationInfoData(AccountRegistrationInfoData);
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        // The VoucherType, Executive, Currency and ExchangeRateType reactions only
                        // replace null with an empty CommonMstData. The setter call re-enters this
                        // method once with the new object.
                        if ((VoucherType == null))
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if ((Executive == null))
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        if ((Currency == null))
                        {
                            Currency = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        if ((ExchangeRateType == null))
                        {
                            ExchangeRateType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        // A null price list becomes empty first, so the repricing loop always sees
                        // a non-null PriceList.
                        if ((PriceList == null))
                        {
                            PriceList = new CommonMstData();
                        }
                        // Each body row with a product id above zero calls
                        // SetRateMRPAndDiscRateByChangeOfProductOrUnit; rows without a product are
                        // skipped.
                        if (PriceList != null && _viewModel._bodyDataSource != null)
                        {
                            foreach (ProductionJobworkInBodyData iBMBD in _viewModel._bodyDataSource)
                            {
                                if (iBMBD.Product.Id > 0)
                                {
                                    iBMBD.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                }
                            }
                        }
                    }
                    else if (propertyName == "FinishedProduct")
                    {
                        if ((FinishedProduct == null))
                        {
                            FinishedProduct = new CommonMstData();
                        }
                    }
                    else if (propertyName == "FinishedProductQty")
                    {
                        // Every body row receives the header's finished quantity and has its Qty
                        // recomputed as BOMQty times that quantity.
                        foreach (ProductionJobworkInBodyData iBMBD in _viewModel._bodyDataSource)
                        {
                            iBMBD.FinishedProductQty = FinishedProductQty;
                            iBMBD.Qty = iBMBD.BOMQty * iBMBD.FinishedProductQty;
                            // The footer is refreshed inside the loop, once per row, so an empty
                            // body list leaves it untouched.
                            _viewModel.UpdateFooterData();
                        }
                    }
                    else if (propertyName.Equals("ProductsGroupMstType"))
                    {
                        // The group type is reset with a new MstType rather than a CommonMstData.
                        if ((ProductsGroupMstType == null))
                        {
                            ProductsGroupMstType = new MstType();
                        }

                    }
                    else if (propertyName == "ElecUnits")
                    {
                        _viewModel.GetConsumedElectricityUnits();
                    }
                    else if (propertyName == "VATAccount")
                    {
                        // VATAccount, TaxType and CostCentre are likewise only reset from null.
                        if ((VATAccount == null))
                        {
                            VATAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TaxType")
                    {
                        if ((TaxType == null))
                        {
                            TaxType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CostCentre")
                    {
                        if ((CostCentre == null))
                        {
                            CostCentre = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TaxClass")
                    {
                        // A null tax class is reset first. That nested call already reapplies
                        // rates and charges, and the outer call repeats the work with the same
                        // object.
                        if ((TaxClass == null))
                        {
                            TaxClass = new CommonMstData();                            
                        }
                        // For every row whose product is non-null with a positive id, tax rates
                        // are applied before SetInclFields runs.
                        if (TaxClass != null && _viewModel._bodyDataSource != null)
                        {
                            foreach (ProductionJobworkInBodyData iBMBD in _viewModel._bodyDataSource)
                            {
                                if ((iBMBD.Product != null) && (iBMBD.Product.Id > 0))
                                {
                                    iBMBD.SetTaxRates();
                                    iBMBD.SetInclFields();
                                }
                            }
                        }
                        // For Charge Deduction
                        if (TaxClass != null && _viewModel._chargesDeductionDataSource != null)
                        {
                            // Select is lazy, so ToList is what actually assigns TaxClass to each
                            // charge or deduction row.
                            var finalItems = _viewModel._chargesDeductionDataSource.Select(x =>
                            {
                                x.TaxClass = TaxClass;
                                return x;
                            }).ToList();
                            // The charge and deduction summary is recomputed once every row
                            // carries the new class.
                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Set Balance Quantity in Body based on Branch and Location
        /// </summary>
        /// <param name="branchId"></param>
        /// <param name="locationId"></param>
        public void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            // Runs only when the view model has a body list and the branch, location and
            // StorageBin ids are all above zero; otherwise balances stay as they are.
            if (_viewModel._bodyDataSource != null)
            {
                if (branchId > 0 && locationId > 0 && StorageBin.Id > 0)
                {
                    // Rows with a product id above zero get their Balance from
                    // GetBalanceByBranchAndLocation, using the given branch and location plus the
                    // header's StorageBin. ToList forces the lazy Select so the assignments take
                    // place.
                    var finalItems = _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                    {
                        x.Balance = x.GetBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product);
                        return x;
                    }).ToList();
                }
            }
        }

        /// <summary>
        /// Set Balance Quantity in Body based on Branch and Location
        /// </summary>
        /// <param name="branchId"></param>
        /// <param name="locationId"></param>
        public void SetBodyProductBalanceByChangeOfBranchOrLocationInMaterialReceiptsOfPO(long branchId, long locationId)
        {
            // BOM product rows are refreshed against StorageBin, in the same way as the body list.
            if (_viewModel._bodyDataSourceForBOMProducts != null)
            {
                if (branchId > 0 && locationId > 0 && StorageBin.Id > 0)
                {
                    var finalItems = _viewModel._bodyDataSourceForBOMProducts.Where(y => y.Product.Id > 0).Select(x =>
                    {
                        x.Balance = x.GetBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product);
                        return x;
                    }).ToList();
                }
            }
            // Adhoc rows are refreshed separately against AdhocBin and keyed on Component rather
            // than Product. Either list can update while the other is skipped.
            if (_viewModel._bodyDataSourceForAdhocProducts != null)
            {
                if (branchId > 0 && locationId > 0 && AdhocBin.Id > 0)
                {
                    var finalItems = _viewModel._bodyDataSourceForAdhocProducts.Where(y => y.Component.Id > 0).Select(x =>
                    {
                        x.Balance = x.GetBalanceByBranchAndLocation(branchId, locationId, AdhocBin.Id, x.Component);
                        return x;
                    }).ToList();
                }
            }
        }        

        /// <summary>
        /// Copies the party's primary address record into the Party fields and its name into
        /// PartyName. It reads Party directly, so Party must be set, and each assignment raises its
        /// own PropertyChanged.
        /// </summary>
        private void SetPartyAddressData(AccountAddressData addressData)
        {
            PartyName = Party.Name;
            PartyAddress1 = addressData.Address1;
            PartyAddress2 = addressData.Address2;
            PartyAddress3 = addressData.Address3;
            PartyCity = addressData.City;
            PartyState = addressData.State;
            PartyCountry = addressData.Country;
            PartyMobileNo = addressData.MobileNo;
            PartyAltMobileNo = addressData.AltMobileNo;
            PartyPIN = addressData.PIN;
            PartyOfficeNo = addressData.OfficeNo;
            PartyResidenceNo = addressData.ResidenceNo;
            PartyContactPerson = addressData.ContactPerson;
            PartyEmail = addressData.Email;
            PartyAltEmail = addressData.AltEmail;
        }

        /// <summary>
        /// Same mapping as SetPartyAddressData, but it fills the PartySec fields from the delivery
        /// address record and leaves PartyName alone.
        /// </summary>
        private void SetPartyDeliveryAddressData(AccountAddressData addressData)
        {
            PartySecAddress1 = addressData.Address1;
            PartySecAddress2 = addressData.Address2;
            PartySecAddress3 = addressData.Address3;
            PartySecCity = addressData.City;
            PartySecState = addressData.State;
            PartySecCountry = addressData.Country;
            PartySecMobileNo = addressData.MobileNo;
            PartySecAltMobileNo = addressData.AltMobileNo;
            PartySecPIN = addressData.PIN;
            PartySecOfficeNo = addressData.OfficeNo;
            PartySecResidenceNo = addressData.ResidenceNo;
            PartySecContactPerson = addressData.ContactPerson;
            PartySecEmail = addressData.Email;
            PartySecAltEmail = addressData.AltEmail;
        }

        /// <summary>
        /// Copies the registration record into PartyPAN through PartyCEDivision, each setter
        /// raising its own event.
        /// </summary>
        private void SetPartyRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            PartyPAN = registrationInfoData.PAN;
            PartyTIN = registrationInfoData.TIN;
            PartyGST = registrationInfoData.GST;
            PartyCST = registrationInfoData.CST;
            PartyLicenceNo = registrationInfoData.LicenceNo;
            PartyCENo = registrationInfoData.CENo;
            PartyCEDivision = registrationInfoData.CEDivision;
        }


        #endregion
    }
}
