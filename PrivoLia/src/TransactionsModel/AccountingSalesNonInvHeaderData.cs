/*
 * Holds the header of a non-inventory accounting sales voucher as bindable state. Each property
 * setter stores its value and calls FirePropertyChanges, which raises PropertyChanged and then,
 * for selected property names, derives other fields. Choosing a Branch or Party pulls address,
 * registration, bank, preference and balance data through MasterPropertiesHelper into flat string
 * and number properties. Date, Currency and ExchangeRateType changes re-read ExchangeRate through
 * ListHelper. Null reference selections are swapped for a new CommonMstData through their own
 * setters, so the handler re-enters itself. The owning view model supplies the lookup lists and
 * the body rows that some changes clear or recompute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// Implements INotifyPropertyChanged so bound controls refresh. Every public property except
    /// VoucherSeriesNo and the read-only formatted date strings raises the event under its own
    /// name. The setters never compare old and new values, so assigning an unchanged value still
    /// raises the event and reruns any side effects below.
    /// </summary>
    public class AccountingSalesNonInvHeaderData: INotifyPropertyChanged
    {
        /// <summary>
        /// Used for the server date in the constructor and for the exchange-rate lookups on Date,
        /// Currency and ExchangeRateType changes. GetCurrencyProperties creates its own ListHelper
        /// instead of using this one.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// Owning view model. Its PriceListList, DiscStructureList, ExecutiveList, AgentList,
        /// TransporterList and _bodyDataSource are read during change handling, so it must be set
        /// before any of those branches run.
        /// </summary>
        private AccountingSalesNonInvViewModel _viewModel;
        /// <summary>
        /// Master-data lookups keyed by account id. Branch changes use its address, registration
        /// and bank lookups, Party changes use its address, delivery-address, registration,
        /// preference and balance lookups, and ContraAccount changes use its preference lookup.
        /// </summary>
        private MasterPropertiesHelper _mph;

        /// <summary>
        /// Backing field for Inclusive. The Inclusive branch in FirePropertyChanges is empty, so
        /// changing it only raises the event.
        /// </summary>
        private bool inclusive = false;
        private string lastVNo = string.Empty;
        /// <summary>
        /// Starts at the local clock but is overwritten with the server date in the constructor.
        /// That write goes straight to the field, so no event fires and ExchangeRate is not looked
        /// up for it.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Recomputed from Date and the party's due days on each Party change. A later change to
        /// Date alone leaves it as it was.
        /// </summary>
        private DateTime dueDate = DateTime.Now;
        private DateTime refBillDate = DateTime.Now;
        /// <summary>
        /// These invoice and reference-bill values are held as plain strings, separate from the
        /// DateTime fields; nothing in this class converts between them.
        /// </summary>
        private string invDate = string.Empty;
        private string invRefBillDate = string.Empty;
        private string invRefBillNo = string.Empty;

        /// <summary>
        /// Selected branch. Setting it reloads every Branch* address, registration and bank field
        /// below from the master data for Branch.Id.
        /// </summary>
        CommonMstData branch = new CommonMstData();
        /// <summary>
        /// Branch address and contact copies, written only by SetBranchAddressData when Branch
        /// changes.
        /// </summary>
        private string branchAddress1 = string.Empty;
        private string branchAddress2 = string.Empty;
        private string branchAddress3 = string.Empty;
        private string branchCity = string.Empty;
        private string branchState = string.Empty;
        private string branchCountry   = string.Empty;
        private string branchPIN = string.Empty;
        private string branchMobileNo = string.Empty;
        private string branchAltMobileNo = string.Empty;
        private string branchOfficeNo = string.Empty;
        private string branchResidenceNo = string.Empty;
        private string branchContactPerson = string.Empty;
        private string branchEmail = string.Empty;
        private string branchAltEmail = string.Empty;
        /// <summary>
        /// Branch registration numbers, written only by SetBranchRegistrationInfoData.
        /// </summary>
        private string branchPAN = string.Empty;
        private string branchTIN = string.Empty;
        private string branchGST = string.Empty;
        private string branchCST = string.Empty;
        private string branchLicenceNo = string.Empty;
        private string branchCENo = string.Empty;
        private string branchCEDivision = string.Empty;
        /// <summary>
        /// Three bank slots. SetBranchBankInfoData fills each slot from the matching numbered
        /// account, bank-name and branch-details fields of the bank info.
        /// </summary>
        private string branchAccountNo1 = string.Empty;
        private string branchBankName1 = string.Empty;
        private string branchDetails1 = string.Empty;
        private string branchAccountNo2 = string.Empty;
        private string branchBankName2 = string.Empty;
        private string branchDetails2 = string.Empty;
        private string branchAccountNo3 = string.Empty;
        private string branchBankName3 = string.Empty;
        private string branchDetails3 = string.Empty;

        /// <summary>
        /// Location depends on Branch and StorageBin depends on Location. When the parent's Id is
        /// 0, a child with a positive Id is cleared.
        /// </summary>
        CommonMstData location = new CommonMstData();
        CommonMstData storageBin = new CommonMstData();

        /// <summary>
        /// Selected party. Setting it fills the Party* and PartySec* copies, the credit figures and
        /// DueDate. When the matching login options are on, it also sets the default price list,
        /// discount structure, executive, agent and transporter.
        /// </summary>
        CommonMstData party = new CommonMstData();
        CommonMstData partyAlias = new CommonMstData();
        /// <summary>
        /// The ForConfiguration references only get a null guard in this class; no other logic here
        /// reads them.
        /// </summary>
        CommonMstData partyForConfiguration = new CommonMstData();
        CommonMstData branchForConfiguration = new CommonMstData();
        CommonMstData currencyForConfiguration = new CommonMstData();
        CommonMstData locationForConfiguration = new CommonMstData();
        CommonMstData storageBinForConfiguration = new CommonMstData();

        /// <summary>
        /// Billing address copy of the party, written by SetPartyAddressData. partyName comes from
        /// Party.Name, not from the address record.
        /// </summary>
        private string partyName  = string.Empty;
        private string partyAddress1 = string.Empty;
        private string partyAddress2 = string.Empty;
        private string partyAddress3 = string.Empty;
        private string partyCity = string.Empty;
        private string partyState = string.Empty;
        private string partyCountry  = string.Empty;
        private string partyPIN = string.Empty;
        private string partyMobileNo = string.Empty;
        private string partyAltMobileNo = string.Empty;
        private string partyOfficeNo = string.Empty;
        private string partyResidenceNo = string.Empty;
        private string partyContactPerson = string.Empty;
        private string partyEmail = string.Empty;
        private string partyAltEmail = string.Empty;

        /// <summary>
        /// Delivery address copy of the party, filled from the separate delivery-address lookup by
        /// SetPartyDeliveryAddressData.
        /// </summary>
        private string partySecAddress1  = string.Empty;
        private string partySecAddress2 = string.Empty;
        private string partySecAddress3 = string.Empty;
        private string partySecCity = string.Empty;
        private string partySecState = string.Empty;
        private string partySecCountry = string.Empty;
        private string partySecPIN = string.Empty;
        private string partySecMobileNo = string.Empty;
        private string partySecAltMobileNo = string.Empty;
        private string partySecOfficeNo = string.Empty;
        private string partySecResidenceNo = string.Empty;
        private string partySecContactPerson = string.Empty;
        private string partySecEmail = string.Empty;
        private string partySecAltEmail = string.Empty;

        /// <summary>
        /// Party registration numbers, written by SetPartyRegistrationInfoData. partyGroup is set
        /// separately from Party.Group.Name.
        /// </summary>
        private string partyPAN = string.Empty;
        private string partyTIN = string.Empty;
        private string partyGST = string.Empty;
        private string partyCST = string.Empty;
        private string partyLicenceNo = string.Empty;
        private string partyCENo = string.Empty;
        private string partyCEDivision = string.Empty;
        private string partyGroup = string.Empty;

        /// <summary>
        /// Each of these eight references is turned from null into a new CommonMstData by its
        /// branch in FirePropertyChanges. ContraAccount and TaxClass changes also do extra work
        /// there.
        /// </summary>
        CommonMstData contraAccount = new CommonMstData();
        CommonMstData labourAccount = new CommonMstData();
        CommonMstData taxClass = new CommonMstData();
        CommonMstData priceList = new CommonMstData();
        CommonMstData agent = new CommonMstData();
        CommonMstData voucherType = new CommonMstData();
        CommonMstData executive = new CommonMstData();
        CommonMstData division = new CommonMstData();

        private bool againstInvNo = false;
        private string invNo = string.Empty;
        private string copyVNo = string.Empty;
        private string refBillNo = string.Empty;
        private string remarks = string.Empty;
        private string lrNo = string.Empty;
        private DateTime lrDate = DateTime.Now;

        private string description = string.Empty;
        /// <summary>
        /// Copied from the contra account's Description when a null contra account is replaced, or
        /// when the body already has rows.
        /// </summary>
        private string contraAccountDescription
            = string.Empty;
        /// <summary>
        /// No change handler in this class sets the balance; only its own setter changes it.
        /// </summary>
        private decimal contraAccountBalance
            = 0;
        /// <summary>
        /// Refreshed from the contra account's preferences on every ContraAccount change.
        /// </summary>
        private decimal contraAccountCreditLimit
            = 0;

        private string broker = string.Empty;
        private string waybill  = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        /// <summary>
        /// Filled on each Party change: limit, due days and lead days from the account preferences,
        /// balance from the balance lookup.
        /// </summary>
        private decimal partyCreditLimit = 0;
        private int partyCreditDays = 0;
        private int partyLeadDays = 0;
        private decimal partyBalance = 0;

        /// <summary>
        /// The Currency and ExchangeRateType ids, together with Date, key the exchange-rate lookup.
        /// currencySymbol and currencyCountry are filled by GetCurrencyProperties.
        /// </summary>
        CommonMstData currency = new CommonMstData();
        string currencySymbol = string.Empty;
        string currencyCountry = string.Empty;
        CommonMstData exchangeRateType = new CommonMstData();
        /// <summary>
        /// Starts at 1. It is overwritten by each lookup triggered by Date, Currency or
        /// ExchangeRateType, so a value typed in by hand lasts only until the next such change.
        /// </summary>
        decimal exchangeRate = 1;

        CommonMstData transporter = new CommonMstData();
        CommonMstData transitBin = new CommonMstData();
        CommonMstData damagedBin = new CommonMstData();
        CommonMstData returnBin = new CommonMstData();
        CommonMstData product = new CommonMstData();

        /// <summary>
        /// Integer flags. Import is compared with 1 when Branch changes; the other flags here are
        /// only stored and announced.
        /// </summary>
        int manualVoucher = 0;
        string mrVNo = string.Empty;
        int import = 0;
        int deliveriesMultiple = 0;
        string pendingOrderVNo = string.Empty;
        string pendingOrderDate = string.Empty;
        string pendingVNo = string.Empty;
        string pendingDate = string.Empty;

        private string serialNo = string.Empty;

        CommonMstData discStructure = new CommonMstData();
        CommonMstData costCentre = new CommonMstData();

        private decimal addlDiscRate = 0;
        private decimal discRate = 0;
        private string transactedUser = string.Empty;
        private DateTime fromDate = DateTime.Now;

        /// <summary>
        /// Only stored and announced; no change handling in this class reads these values.
        /// </summary>
        private int crs = 0;
        private int nonInventory = 0;
        private int nonInventoryForConfiguration = 0;
        private long editBinId = 0;
        private long copyVNoTransId = 0;
        private string psUser = string.Empty;

        /// <summary>
        /// CustomerGroup gets a null guard. configCustGroupId is a plain id and triggers no lookup
        /// here.
        /// </summary>
        private string customer = string.Empty;
        private string mobileNo = string.Empty;
        CommonMstData customerGroup = new CommonMstData();
        private long configCustGroupId = 0;

        private bool mvs  = false;

        public bool MVS
        {
            get { return mvs; }
            set
            {
                mvs = value;
                FirePropertyChanges("MVS");
            }
        }

        /// <summary>
        /// Setting null leaves a new CommonMstData in place once the change completes, because the
        /// CustomerGroup branch reassigns it through this setter.
        /// </summary>
        public CommonMstData CustomerGroup
        {
            get { return customerGroup; }
            set
            {
                customerGroup = value;
                FirePropertyChanges("CustomerGroup");
            }
        }

        public long ConfigCustGroupId
        {
            get
            {
                return configCustGroupId;
            }
            set
            {
                configCustGroupId = value;
                FirePropertyChanges("ConfigCustGroupId");
            }
        }

        public string Customer
        {
            get { return customer; }
            set
            {
                customer = value;
                FirePropertyChanges("Customer");
            }
        }

        public string MobileNo
        {
            get { return mobileNo; }
            set
            {
                mobileNo = value;
                FirePropertyChanges("MobileNo");
            }
        }

        public string PSUser
        {
            get { return psUser; }
            set { psUser = value; FirePropertyChanges("PSUser"); }
        }

        public long CopyVNoTransId
        {
            get { return copyVNoTransId; }
            set
            {
                copyVNoTransId = value;
                FirePropertyChanges("CopyVNoTransId");
            }
        }

        public long EditBinId
        {
            get { return editBinId; }
            set
            {
                editBinId = value;
                FirePropertyChanges("EditBinId");
            }
        }

        public int CRS
        {
            get { return crs; }
            set
            {
                crs = value;
                FirePropertyChanges("CRS");
            }
        }

        public int NonInventory
        {
            get { return nonInventory; }
            set
            {
                nonInventory = value;
                FirePropertyChanges("NonInventory");
            }
        }

        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FirePropertyChanges("FromDate");
            }
        }

        /// <summary>
        /// yyyy-MM-dd text of FromDate, built on each read. The FromDate setter raises only
        /// "FromDate", so a binding to this text updates only when it is read again.
        /// </summary>
        public string FromDateAsString
        {
            get
            {
                return fromDate.ToString("yyyy-MM-dd");
            }
        }

        private DateTime toDate = DateTime.Now;

        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FirePropertyChanges("ToDate");
            }
        }

        /// <summary>
        /// yyyy-MM-dd text of ToDate. Like FromDateAsString, it raises no event of its own when
        /// ToDate changes.
        /// </summary>
        public string ToDateAsString
        {
            get
            {
                return toDate.ToString("yyyy-MM-dd");
            }
        }
        public string TransactedUser
        {
            get { return transactedUser; }
            set
            {
                transactedUser = value;
                FirePropertyChanges("TransactedUser");
            }
        }

        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                FirePropertyChanges("DiscRate");
            }
        }

        public decimal AddlDiscRate
        {
            get { return addlDiscRate; }
            set
            {
                addlDiscRate = value;
                FirePropertyChanges("AddlDiscRate");
            }
        }

        /// <summary>
        /// Null is replaced with a new CommonMstData by the CostCentre branch; no other lookup
        /// follows.
        /// </summary>
        public CommonMstData CostCentre
        {
            get { return costCentre; }
            set
            {
                costCentre = value;
                FirePropertyChanges("CostCentre");
            }
        }

        /// <summary>
        /// Set from the party's preferences when EnablePartyWiseDiscStructuresInSales is on. A null
        /// value becomes a new CommonMstData through its own branch.
        /// </summary>
        public CommonMstData DiscStructure
        {
            get { return discStructure; }
            set
            {
                discStructure = value;
                FirePropertyChanges("DiscStructure");
            }
        }

        /// <summary>
        /// Null is replaced with a new CommonMstData by the Product branch; no lookup follows.
        /// </summary>
        public CommonMstData Product
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
                FirePropertyChanges("Product");
            }
        }

        public string SerialNo
        {
            get { return serialNo; }
            set
            {
                serialNo = value;
                FirePropertyChanges("SerialNo");
            }
        }

        public string PendingOrderVNo
        {
            get
            {
                return pendingOrderVNo;
            }
            set
            {
                pendingOrderVNo = value;
                FirePropertyChanges("PendingOrderVNo");
            }
        }

        public string PendingOrderDate
        {
            get { return pendingOrderDate; }
            set
            {
                pendingOrderDate = value;
                FirePropertyChanges("PendingOrderDate");
            }
        }

        public string PendingVNo
        {
            get { return pendingVNo; }
            set
            {
                pendingVNo = value;
                FirePropertyChanges("PendingVNo");
            }
        }

        public string PendingDate
        {
            get { return pendingDate; }
            set
            {
                pendingDate = value;
                FirePropertyChanges("PendingDate");
            }
        }

        /// <summary>
        /// The nine bank-slot properties are overwritten together by SetBranchBankInfoData on every
        /// Branch change, so a manual edit lasts only until the branch is set again.
        /// </summary>
        public string BranchAccountNo1
        {
            get { return branchAccountNo1; }
            set
            {
                branchAccountNo1 = value;
                FirePropertyChanges("BranchAccountNo1");
            }
        }

        /// <summary>
        /// Unlike Party, setting PartyAlias triggers no lookup and no null substitution.
        /// </summary>
        public CommonMstData PartyAlias
        {
            get { return partyAlias; }
            set
            {
                partyAlias = value;
                FirePropertyChanges("PartyAlias");
            }
        }

        public string BranchBankName1
        {
            get { return branchBankName1; }
            set
            {
                branchBankName1 = value;
                FirePropertyChanges("BranchBankName1");
            }
        }

        public string BranchDetails1
        {
            get { return branchDetails1; }
            set
            {
                branchDetails1 = value;
                FirePropertyChanges("BranchDetails1");
            }
        }

        public string BranchAccountNo2
        {
            get { return branchAccountNo2; }
            set
            {
                branchAccountNo2 = value;
                FirePropertyChanges("BranchAccountNo2");
            }
        }

        public string BranchBankName2
        {
            get { return branchBankName2; }
            set
            {
                branchBankName2 = value;
                FirePropertyChanges("BranchBankName2");
            }
        }

        public string BranchDetails2
        {
            get { return branchDetails2; }
            set
            {
                branchDetails2 = value;
                FirePropertyChanges("BranchDetails2");
            }
        }

        public string BranchAccountNo3
        {
            get { return branchAccountNo3; }
            set
            {
                branchAccountNo3 = value;
                FirePropertyChanges("BranchAccountNo3");
            }
        }

        public string BranchBankName3
        {
            get { return branchBankName3; }
            set
            {
                branchBankName3 = value;
                FirePropertyChanges("BranchBankName3");
            }
        }

        public string BranchDetails3
        {
            get { return branchDetails3; }
            set
            {
                branchDetails3 = value;
                FirePropertyChanges("BranchDetails3");
            }
        }

        public int DeliveriesMultiple
        {
            get { return deliveriesMultiple; }
            set
            {
                deliveriesMultiple = value;
                FirePropertyChanges("DeliveriesMultiple");
            }
        }

        /// <summary>
        /// When EnableBranchWiseFinancialAccounts is on and Import is 1, a Branch change clears all
        /// body rows of the view model.
        /// </summary>
        public int Import
        {
            get { return import; }
            set
            {
                import = value;
                FirePropertyChanges("Import");
            }
        }

        public string MrVNo
        {
            get { return mrVNo; }
            set
            {
                mrVNo = value;
                FirePropertyChanges("MrVNo");
            }
        }

        public int ManualVoucher
        {
            get { return manualVoucher; }
            set
            {
                manualVoucher = value;
                FirePropertyChanges("ManualVoucher");
            }
        }

        public string PartyGroup
        {
            get { return partyGroup; }
            set
            {
                partyGroup = value;
                FirePropertyChanges("PartyGroup");
            }
        }

        /// <summary>
        /// Overwritten with the preferences' CreditLimit on each Party change.
        /// </summary>
        public decimal PartyCreditLimit
        {
            get { return partyCreditLimit; }
            set
            {
                partyCreditLimit = value;
                FirePropertyChanges("PartyCreditLimit");
            }
        }

        /// <summary>
        /// Overwritten with the preferences' DueDays on each Party change. The same value is also
        /// what pushes DueDate forward from Date.
        /// </summary>
        public int PartyCreditDays
        {
            get { return partyCreditDays; }
            set
            {
                partyCreditDays = value;
                FirePropertyChanges("PartyCreditDays");
            }
        }

        /// <summary>
        /// Overwritten with the preferences' LeadDays on each Party change.
        /// </summary>
        public int PartyLeadDays
        {
            get { return partyLeadDays; }
            set
            {
                partyLeadDays = value;
                FirePropertyChanges("PartyLeadDays");
            }
        }

        /// <summary>
        /// Overwritten with GetAccountBalanceData for the party id on each Party change.
        /// </summary>
        public decimal PartyBalance
        {
            get { return partyBalance; }
            set
            {
                partyBalance = value;
                FirePropertyChanges("PartyBalance");
            }
        }

        /// <summary>
        /// Plain setter. The recomputation lives in the Date, Currency and ExchangeRateType
        /// branches, which assign this property and so raise "ExchangeRate" too.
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
                FirePropertyChanges("ExchangeRate");
            }
        }
        /// <summary>
        /// Setting it re-reads ExchangeRate for the current ExchangeRateType and Date, then
        /// refreshes CurrencyCountry and CurrencySymbol. For an Id of 0 or less, the previous
        /// country and symbol stay.
        /// </summary>
        public CommonMstData Currency
        {
            get { return currency; }
            set
            {
                currency = value;
                FirePropertyChanges("Currency");
            }
        }

        /// <summary>
        /// Written by GetCurrencyProperties from the currency row's CurrencySymbol column.
        /// </summary>
        public string CurrencySymbol
        {
            get { return currencySymbol; }
            set
            {
                currencySymbol = value;
                FirePropertyChanges("CurrencySymbol");
            }
        }

        /// <summary>
        /// Null becomes a new CommonMstData through its own branch; nothing else reacts to this
        /// property.
        /// </summary>
        public CommonMstData PartyForConfiguration
        {
            get { return partyForConfiguration; }
            set
            {
                partyForConfiguration = value;
                FirePropertyChanges("PartyForConfiguration");
            }
        }

        public CommonMstData CurrencyForConfiguration
        {
            get { return currencyForConfiguration; }
            set
            {
                currencyForConfiguration = value;
                FirePropertyChanges("CurrencyForConfiguration");
            }
        }

        public CommonMstData BranchForConfiguration
        {
            get { return branchForConfiguration; }
            set
            {
                branchForConfiguration = value;
                FirePropertyChanges("BranchForConfiguration");
            }
        }

        public CommonMstData LocationForConfiguration
        {
            get { return locationForConfiguration; }
            set
            {
                locationForConfiguration = value;
                FirePropertyChanges("LocationForConfiguration");
            }
        }

        public CommonMstData StorageBinForConfiguration
        {
            get { return storageBinForConfiguration; }
            set
            {
                storageBinForConfiguration = value;
                FirePropertyChanges("StorageBinForConfiguration");
            }
        }

        public int NonInventoryForConfiguration
        {
            get { return nonInventoryForConfiguration; }
            set
            {
                nonInventoryForConfiguration = value;
                FirePropertyChanges("NonInventoryForConfiguration");
            }
        }

        /// <summary>
        /// Written by GetCurrencyProperties from the CurrencyCountry column.
        /// </summary>
        public string CurrencyCountry
        {
            get { return currencyCountry; }
            set
            {
                currencyCountry = value;
                FirePropertyChanges("CurrencyCountry");
            }

        }

        /// <summary>
        /// Setting it re-reads ExchangeRate for the current Currency and Date. Null is first
        /// swapped for a new CommonMstData, which re-enters and reads the rate once more.
        /// </summary>
        public CommonMstData ExchangeRateType
        {
            get { return exchangeRateType; }
            set
            {
                exchangeRateType = value;
                FirePropertyChanges("ExchangeRateType");
            }
        }

        /// <summary>
        /// Set from the party's preferences when EnablePartyWiseTransportersInSales is on. Null
        /// becomes a new CommonMstData through its own branch.
        /// </summary>
        public CommonMstData Transporter
        {
            get
            {
                return transporter;
            }
            set
            {
                transporter = value;
                FirePropertyChanges("Transporter");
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
                FirePropertyChanges("Broker");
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
                FirePropertyChanges("Waybill");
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
                FirePropertyChanges("Vehicle");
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
                FirePropertyChanges("Driver");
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
                FirePropertyChanges("Description");
            }
        }

        /// <summary>
        /// Follows ContraAccount.Description only in the cases the ContraAccount branch allows; it
        /// can also be set directly.
        /// </summary>
        public string ContraAccountDescription
        {
            get
            {
                return contraAccountDescription;
            }
            set
            {
                contraAccountDescription = value;
                FirePropertyChanges("ContraAccountDescription");
            }
        }

        public decimal ContraAccountBalance
        {
            get
            {
                return contraAccountBalance;
            }
            set
            {
                contraAccountBalance = value;
                FirePropertyChanges("ContraAccountBalance");
            }
        }

        /// <summary>
        /// Overwritten on every ContraAccount change from the account preferences of the new contra
        /// account id.
        /// </summary>
        public decimal ContraAccountCreditLimit
        {
            get
            {
                return contraAccountCreditLimit;
            }
            set
            {
                contraAccountCreditLimit = value;
                FirePropertyChanges("ContraAccountCreditLimit");
            }
        }

        private string voucherSeries = string.Empty;
        
        public string VoucherSeries
        {
            get
            {
                return voucherSeries;
            }
            set
            {
                voucherSeries = value;
                FirePropertyChanges("VoucherSeries");
            }
        }
        private decimal roundOff = 0;

        /// <summary>
        /// The event name is "Roundoff", matching the property name rather than the roundOff field.
        /// </summary>
        public decimal Roundoff
        {
            get
            {
                return roundOff;
            }
            set
            {
                roundOff = value;
                FirePropertyChanges("Roundoff");
            }
        }

        private int voucherNo = 0;

        public int VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
                FirePropertyChanges("VoucherNo");
            }
        }

        /// <summary>
        /// Auto-property: unlike the others it raises no change event, so bound controls do not
        /// refresh when code sets it.
        /// </summary>
        public string VoucherSeriesNo { get; set; }

        /// <summary>
        /// Its branch in FirePropertyChanges is empty; changing it only raises the event.
        /// </summary>
        public bool Inclusive
        {
            get
            {
                return inclusive;
            }
            set
            {
                inclusive = value;
                FirePropertyChanges("Inclusive");
            }
        }

        public string LastVNo
        {
            get
            {
                return lastVNo;
            }
            set
            {
                lastVNo = value;
                FirePropertyChanges("LastVNo");
            }
        }

        /// <summary>
        /// Setting it re-reads ExchangeRate for the current currency and rate type. DueDate is not
        /// moved until Party changes again, and the formatted DateAs* strings raise no events of
        /// their own.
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
                FirePropertyChanges("Date");
            }
        }

        public string InvRefBillDate
        {
            get
            {
                return invRefBillDate;
            }
            set
            {
                invRefBillDate = value;
                FirePropertyChanges("InvRefBillDate");
            }
        }


        public string InvDate
        {
            get
            {
                return invDate;
            }
            set
            {
                invDate = value;
                FirePropertyChanges("InvDate");
            }
        }

        /// <summary>
        /// Year first: day 5 of month 3 gives the four-digit year followed by "-03-05".
        /// DateAsString returns the same text.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Day first: day 5 of month 3 gives "05-03-" followed by the four-digit year.
        /// </summary>
        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }

        /// <summary>
        /// Month first: day 5 of month 3 gives "03-05-" followed by the four-digit year.
        /// </summary>
        public string DateAsMMddyyyy
        {
            get { return date.ToString("MM-dd-yyyy"); }
        }

        /// <summary>
        /// Same yyyy-MM-dd text as DateAsyyyyMMdd.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Set from Date plus the party's due days on each Party change. It can be set directly,
        /// but the next Party change overwrites it.
        /// </summary>
        public DateTime DueDate
        {
            get { return dueDate; }
            set
            {
                dueDate = value;
                FirePropertyChanges("DueDate");
            }
        }

        /// <summary>
        /// The three DueDate strings use the same layouts as the matching Date strings and raise no
        /// events of their own.
        /// </summary>
        public string DueDateAsyyyyMMdd
        {
            get { return dueDate.ToString("yyyy-MM-dd"); }
        }

        public string DueDateAsddMMyyyy
        {
            get { return dueDate.ToString("dd-MM-yyyy"); }
        }

        public string DueDateAsMMddyyyy
        {
            get { return dueDate.ToString("MM-dd-yyyy"); }
        }

        /// <summary>
        /// Setting it, null included, reloads the branch address, registration and bank fields.
        /// With branch-wise accounts on and Import equal to 1, it also empties the body rows.
        /// </summary>
        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }

        /// <summary>
        /// Branch address and contact properties are written together by SetBranchAddressData, each
        /// raising its own event.
        /// </summary>
        public string BranchAddress1
        {
            get { return branchAddress1; }
            set
            {
                branchAddress1 = value;
                FirePropertyChanges("BranchAddress1");
            }
        }

        public string BranchAddress2
        {
            get { return branchAddress2; }
            set
            {
                branchAddress2 = value;
                FirePropertyChanges("BranchAddress2");
            }
        }

        public string BranchAddress3
        {
            get { return branchAddress3; }
            set
            {
                branchAddress3 = value;
                FirePropertyChanges("BranchAddress3");
            }
        }

        public string BranchCity
        {
            get { return branchCity; }
            set
            {
                branchCity = value;
                FirePropertyChanges("BranchCity");
            }
        }

        public string BranchState
        {
            get { return branchState; }
            set
            {
                branchState = value;
                FirePropertyChanges("BranchState");
            }
        }

        public string BranchCountry
        {
            get { return branchCountry; }
            set
            {
                branchCountry = value;
                FirePropertyChanges("BranchCountry");
            }
        }

        public string BranchMobileNo
        {
            get { return branchMobileNo; }
            set
            {
                branchMobileNo = value;
                FirePropertyChanges("BranchMobileNo");
            }
        }

        public string BranchAltMobileNo
        {
            get { return branchAltMobileNo; }
            set
            {
                branchAltMobileNo = value;
                FirePropertyChanges("BranchAltMobileNo");
            }
        }
        public string BranchPIN
        {
            get { return branchPIN; }
            set
            {
                branchPIN = value;
                FirePropertyChanges("BranchPIN");
            }
        }
        public string BranchOfficeNo
        {
            get { return branchOfficeNo; }
            set
            {
                branchOfficeNo = value;
                FirePropertyChanges("BranchOfficeNo");
            }
        }
        public string BranchResidenceNo
        {
            get { return branchResidenceNo; }
            set
            {
                branchResidenceNo = value;
                FirePropertyChanges("BranchResidenceNo");
            }
        }
        public string BranchContactPerson
        {
            get { return branchContactPerson; }
            set
            {
                branchContactPerson = value;
                FirePropertyChanges("BranchContactPerson");
            }
        }
        public string BranchEmail
        {
            get { return branchEmail; }
            set
            {
                branchEmail = value;
                FirePropertyChanges("BranchEmail");
            }
        }
        public string BranchAltEmail
        {
            get { return branchAltEmail; }
            set
            {
                branchAltEmail = value;
                FirePropertyChanges("BranchAltEmail");
            }
        }

        /// <summary>
        /// Branch registration properties are written together by SetBranchRegistrationInfoData.
        /// </summary>
        public string BranchPAN
        {
            get { return branchPAN; }
            set
            {
                branchPAN = value;
                FirePropertyChanges("BranchPAN");
            }
        }

        public string BranchTIN
        {
            get { return branchTIN; }
            set
            {
                branchTIN = value;
                FirePropertyChanges("BranchTIN");
            }
        }

        public string BranchGST
        {
            get { return branchGST; }
            set
            {
                branchGST = value;
                FirePropertyChanges("BranchGST");
            }
        }

        public string BranchCST
        {
            get { return branchCST; }
            set
            {
                branchCST = value;
                FirePropertyChanges("BranchCST");
            }
        }

        public string BranchLicenceNo
        {
            get { return branchLicenceNo; }
            set
            {
                branchLicenceNo = value;
                FirePropertyChanges("BranchLicenceNo");
            }
        }

        public string BranchCENo
        {
            get { return branchCENo; }
            set
            {
                branchCENo = value;
                FirePropertyChanges("BranchCENo");
            }
        }

        public string BranchCEDivision
        {
            get { return branchCEDivision; }
            set
            {
                branchCEDivision = value;
                FirePropertyChanges("BranchCEDivision");
            }
        }

        /// <summary>
        /// Cleared when Branch.Id is 0 and the new location has a positive Id. The clearing goes
        /// back through this setter, and the null branch then puts a new CommonMstData in its
        /// place.
        /// </summary>
        public CommonMstData Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanges("Location");
            }
        }

        /// <summary>
        /// Cleared when Location.Id is 0 and the new bin has a positive Id. The clearing reruns
        /// this setter, and the null branch then installs a new CommonMstData.
        /// </summary>
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanges("StorageBin");
            }
        }

        /// <summary>
        /// The most involved change: it loads preferences, credit figures, balance, due date,
        /// optional defaults and all party address and registration copies. See the Party branch of
        /// FirePropertyChanges.
        /// </summary>
        public CommonMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanges("Party");
            }
        }

        /// <summary>
        /// Taken from Party.Name by SetPartyAddressData on each Party change, not from the address
        /// record.
        /// </summary>
        public string PartyName
        {
            get { return partyName; }
            set
            {
                partyName = value;
                FirePropertyChanges("PartyName");
            }
        }

        /// <summary>
        /// Billing address and contact properties are written together by SetPartyAddressData.
        /// </summary>
        public string PartyAddress1
        {
            get { return partyAddress1; }
            set
            {
                partyAddress1 = value;
                FirePropertyChanges("PartyAddress1");
            }
        }

        public string PartyAddress2
        {
            get { return partyAddress2; }
            set
            {
                partyAddress2 = value;
                FirePropertyChanges("PartyAddress2");
            }
        }

        public string PartyAddress3
        {
            get { return partyAddress3; }
            set
            {
                partyAddress3 = value;
                FirePropertyChanges("PartyAddress3");
            }
        }

        public string PartyCity
        {
            get { return partyCity; }
            set
            {
                partyCity = value;
                FirePropertyChanges("PartyCity");
            }
        }

        public string PartyState
        {
            get { return partyState; }
            set
            {
                partyState = value;
                FirePropertyChanges("PartyState");
            }
        }

        public string PartyCountry
        {
            get { return partyCountry; }
            set
            {
                partyCountry = value;
                FirePropertyChanges("PartyCountry");
            }
        }

        public string PartyMobileNo
        {
            get { return partyMobileNo; }
            set
            {
                partyMobileNo = value;
                FirePropertyChanges("PartyMobileNo");
            }
        }

        public string PartyAltMobileNo
        {
            get { return partyAltMobileNo; }
            set
            {
                partyAltMobileNo = value;
                FirePropertyChanges("PartyAltMobileNo");
            }
        }
        public string PartyPIN
        {
            get { return partyPIN; }
            set
            {
                partyPIN = value;
                FirePropertyChanges("PartyPIN");
            }
        }
        public string PartyOfficeNo
        {
            get { return partyOfficeNo; }
            set
            {
                partyOfficeNo = value;
                FirePropertyChanges("PartyOfficeNo");
            }
        }
        public string PartyResidenceNo
        {
            get { return partyResidenceNo; }
            set
            {
                partyResidenceNo = value;
                FirePropertyChanges("PartyResidenceNo");
            }
        }
        public string PartyContactPerson
        {
            get { return partyContactPerson; }
            set
            {
                partyContactPerson = value;
                FirePropertyChanges("PartyContactPerson");
            }
        }
        public string PartyEmail
        {
            get { return partyEmail; }
            set
            {
                partyEmail = value;
                FirePropertyChanges("PartyEmail");
            }
        }
        public string PartyAltEmail
        {
            get { return partyAltEmail; }
            set
            {
                partyAltEmail = value;
                FirePropertyChanges("PartyAltEmail");
            }
        }

        /// <summary>
        /// Delivery address properties come from the delivery-address lookup, not the billing one,
        /// and are written by SetPartyDeliveryAddressData.
        /// </summary>
        public string PartySecAddress1
        {
            get { return partySecAddress1; }
            set
            {
                partySecAddress1 = value;
                FirePropertyChanges("PartySecAddress1");
            }
        }

        public string PartySecAddress2
        {
            get { return partySecAddress2; }
            set
            {
                partySecAddress2 = value;
                FirePropertyChanges("PartySecAddress2");
            }
        }

        public string PartySecAddress3
        {
            get { return partySecAddress3; }
            set
            {
                partySecAddress3 = value;
                FirePropertyChanges("PartySecAddress3");
            }
        }

        public string PartySecCity
        {
            get { return partySecCity; }
            set
            {
                partySecCity = value;
                FirePropertyChanges("PartySecCity");
            }
        }

        public string PartySecState
        {
            get { return partySecState; }
            set
            {
                partySecState = value;
                FirePropertyChanges("PartySecState");
            }
        }

        public string PartySecCountry
        {
            get { return partySecCountry; }
            set
            {
                partySecCountry = value;
                FirePropertyChanges("PartySecCountry");
            }
        }
        public string PartySecMobileNo
        {
            get { return partySecMobileNo; }
            set
            {
                partySecMobileNo = value;
                FirePropertyChanges("PartySecMobileNo");
            }
        }

        public string PartySecAltMobileNo
        {
            get { return partySecAltMobileNo; }
            set
            {
                partySecAltMobileNo = value;
                FirePropertyChanges("PartySecAltMobileNo");
            }
        }
        public string PartySecPIN
        {
            get { return partySecPIN; }
            set
            {
                partySecPIN = value;
                FirePropertyChanges("PartySecPIN");
            }
        }
        public string PartySecOfficeNo
        {
            get { return partySecOfficeNo; }
            set
            {
                partySecOfficeNo  = value;
                FirePropertyChanges("PartySecOfficeNo");
            }
        }
        public string PartySecResidenceNo
        {
            get { return partySecResidenceNo; }
            set
            {
                partySecResidenceNo = value;
                FirePropertyChanges("PartySecResidenceNo");
            }
        }
        public string PartySecContactPerson
        {
            get { return partySecContactPerson; }
            set
            {
                partySecContactPerson = value;
                FirePropertyChanges("PartySecContactPerson");
            }
        }
        public string PartySecEmail
        {
            get { return partySecEmail; }
            set
            {
                partySecEmail = value;
                FirePropertyChanges("PartySecEmail");
            }
        }
        public string PartySecAltEmail
        {
            get { return partySecAltEmail; }
            set
            {
                partySecAltEmail = value;
                FirePropertyChanges("PartySecAltEmail");
            }
        }

        /// <summary>
        /// Party registration properties are written together by SetPartyRegistrationInfoData on
        /// each Party change.
        /// </summary>
        public string PartyPAN
        {
            get { return partyPAN; }
            set
            {
                partyPAN = value;
                FirePropertyChanges("PartyPAN");
            }
        }

        public string PartyTIN
        {
            get { return partyTIN; }
            set
            {
                partyTIN = value;
                FirePropertyChanges("PartyTIN");
            }
        }

        public string PartyGST
        {
            get { return partyGST; }
            set
            {
                partyGST = value;
                FirePropertyChanges("PartyGST");
            }
        }

        public string PartyCST
        {
            get { return partyCST; }
            set
            {
                partyCST = value;
                FirePropertyChanges("PartyCST");
            }
        }

        public string PartyLicenceNo
        {
            get { return partyLicenceNo; }
            set
            {
                partyLicenceNo = value;
                FirePropertyChanges("PartyLicenceNo");
            }
        }

        public string PartyCENo
        {
            get { return partyCENo; }
            set
            {
                partyCENo = value;
                FirePropertyChanges("PartyCENo");
            }
        }

        public string PartyCEDivision
        {
            get { return partyCEDivision; }
            set
            {
                partyCEDivision = value;
                FirePropertyChanges("PartyCEDivision");
            }
        }

        /// <summary>
        /// Setting it refreshes ContraAccountCreditLimit and, in some cases,
        /// ContraAccountDescription.
        /// </summary>
        public CommonMstData ContraAccount
        {
            get
            {
                return contraAccount;
            }
            set
            {
                contraAccount = value;
                FirePropertyChanges("ContraAccount");
            }
        }


        /// <summary>
        /// Null becomes a new CommonMstData through its own branch; no lookup follows.
        /// </summary>
        public CommonMstData LabourAccount
        {
            get
            {
                return labourAccount;
            }
            set
            {
                labourAccount = value;
                FirePropertyChanges("LabourAccount");
            }
        }

        /// <summary>
        /// Each change reruns SetTaxRates on every body row, so body tax rates follow the header
        /// tax class.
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
                FirePropertyChanges("TaxClass");
            }
        }

        /// <summary>
        /// Set from the party's preferences when EnablePartyWisePriceListInSales is on. Null
        /// becomes a new CommonMstData.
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
                FirePropertyChanges("PriceList");
            }
        }

        /// <summary>
        /// Set from the party's preferences when EnablePartyWiseAgentsInSales is on. Null becomes a
        /// new CommonMstData.
        /// </summary>
        public CommonMstData Agent
        {
            get
            {
                return agent;
            }
            set
            {
                agent = value;
                FirePropertyChanges("Agent");
            }
        }

        /// <summary>
        /// Null becomes a new CommonMstData through its own branch; no lookup follows.
        /// </summary>
        public CommonMstData VoucherType
        {
            get
            {
                return voucherType;
            }
            set
            {
                voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }

        /// <summary>
        /// Set from the party's preferences when EnablePartyWiseExecutivesInSales is on. Null
        /// becomes a new CommonMstData.
        /// </summary>
        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }

        /// <summary>
        /// Null becomes a new CommonMstData through its own branch; no lookup follows.
        /// </summary>
        public CommonMstData Division
        {
            get
            {
                return division;
            }
            set
            {
                division = value;
                FirePropertyChanges("Division");
            }
        }

        public bool AgainstInvNo
        {
            get
            {
                return againstInvNo;
            }
            set
            {
                againstInvNo = value;
                FirePropertyChanges("AgainstInvNo");
            }
        }

        public string InvNo
        {
            get
            {
                return invNo;
            }
            set
            {
                invNo = value;
                FirePropertyChanges("InvNo");
            }
        }

        public string CopyVNo
        {
            get { return copyVNo; }
            set
            {
                copyVNo = value;
                FirePropertyChanges("CopyVNo");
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
                FirePropertyChanges("RefBillNo");
            }
        }

        public string InvRefBillNo
        {
            get { return invRefBillNo; }
            set
            {
                invRefBillNo = value;
                FirePropertyChanges("InvRefBillNo");
            }
        }

        public DateTime RefBillDate
        {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value;
                FirePropertyChanges("RefBillDate");
            }
        }

        /// <summary>
        /// yyyy-MM-dd text of RefBillDate, built on each read. It raises no event of its own.
        /// </summary>
        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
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
                FirePropertyChanges("LRNo");
            }
        }

        public DateTime LRDate
        {
            get
            {
                return lrDate;
            }
            set
            {
                lrDate = value;
                FirePropertyChanges("LRDate");
            }
        }

        /// <summary>
        /// yyyy-MM-dd text of LRDate, built on each read. It raises no event of its own.
        /// </summary>
        public string LRDateAsString
        {
            get
            {
                return lrDate.ToString("yyyy-MM-dd");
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
                FirePropertyChanges("Remarks");
            }
        }

        /// <summary>
        /// Starts with an empty handler, so the null check in FirePropertyChanges passes even
        /// before any subscriber is added.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Takes the owning view model, creates the helpers, then loads the server date into the
        /// date field. Because the Date setter is bypassed, no event fires here and ExchangeRate
        /// keeps its starting value of 1 until Date, Currency or ExchangeRateType is set.
        /// </summary>
        public AccountingSalesNonInvHeaderData(AccountingSalesNonInvViewModel viewModel)
        {
            lh = new ListHelper();

            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();

            // Needs lh to exist already, so the helper is created first.
            date = lh.GetServerDate();
        }
        /// <summary>
        /// Raises PropertyChanged first and only then runs the side effects for the named property,
        /// so subscribers see the raw new value, including null, before any substitution. Side
        /// effects assign other properties through their setters, which call back into this method.
        /// For example, a Party change may set PriceList to null, which re-enters here and replaces
        /// it with a new CommonMstData.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and skips every side effect.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Branch")
                    {
                        // Assigning through the setter re-enters this method for "Branch". The
                        // lookups below then run in the inner call and again when control returns
                        // here.
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }

                        // All three lookups use the branch id. Their results must be non-null,
                        // because the Set helpers read every field directly.
                        AccountAddressData addressData = _mph.GetMstAddressDataByGivenId(Branch.Id);
                        AccountRegistrationInfoData registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Branch.Id);
                        AccountBankInfoData bankInfoData = _mph.GetMstBankInfoDataByGivenId(Branch.Id);

                        SetBranchAddressData(addressData);
                        SetBranchRegistrationInfoData(registrationInfoData);
                        SetBranchBankInfoData(bankInfoData);

                        // Body rows are cleared on a branch change only when branch-wise accounts
                        // are on and Import equals 1. In every other case the rows are kept.
                        if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
                        {
                            if (Import == 1)
                            {
                                _viewModel._bodyDataSource.Clear();
                            }
                        }
                    }

                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }

                        // A location needs a branch. Example: Branch.Id 0 and a new Location.Id of
                        // 7 sets Location to null; the re-entered call then replaces it with a new
                        // CommonMstData.
                        if (Branch.Id == 0)
                        {
                            if (Location.Id > 0)
                            {
                                Location = null;
                            }
                        }
                    }

                    else if (propertyName == "Product")
                    {
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Party")
                    {
                        // Replacing null re-enters this method for "Party", so the whole block
                        // runs in the inner call and again after it returns.
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }
                        // The result and its nested PriceList, DiscStructure, Executive, Agent and
                        // Transporter references are read directly below. The lookup must
                        // therefore return a populated object, even for a new, empty party.
                        AccountPreferencesData accountPreferencesdata
                            =_mph.GetMstAccountPreferencesDataByGivenId(Party.Id);
                        // Party has been made non-null above, so this block runs on each Party
                        // change. It reads both the party field and the Party property, which hold
                        // the same reference.
                        if (Party != null)
                        {
                            Description = party.Description;
                            PartyCreditLimit = accountPreferencesdata.CreditLimit;
                            PartyCreditDays = accountPreferencesdata.DueDays;
                            PartyLeadDays = accountPreferencesdata.LeadDays;
                            // Reads party.Group.Name, so the selected party must carry a Group.
                            PartyGroup = party.Group.Name;
                            PartyBalance = _mph.GetAccountBalanceData(Party.Id);
                        }

                        // Example: DueDays 30 gives a DueDate 30 days after Date. A value of 0 or
                        // less sets DueDate equal to Date.
                        if (accountPreferencesdata.DueDays > 0)
                        {
                            DueDate = Date.AddDays(accountPreferencesdata.DueDays);
                        }
                        else
                        {
                            DueDate = Date;
                        }
                        // With the option on, the party's default price list is looked up by id in
                        // the view model's list and the first match is used. No match sets
                        // PriceList to null, which its own branch turns into a new CommonMstData.
                        // With the option off, the current PriceList is kept.
                        if (LoginUserOptions.EnablePartyWisePriceListInSales)
                        {
                            List<CommonMstData> pl = _viewModel.PriceListList.Where(x => x.Id.Equals(accountPreferencesdata.PriceList.Id)).ToList();
                            if (pl != null && pl.Count > 0)
                            {
                                PriceList = pl[0];
                            }
                            else
                            {
                                PriceList = null;
                            }
                        }

                        // Same lookup pattern for the party's default discount structure, matched
                        // by id against DiscStructureList.
                        if (LoginUserOptions.EnablePartyWiseDiscStructuresInSales)
                        {
                            List<CommonMstData> ds = _viewModel.DiscStructureList.Where(x => x.Id.Equals(accountPreferencesdata.DiscStructure.Id)).ToList();
                            if (ds != null && ds.Count > 0)
                            {
                                DiscStructure = ds[0];
                            }
                            else
                            {
                                DiscStructure = null;
                            }
                        }

                        // Same lookup pattern for the party's default executive, matched by id
                        // against ExecutiveList.
                        if (LoginUserOptions.EnablePartyWiseExecutivesInSales)
                        {
                            List<CommonMstData> ex = _viewModel.ExecutiveList.Where(x => x.Id.Equals(accountPreferencesdata.Executive.Id)).ToList();
                            if (ex != null && ex.Count > 0)
                            {
                                Executive = ex[0];
                            }
                            else
                            {
                                Executive = null;
                            }
                        }

                        // Same lookup pattern for the party's default agent, matched by id against
                        // AgentList.
                        if (LoginUserOptions.EnablePartyWiseAgentsInSales)
                        {
                            List<CommonMstData> ag = _viewModel.AgentList.Where(x => x.Id.Equals(accountPreferencesdata.Agent.Id)).ToList();
                            if (ag != null && ag.Count > 0)
                            {
                                Agent = ag[0];
                            }
                            else
                            {
                                Agent = null;
                            }
                        }

                        // Same lookup pattern for the party's default transporter, matched by id
                        // against TransporterList.
                        if (LoginUserOptions.EnablePartyWiseTransportersInSales)
                        {
                            List<CommonMstData> tr = _viewModel.TransporterList.Where(x => x.Id.Equals(accountPreferencesdata.Transporter.Id)).ToList();
                            if (tr != null && tr.Count > 0)
                            {
                                Transporter = tr[0];
                            }
                            else
                            {
                                Transporter = null;
                            }
                        }

                        // Billing address, delivery address and registration info are loaded last,
                        // after the preference-driven defaults.
                        AccountAddressData party_address_Data = _mph.GetMstAddressDataByGivenId(Party.Id);
                        AccountAddressData party_Sec_address_Data = _mph.GetMstDeliveryAddressDataByGivenId(Party.Id);
                        AccountRegistrationInfoData party_RegistrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Party.Id);

                        // Each helper writes through the setters, raising one event per copied
                        // field.
                        SetPartyAddressData(party_address_Data);
                        SetPartyDeliveryAddressData(party_Sec_address_Data);
                        SetPartyRegistrationInfoData(party_RegistrationInfoData);
                    }

                    else if (propertyName == "PartyForConfiguration")
                    {
                        // Only a null guard; the reassignment re-enters and finds a non-null
                        // value.
                        if (PartyForConfiguration == null)
                        {
                            PartyForConfiguration = new CommonMstData();
                        }
                    }

                    else if (propertyName == "BranchForConfiguration")
                    {
                        if (BranchForConfiguration == null)
                        {
                            BranchForConfiguration = new CommonMstData();
                        }
                    }

                    else if (propertyName == "CustomerGroup")
                    {
                        if (CustomerGroup == null) CustomerGroup = new CommonMstData();
                    }

                    else if (propertyName == "LocationForConfiguration")
                    {
                        if (LocationForConfiguration == null)
                        {
                            LocationForConfiguration = new CommonMstData();
                        }
                    }

                    else if (propertyName == "StorageBinForConfiguration")
                    {
                        if (StorageBinForConfiguration == null)
                        {
                            StorageBinForConfiguration = new CommonMstData();
                        }
                    }

                    else if (propertyName == "ContraAccount")
                    {
                        // A null contra account is replaced, which re-enters this branch, and its
                        // description is copied.
                        if (ContraAccount == null)
                        {
                            ContraAccount = new CommonMstData();
                            ContraAccountDescription = contraAccount.Description;
                        }

                        // With body rows present, the description follows the newly chosen
                        // account. With an empty body it is left unchanged, apart from the null
                        // case above.
                        if (_viewModel._bodyDataSource.Count > 0)
                        {
                            if (ContraAccount != null)
                            {
                                ContraAccountDescription = contraAccount.Description;
                            }
                        }

                        // The credit limit comes from the account preferences for the chosen
                        // contra account id and is refreshed on every change. The preference
                        // object must be non-null.
                        AccountPreferencesData apa = _mph.GetMstAccountPreferencesDataByGivenId(ContraAccount.Id);
                        ContraAccountCreditLimit = apa.CreditLimit;
                    }
                    else if (propertyName == "DiscStructure")
                    {
                        if (DiscStructure == null)
                        {
                            DiscStructure = new CommonMstData();
                        }
                    }

                    else if (propertyName.Equals("StorageBin"))
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }

                        // A bin needs a location. Example: Location.Id 0 and a new StorageBin.Id
                        // of 4 sets StorageBin to null; the re-entered call then swaps in a new
                        // CommonMstData.
                        if (Location.Id == 0)
                        {
                            if (StorageBin.Id > 0)
                            {
                                StorageBin = null;
                            }
                        }
                    }

                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }

                        // Each body row recomputes its tax rates.
                        if (TaxClass != null)
                        {
                            if (_viewModel._bodyDataSource != null)
                            {
                                // Select with ToList is used only to walk the rows and call
                                // SetTaxRates on each one; the returned list is discarded.
                                _viewModel._bodyDataSource.Select(x =>
                                {
                                    x.SetTaxRates();
                                    return x;
                                }).ToList();
                            }
                        }
                    }

                    else if (propertyName == "Date")
                    {
                        // Re-reads the rate for the new date with the current Currency and
                        // ExchangeRateType ids. Both are kept non-null by their own branches and
                        // start as new objects.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Currency")
                    {
                        // Replacing null re-enters this branch, so the rate lookup and currency
                        // properties run twice in that case.
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                        // Rate first, then symbol and country. Because the rate is assigned
                        // through its setter, it raises "ExchangeRate".
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                        GetCurrencyProperties();
                    }

                    else if (propertyName == "ExchangeRateType")
                    {
                        if (ExchangeRateType == null)
                        {
                            ExchangeRateType = new CommonMstData();
                        }
                        // Same lookup as for Date and Currency, using the new rate type id.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }

                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            Transporter = new CommonMstData();
                        }
                    }

                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }

                    else if (propertyName == "CostCentre")
                    {
                        if (CostCentre == null)
                        {
                            CostCentre = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Inclusive")
                    { }

                    else if (propertyName == "Division")
                    {
                        if (Division == null)
                        {
                            Division = new CommonMstData();
                        }
                    }

                    else if (propertyName == "LabourAccount")
                    {
                        if (LabourAccount == null)
                        {
                            LabourAccount = new CommonMstData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the row for the current currency id and copies its country and symbol columns.
        /// Ids of 0 or less skip the lookup, and a null row leaves the previous values. It is
        /// public, so callers can refresh these fields without reassigning Currency.
        /// </summary>
        public void GetCurrencyProperties()
        {
            if (Currency.Id > 0)
            {
                DataRow dr = new ListHelper().GetCurrencyProperties(Currency.Id);
                if (dr != null)
                {
                    // Column values go through ToString; a DBNull column yields an empty string.
                    CurrencyCountry = dr["CurrencyCountry"].ToString();
                    CurrencySymbol = dr["CurrencySymbol"].ToString();
                }
            }
        }
        /// <summary>
        /// Copies Party.Name and every address and contact field of the billing address into the
        /// Party* properties. addressData must be non-null, since each field is read directly.
        /// </summary>
        private void SetPartyAddressData(AccountAddressData addressData)
        {
            PartyName = Party.Name;
            PartyAddress1  = addressData.Address1;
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
        /// Copies the delivery address fields into the PartySec* properties, one event per field.
        /// addressData must be non-null.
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
            PartySecResidenceNo  = addressData.ResidenceNo;
            PartySecContactPerson = addressData.ContactPerson;
            PartySecEmail = addressData.Email;
            PartySecAltEmail = addressData.AltEmail;
        }
        /// <summary>
        /// Copies the seven registration numbers into the Party* registration properties. The
        /// argument must be non-null.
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

        /// <summary>
        /// Copies every address and contact field of the branch address into the Branch*
        /// properties. The argument must be non-null.
        /// </summary>
        private void SetBranchAddressData(AccountAddressData addressData)
        {
            BranchAddress1 = addressData.Address1;
            BranchAddress2 = addressData.Address2;
            BranchAddress3 = addressData.Address3;
            BranchCity = addressData.City;
            BranchState = addressData.State;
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
        /// Copies the seven registration numbers into the Branch* registration properties. The
        /// argument must be non-null.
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
        /// Copies the three numbered account, bank-name and branch-details slots. The bank info's
        /// BranchDetails1-3 fields feed BranchDetails1-3 here.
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
    }
}
