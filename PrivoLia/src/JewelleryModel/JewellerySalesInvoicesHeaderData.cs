/*
 * Keeps the header of a sales invoice as a bindable object. Nearly every setter ends in one
 * dispatcher, FirePropertyChanges, which raises PropertyChanged and then runs a reaction chosen by
 * the property name. Reactions pull master data through MasterPropertiesHelper and ListHelper.
 * MasterPropertiesHelper supplies addresses, registration numbers, bank details and account
 * preferences, each keyed on an Id. ListHelper supplies the server date, exchange rates and
 * currency properties. Results are written back through the public setters, so each copied field
 * raises its own notice. Other reactions write into the view model's invoice lines, charge and
 * deduction rows and payment rows, and ask it to refresh its footer and charges summary. The view
 * model passed to the constructor is the shared state, so its selection lists and collections must
 * exist before the properties that reach them are set.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace PrivoLia.JewelleryModel
{
    /// <summary>
    /// Bindable header of a sales invoice. Setting a property raises PropertyChanged and, for many
    /// properties, cascades into lookups and updates to the view model's lines, charges and
    /// payments (see FirePropertyChanges).
    /// </summary>
    public class JewellerySalesInvoicesHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Backs Inclusive. Only the Inclusive setter starts the recomputation of each line's tax
        /// rates and inclusive fields. An assignment to this field alone changes no line.
        /// </summary>
        private bool inclusive = false;

        /// <summary>
        /// The DTEI, FPH and FillBalance values each have a ForConfiguration twin. Nothing in this
        /// class copies a configuration value into its working twin or reads either one, so callers
        /// set each value themselves.
        /// </summary>
        private int dtei = 0;
        private int dteiForConfiguration = 0;
        private int fph = 0;
        private int fphForConfiguration = 0;
        /// <summary>
        /// FillBalance and its configuration twin raise change notices but have no reaction, so
        /// setting them affects only bound views.
        /// </summary>
        private int fillBalance = 0;
        private int fillBalanceForConfiguration = 0;
        /// <summary>
        /// Announced through AVDB. No reaction in the dispatcher reads this flag.
        /// </summary>
        private bool avdb = false;
        /// <summary>
        /// Held as text and only stored and announced. Nothing here parses it or relates it to
        /// VoucherNo or VoucherSeries.
        /// </summary>
        private string lastVNo = String.Empty;
        /// <summary>
        /// The constructor replaces this with the server date.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Starts at the local clock time, not the server date later given to date. It changes only
        /// when DueDate is set, or when the Party reaction recomputes it from date and the party's
        /// due days.
        /// </summary>
        private DateTime dueDate = DateTime.Now;
        /// <summary>
        /// Starts at the local clock time and is only stored; RefBillDateAsString formats it on
        /// demand.
        /// </summary>
        private DateTime refBillDate = DateTime.Now;           
        /// <summary>
        /// These invoice reference values are held as text, apart from the DateTime fields. Nothing
        /// here converts between invDate and date, or between invRefBillDate and refBillDate, so
        /// they can disagree.
        /// </summary>
        private string invDate = String.Empty;
        private string invRefBillDate = String.Empty;
        private string invRefBillNo = String.Empty;

        /// <summary>
        /// Starts as an empty record rather than null. The constructor does not run the Branch
        /// reaction, so the branch address, registration and bank fields stay empty until Branch is
        /// assigned.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        /// <summary>
        /// Separate from the partyGroup text further down. The Party reaction fills PartyGroup from
        /// the party's group name and leaves this record alone.
        /// </summary>
        private CommonMstData partyGroupData = new CommonMstData();
        /// <summary>
        /// The branch address fields are written as a block by SetBranchAddressData on each Branch
        /// change. A value edited here by hand lasts only until the next branch assignment.
        /// </summary>
        private string branchAddress1 = String.Empty;
        private string branchAddress2 = String.Empty;
        private string branchAddress3 = String.Empty;
        private string branchCity = String.Empty;
        private string branchState = String.Empty;
        private string branchCountry = String.Empty;
        private string branchPIN = String.Empty;
        private string branchMobileNo = String.Empty;
        private string branchAltMobileNo = String.Empty;
        private string branchOfficeNo = String.Empty;
        private string branchResidenceNo = String.Empty;
        private string branchContactPerson = String.Empty;
        private string branchEmail = String.Empty;
        private string branchAltEmail = String.Empty;
        /// <summary>
        /// Registration numbers of the branch, overwritten together by
        /// SetBranchRegistrationInfoData whenever Branch is set.
        /// </summary>
        private string branchPAN = String.Empty;
        private string branchTIN = String.Empty;
        private string branchGST = String.Empty;
        private string branchCST = String.Empty;
        private string branchLicenceNo = String.Empty;
        private string branchCENo = String.Empty;
        private string branchCEDivision = String.Empty;
        /// <summary>
        /// Three numbered bank slots. Slot n takes AccountNo n, BankName n and BranchDetails n from
        /// the same bank info object, so the three stay aligned.
        /// </summary>
        private string branchAccountNo1 = String.Empty;
        private string branchBankName1 = String.Empty;
        private string branchDetails1 = String.Empty;               
        private string branchAccountNo2 = String.Empty;
        private string branchBankName2 = String.Empty;
        private string branchDetails2 = String.Empty;                
        private string branchAccountNo3 = String.Empty;
        private string branchBankName3 = String.Empty;
        private string branchDetails3 = String.Empty;

        /// <summary>
        /// Starts empty with Id 0. The Location reaction drops a real location while the branch Id
        /// is 0, and the StorageBin reaction applies the same kind of test against this field.
        /// </summary>
        private CommonMstData location = new CommonMstData();
        /// <summary>
        /// Starts empty with Id 0. A real bin is kept only while Location has an Id above 0, and
        /// that test runs only when StorageBin itself is assigned.
        /// </summary>
        private CommonMstData storageBin = new CommonMstData();
        /// <summary>
        /// rejectedBin and reserveBin only have null replaced by an empty record. No rule ties them
        /// to Location or Branch.
        /// </summary>
        private CommonMstData rejectedBin = new CommonMstData();
        private CommonMstData reserveBin = new CommonMstData();

        /// <summary>
        /// Has no link to party in this class; its reaction only turns null into an empty record.
        /// </summary>
        private CommonMstData partyAlias = new CommonMstData();
        /// <summary>
        /// Starts empty with Id 0, and the Party reaction is not run for this first value. Credit,
        /// description, address and registration fields therefore stay at their defaults until
        /// Party is assigned.
        /// </summary>
        private CommonMstData party = new CommonMstData();
        /// <summary>
        /// Copied from Party.Name by SetPartyAddressData on each Party change, not from the address
        /// lookup result.
        /// </summary>
        private string partyName = String.Empty;
        private string partyAddress1 = String.Empty;
        private string partyAddress2 = String.Empty;
        private string partyAddress3 = String.Empty;
        private string partyCity = String.Empty;
        private string partyState = String.Empty;
        private string partyCountry = String.Empty;
        private string partyPIN = String.Empty;
        private string partyMobileNo = String.Empty;
        private string partyAltMobileNo = String.Empty;
        private string partyOfficeNo = String.Empty;
        private string partyResidenceNo = String.Empty;
        private string partyContactPerson = String.Empty;
        private string partyEmail = String.Empty;
        private string partyAltEmail = String.Empty;

        /// <summary>
        /// The PartySec fields hold the party's delivery address. SetPartyDeliveryAddressData fills
        /// them from a lookup that is separate from the main address lookup.
        /// </summary>
        private string partySecAddress1 = String.Empty;
        private string partySecAddress2 = String.Empty;
        private string partySecAddress3 = String.Empty;
        private string partySecCity = String.Empty;
        private string partySecState = String.Empty;
        private string partySecCountry = String.Empty;
        private string partySecPIN = String.Empty;
        private string partySecMobileNo = String.Empty;
        private string partySecAltMobileNo = String.Empty;
        private string partySecOfficeNo = String.Empty;
        private string partySecResidenceNo = String.Empty;
        private string partySecContactPerson = String.Empty;
        private string partySecEmail = String.Empty;
        private string partySecAltEmail = String.Empty;

        /// <summary>
        /// Party registration numbers, overwritten as a group by SetPartyRegistrationInfoData
        /// whenever Party is set.
        /// </summary>
        private string partyPAN = String.Empty;
        private string partyTIN = String.Empty;
        private string partyGST = String.Empty;
        private string partyCST = String.Empty;
        private string partyLicenceNo = String.Empty;
        private string partyCENo = String.Empty;
        private string partyCEDivision = String.Empty;
        /// <summary>
        /// Text copy of the party's group name. Filling it requires party.Group to be non-null each
        /// time Party is assigned.
        /// </summary>
        private string partyGroup = String.Empty;

        /// <summary>
        /// Its reaction copies this same record reference onto each existing line. It also reloads
        /// ContraAccountCreditLimit from the account's preferences.
        /// </summary>
        private CommonMstData contraAccount = new CommonMstData();
        /// <summary>
        /// stAccount, vatAccount and cstAccount only have null replaced by an empty record. No
        /// lines or totals change when they are set.
        /// </summary>
        private CommonMstData stAccount = new CommonMstData();
        private CommonMstData vatAccount = new CommonMstData();
        private CommonMstData cstAccount = new CommonMstData();
        /// <summary>
        /// Null is turned into an empty record by its reaction; nothing else in this class reads
        /// it.
        /// </summary>
        private CommonMstData roundoffAccount = new CommonMstData();
        /// <summary>
        /// Starts with Id 0. Setting TaxClass recomputes the lines and stamps the charge rows. A
        /// new Date recomputes lines only once this Id is above 0.
        /// </summary>
        private CommonMstData taxClass = new CommonMstData();
        /// <summary>
        /// Its reaction only replaces null. The lines are not recomputed when the tax type changes.
        /// </summary>
        private CommonMstData taxType = new CommonMstData();
        /// <summary>
        /// Setting PriceList recomputes tax rates on the lines but not their inclusive fields. The
        /// Party reaction can replace it from the party's preferences when the party-wise price
        /// list option is on.
        /// </summary>
        private CommonMstData priceList = new CommonMstData();
        /// <summary>
        /// Can be replaced by the party's preferred agent when party-wise agents are enabled. Its
        /// own reaction only replaces null.
        /// </summary>
        private CommonMstData agent = new CommonMstData();
        /// <summary>
        /// Its reaction only replaces null; nothing else here depends on the voucher type.
        /// </summary>
        private CommonMstData voucherType = new CommonMstData();
        /// <summary>
        /// Mirrored onto the lines. A real executive is copied to each line, and an empty one
        /// clears each line's executive.
        /// </summary>
        private CommonMstData executive = new CommonMstData();
        /// <summary>
        /// Its reaction only replaces null with an empty record.
        /// </summary>
        private CommonMstData division = new CommonMstData();

        /// <summary>
        /// Stored and announced only; no reaction reads it.
        /// </summary>
        private bool againstInvNo = false;
        private string invNo = String.Empty;
        private string copyVNo = String.Empty;
        private string refBillNo = String.Empty;
        private string remarks = String.Empty;
        private string lrNo = String.Empty;
        /// <summary>
        /// Starts at the local clock time; LRDateAsString formats it as year-month-day.
        /// </summary>
        private DateTime lrDate = DateTime.Now;
        private string description = String.Empty;

        private string contraAccountDescription = String.Empty;
        /// <summary>
        /// Changed only through ContraAccountBalance; no reaction in the dispatcher computes it.
        /// </summary>
        private decimal contraAccountBalance = 0;
        private decimal contraAccountCreditLimit = 0;
        /// <summary>
        /// Broker, waybill, vehicle and driver are free text. They are independent of the Agent and
        /// Transporter master records and are never filled by a lookup here.
        /// </summary>
        private string broker = String.Empty;
        private string waybill = String.Empty;
        private string vehicle = String.Empty;
        private string driver = String.Empty;
        /// <summary>
        /// The credit limit, credit days and lead days come from the party's account preferences on
        /// each Party change. partyBalance is not filled by that reaction and keeps whatever was
        /// last set.
        /// </summary>
        private decimal partyCreditLimit = 0;
        private int partyCreditDays = 0;
        private int partyLeadDays = 0;
        private decimal partyBalance = 0;

        /// <summary>
        /// Starts empty with Id 0. Setting Currency fetches an exchange rate and, for a real
        /// currency, its symbol and country.
        /// </summary>
        private CommonMstData currency = new CommonMstData();
        /// <summary>
        /// Written only by GetCurrencyProperties from the currency's data row. It stays blank until
        /// a currency whose row is found has been set.
        /// </summary>
        private string currencySymbol = String.Empty;
        private string currencyCountry = String.Empty;
        /// <summary>
        /// Part of the key for every exchange rate lookup, together with the currency Id and Date.
        /// </summary>
        private CommonMstData exchangeRateType = new CommonMstData();
        /// <summary>
        /// Starts at 1 and stays there until Date, Currency or ExchangeRateType is set and a rate
        /// is fetched.
        /// </summary>
        private decimal exchangeRate = 1;
        /// <summary>
        /// Can be replaced by the party's preferred transporter when that option is on. Its own
        /// reaction only replaces null.
        /// </summary>
        private CommonMstData transporter = new CommonMstData();

        /// <summary>
        /// transitBin, damagedBin and returnBin only have null replaced. Unlike storageBin, they
        /// are not checked against Location.
        /// </summary>
        private CommonMstData transitBin = new CommonMstData();
        private CommonMstData damagedBin = new CommonMstData();
        private CommonMstData returnBin = new CommonMstData();
        /// <summary>
        /// Kept non-null by its reaction; nothing in this class reads its Id.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        /// <summary>
        /// manualVoucher, import and deliveriesMultiple are stored as integers and only announced.
        /// Nothing in this class interprets their values.
        /// </summary>
        private int manualVoucher = 0;
        private string mrVNo = String.Empty;
        private int import = 0;
        private int deliveriesMultiple = 0;
        /// <summary>
        /// Pending order and pending voucher numbers and dates are kept as text and only announced.
        /// Nothing here parses the dates.
        /// </summary>
        private string pendingOrderVNo = String.Empty;
        private string pendingOrderDate = String.Empty;
        private string pendingVNo = String.Empty;
        private string pendingDate = String.Empty;
        private string serialNo = String.Empty;
        /// <summary>
        /// Its reaction only replaces null; line discounts are not recomputed from it here.
        /// </summary>
        private CommonMstData discStructure = new CommonMstData();
        private CommonMstData costCentre = new CommonMstData();
        /// <summary>
        /// Header discount rates are stored and announced only. Setting them does not recompute any
        /// line.
        /// </summary>
        private decimal addlDiscRate = 0;
        private decimal discRate = 0;
        /// <summary>
        /// email and mobileNo are overwritten from the party's main address on each Party change,
        /// replacing anything typed for the invoice.
        /// </summary>
        private string email = String.Empty;
        private string mobileNo = String.Empty;
        /// <summary>
        /// Free text. The Party reaction does not fill it, so it can differ from PartyName.
        /// </summary>
        private string customer = String.Empty;
        /// <summary>
        /// Stored and announced only; it is separate from userName and nothing copies one into the
        /// other.
        /// </summary>
        private string transactedUser = String.Empty;
        /// <summary>
        /// Stored and announced through CRS; no reaction reads it.
        /// </summary>
        private int crs = 0;
        /// <summary>
        /// Stored and announced only.
        /// </summary>
        private long editBinId = 0;

        /// <summary>
        /// Starts at the local clock time. The two DeliveryDateAs properties format it on each
        /// read.
        /// </summary>
        private DateTime deliveryDate = DateTime.Now;

        /// <summary>
        /// Unlike the other ForConfiguration references, this one has a reaction that turns null
        /// into an empty record. Setting it touches no lines or charge rows.
        /// </summary>
        private CommonMstData taxClassForConfiguration = new CommonMstData();
        /// <summary>
        /// dNPS, rB, ePWA and fMIR are stored and announced through their properties; no reaction
        /// reads them.
        /// </summary>
        private int dNPS = 0;
        private int rB = 0;
        private bool ePWA = false;
        /// <summary>
        /// Kept non-null by its reaction, but unlike executive it is not copied onto the lines.
        /// </summary>
        private CommonMstData sExecutive = new CommonMstData();
        private int fMIR = 0;
        /// <summary>
        /// Stored and announced only.
        /// </summary>
        private string userName = String.Empty;
        /// <summary>
        /// partyForConfiguration and the five records after it have no reaction. A null assigned to
        /// any of them stays null, and setting them loads nothing.
        /// </summary>
        private CommonMstData partyForConfiguration = new CommonMstData();
        private CommonMstData currencyForConfiguration = new CommonMstData();
        private CommonMstData branchForConfiguration = new CommonMstData();
        private CommonMstData locationForConfiguration = new CommonMstData();
        private CommonMstData storageBinForConfiguration = new CommonMstData();
        private CommonMstData agentForConfiguration = new CommonMstData();
        /// <summary>
        /// The non-inventory pair is stored and announced only; nothing here filters lines by
        /// either value.
        /// </summary>
        private int nonInventoryForConfiguration = 0;
        private int nonInventory = 0;
        /// <summary>
        /// Its reaction only replaces null with an empty record.
        /// </summary>
        private CommonMstData cashBillAccount = new CommonMstData();
        /// <summary>
        /// Held alongside copyVNo. The two are set separately, and nothing here keeps them in step.
        /// </summary>
        private long copyVNoTransId = 0;
        /// <summary>
        /// Stored and announced only.
        /// </summary>
        private string cardNo = string.Empty;
        /// <summary>
        /// Free-text address lines, distinct from the party and branch address fields. No lookup in
        /// this class writes them.
        /// </summary>
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string address3 = string.Empty;
        /// <summary>
        /// loyalityAccount and oldGoldAccount only have null replaced by an empty record when
        /// assigned.
        /// </summary>
        private CommonMstData loyalityAccount = new CommonMstData();
        private CommonMstData oldGoldAccount = new CommonMstData();
        /// <summary>
        /// Stored and announced only.
        /// </summary>
        private bool estimationBill = false;
        /// <summary>
        /// Stored and announced only; nothing here loads data for this Id.
        /// </summary>
        private long againstTransId = 0;
        /// <summary>
        /// voucherSeries and voucherNo are announced separately. VoucherSeriesNo is not built from
        /// them in this class.
        /// </summary>
        private string voucherSeries = string.Empty;
        private int voucherNo = 0;
        /// <summary>
        /// Uses its own record type, and its reaction replaces null with a new BarcodePolicyMstData
        /// rather than a CommonMstData.
        /// </summary>
        private BarcodePolicyMstData barcodePolicyData = new BarcodePolicyMstData();


        /// <summary>
        /// Shared ListHelper for the server date and every exchange rate lookup.
        /// GetCurrencyProperties creates a fresh one instead of using this.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// Set once by the constructor and dereferenced by reactions without a null test. It
        /// supplies the selection lists, the line, charge and payment collections, and the footer
        /// and summary refresh calls.
        /// </summary>
        JewellerySalesInvoicesViewModel _viewModel;

        /// <summary>
        /// Source of the address, delivery address, registration, bank and preference lookups, each
        /// keyed on a master Id.
        /// </summary>
        MasterPropertiesHelper _mph;

        /// <summary>
        /// The empty handler keeps the event non-null, so it can be invoked without a subscriber.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Announced only; no reaction depends on the flag.
        /// </summary>
        public bool EstimationBill
        {
            get 
            {
                return estimationBill;
            }
            set
            {
                estimationBill = value;
                FirePropertyChanges("EstimationBill");
            }
        }
        /// <summary>
        /// Setters here do not compare with the old value, so assigning the same record again
        /// repeats the notice and the reaction. When null is assigned, listeners first see null,
        /// then a second notice carrying the empty record that replaces it.
        /// </summary>
        public CommonMstData OldGoldAccount
        {
            get
            {
                return oldGoldAccount;
            }
            set
            {
                oldGoldAccount = value;
                FirePropertyChanges("OldGoldAccount");
            }
        }
        /// <summary>
        /// Same null handling as OldGoldAccount: two notices, the first carrying null.
        /// </summary>
        public CommonMstData LoyalityAccount
        {
            get
            {
                return loyalityAccount;
            }
            set
            {
                loyalityAccount = value;
                FirePropertyChanges("LoyalityAccount");
            }
        }
        /// <summary>
        /// Address1 to Address3 are free text edited through bindings. Nothing copies the party or
        /// branch address into them.
        /// </summary>
        public string Address3
        {
            get
            {
                return address3;
            }
            set
            {
                address3 = value;
                FirePropertyChanges("Address3");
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
                FirePropertyChanges("Address1");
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
                FirePropertyChanges("Address2");
            }
        }
        /// <summary>
        /// Stored and announced only.
        /// </summary>
        public string CardNo
        {
            get
            {
                return cardNo;
            }
            set
            {
                cardNo = value;
                FirePropertyChanges("CardNo");
            }
        }
        /// <summary>
        /// Not derived from CopyVNo; setting one leaves the other unchanged.
        /// </summary>
        public long CopyVNoTransId
        {
            get
            {
                return copyVNoTransId;
            }
            set
            {
                copyVNoTransId = value;
                FirePropertyChanges("CopyVNoTransId");
            }
        }
        /// <summary>
        /// Null is replaced by an empty record; no lines or totals change.
        /// </summary>
        public CommonMstData CashBillAccount
        {
            get
            {
                return cashBillAccount;
            }
            set
            {
                cashBillAccount = value;
                FirePropertyChanges("CashBillAccount");
            }
        }
        /// <summary>
        /// No reaction, so a null assigned here stays null, and Agent is not changed by it.
        /// </summary>
        public CommonMstData AgentForConfiguration
        {
            get
            {
                return agentForConfiguration;
            }
            set
            {
                agentForConfiguration = value;
                FirePropertyChanges("AgentForConfiguration");
            }
        }
        /// <summary>
        /// Announced only; no reaction reads it.
        /// </summary>
        public int NonInventory
        {
            get
            {
                return nonInventory;
            }
            set
            {
                nonInventory = value;
                FirePropertyChanges("NonInventory");
            }
        }
        /// <summary>
        /// Setting this does not load addresses, credit values or party-wise defaults; only Party
        /// does that.
        /// </summary>
        public CommonMstData PartyForConfiguration
        {
            get
            {
                return partyForConfiguration;
            }
            set
            {
                partyForConfiguration = value;
                FirePropertyChanges("PartyForConfiguration");
            }
        }
        /// <summary>
        /// No exchange rate lookup follows. Only Currency, ExchangeRateType and Date trigger one.
        /// </summary>
        public CommonMstData CurrencyForConfiguration
        {
            get
            {
                return currencyForConfiguration;
            }
            set
            {
                currencyForConfiguration = value;
                FirePropertyChanges("CurrencyForConfiguration");
            }
        }
        /// <summary>
        /// Branch address, registration and bank fields are not reloaded from this record.
        /// </summary>
        public CommonMstData BranchForConfiguration
        {
            get
            {
                return branchForConfiguration;
            }
            set
            {
                branchForConfiguration = value;
                FirePropertyChanges("BranchForConfiguration");
            }
        }
        /// <summary>
        /// The branch rule that clears Location does not apply to this record.
        /// </summary>
        public CommonMstData LocationForConfiguration
        {
            get
            {
                return locationForConfiguration;
            }
            set
            {
                locationForConfiguration = value;
                FirePropertyChanges("LocationForConfiguration");
            }
        }
        /// <summary>
        /// Not checked against any location, and the storage bin handling in the dispatcher is not
        /// reached.
        /// </summary>
        public CommonMstData StorageBinForConfiguration
        {
            get
            {
                return storageBinForConfiguration;
            }
            set
            {
                storageBinForConfiguration = value;
                FirePropertyChanges("StorageBinForConfiguration");
            }
        }
        /// <summary>
        /// Stored and announced only.
        /// </summary>
        public int NonInventoryForConfiguration
        {
            get
            {
                return nonInventoryForConfiguration;
            }
            set
            {
                nonInventoryForConfiguration = value;
                FirePropertyChanges("NonInventoryForConfiguration");
            }
        }
        /// <summary>
        /// Stored and announced; it is separate from TransactedUser.
        /// </summary>
        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
                FirePropertyChanges("UserName");
            }
        }
        /// <summary>
        /// Raises a notice and nothing more.
        /// </summary>
        public int FMIR
        {
            get
            {
                return fMIR;
            }
            set
            {
                fMIR = value;
                FirePropertyChanges("FMIR");
            }
        }
        /// <summary>
        /// Null is replaced by an empty record. The lines are not touched, unlike with Executive.
        /// </summary>
        public CommonMstData SExecutive
        {
            get
            {
                return sExecutive;
            }
            set
            {
                sExecutive = value;
                FirePropertyChanges("SExecutive");
            }
        }
        /// <summary>
        /// Raises a notice and nothing more.
        /// </summary>
        public bool EPWA
        {
            get
            {
                return ePWA;
            }
            set
            {
                ePWA = value;
                FirePropertyChanges("EPWA");
            }
        }
        /// <summary>
        /// Raises a notice and nothing more.
        /// </summary>
        public int RB
        {
            get
            {
                return rB;
            }
            set
            {
                rB = value;
                FirePropertyChanges("RB");
            }
        }
        /// <summary>
        /// Raises a notice and nothing more.
        /// </summary>
        public int DNPS
        {
            get
            {
                return dNPS;
            }
            set
            {
                dNPS = value;
                FirePropertyChanges("DNPS");
            }
        }
        /// <summary>
        /// The DeliveryDateAs strings get no notice of their own when this changes, so bindings to
        /// them must also listen for DeliveryDate.
        /// </summary>
        public DateTime DeliveryDate
        {
            get
            {
                return deliveryDate;
            }
            set
            {
                deliveryDate = value;
                FirePropertyChanges("DeliveryDate");
            }
        }
        /// <summary>
        /// Formatted delivery dates for display or queries, derived from DeliveryDate on each read.
        /// </summary>
        public string DeliveryDateAsyyyyMMdd
        {
            get
            {
                // Uses a custom format with hyphen separators, and a one-digit day or month is
                // zero-padded, so day 5 shows as 05. No format provider is passed, so the current
                // culture's calendar decides the year shown.
                return deliveryDate.ToString("yyyy-MM-dd");
            }
        }
        public string DeliveryDateAsddMMyyyy
        {
            get
            {
                // Same parts as the year-first form, in day-month-year order.
                return deliveryDate.ToString("dd-MM-yyyy");
            }
        }
        /// <summary>
        /// Stored and announced only.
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
                FirePropertyChanges("EditBinId");
            }
        }
        /// <summary>
        /// Stored and announced only.
        /// </summary>
        public int CRS
        {
            get
            {
                return crs;
            }
            set
            {
                crs = value;
                FirePropertyChanges("CRS");
            }
        }
        /// <summary>
        /// Stored and announced only.
        /// </summary>
        public string TransactedUser
        {
            get
            {
                return transactedUser;
            }
            set
            {
                transactedUser = value;
                FirePropertyChanges("TransactedUser");
            }
        }
        /// <summary>
        /// Stored and announced; the Party reaction leaves it as it was.
        /// </summary>
        public string Customer
        {
            get
            {
                return customer;
            }
            set
            {
                customer = value;
                FirePropertyChanges("Customer");
            }
        }
        /// <summary>
        /// Editable, but each Party change replaces it with the party's main mobile number.
        /// </summary>
        public string MobileNo
        {
            get
            {
                return mobileNo;
            }
            set
            {
                mobileNo = value;
                FirePropertyChanges("MobileNo");
            }
        }
        /// <summary>
        /// Editable, but each Party change replaces it with the party's main email.
        /// </summary>
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
                FirePropertyChanges("Email");
            }
        }
        /// <summary>
        /// No reaction, so the lines keep their current discounts when this rate changes.
        /// </summary>
        public decimal DiscRate
        {
            get
            {
                return discRate;
            }
            set
            {
                discRate = value;
                FirePropertyChanges("DiscRate");
            }
        }
        /// <summary>
        /// No reaction, so the lines keep their current discounts when this rate changes.
        /// </summary>
        public decimal AddlDiscRate
        {
            get
            {
                return addlDiscRate;
            }
            set
            {
                addlDiscRate = value;
                FirePropertyChanges("AddlDiscRate");
            }
        }
        /// <summary>
        /// Null is replaced by an empty record; nothing else changes.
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
                FirePropertyChanges("CostCentre");
            }
        }
        /// <summary>
        /// Null is replaced by an empty record; nothing else changes.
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
                FirePropertyChanges("DiscStructure");
            }
        }
        /// <summary>
        /// Null is replaced by an empty record; nothing else changes.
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
        /// <summary>
        /// Stored and announced only.
        /// </summary>
        public string SerialNo
        {
            get
            {
                return serialNo;
            }
            set
            {
                serialNo = value;
                FirePropertyChanges("SerialNo");
            }
        }
        /// <summary>
        /// Stored and announced only.
        /// </summary>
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
        /// <summary>
        /// Held as text and not parsed into a date.
        /// </summary>
        public string PendingOrderDate
        {
            get
            {
                return pendingOrderDate;
            }
            set
            {
                pendingOrderDate = value;
                FirePropertyChanges("PendingOrderDate");
            }
        }
        /// <summary>
        /// Stored and announced only.
        /// </summary>
        public string PendingVNo
        {
            get
            {
                return pendingVNo;
            }
            set
            {
                pendingVNo = value;
                FirePropertyChanges("PendingVNo");
            }
        }
        /// <summary>
        /// Held as text and not parsed into a date.
        /// </summary>
        public string PendingDate
        {
            get
            {
                return pendingDate;
            }
            set
            {
                pendingDate = value;
                FirePropertyChanges("PendingDate");
            }
        }
        /// <summary>
        /// Slot 1 of the branch bank details. SetBranchBankInfoData rewrites all nine bank fields
        /// on each Branch change.
        /// </summary>
        public string BranchAccountNo1
        {
            get
            {
                return branchAccountNo1;
            }
            set
            {
                branchAccountNo1 = value;
                FirePropertyChanges("BranchAccountNo1");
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
                FirePropertyChanges("BranchBankName1");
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
                FirePropertyChanges("BranchDetails1");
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
                FirePropertyChanges("BranchAccountNo2");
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
                FirePropertyChanges("BranchBankName2");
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
                FirePropertyChanges("BranchDetails2");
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
                FirePropertyChanges("BranchAccountNo3");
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
                FirePropertyChanges("BranchBankName3");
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
                FirePropertyChanges("BranchDetails3");
            }
        }
        /// <summary>
        /// Stored and announced only.
        /// </summary>
        public int DeliveriesMultiple
        {
            get
            {
                return deliveriesMultiple;
            }
            set
            {
                deliveriesMultiple = value;
                FirePropertyChanges("DeliveriesMultiple");
            }
        }
        /// <summary>
        /// Stored and announced only.
        /// </summary>
        public int Import
        {
            get
            {
                return import;
            }
            set
            {
                import = value;
                FirePropertyChanges("Import");
            }
        }
        /// <summary>
        /// Stored and announced only.
        /// </summary>
        public string MrVNo
        {
            get
            {
                return mrVNo;
            }
            set
            {
                mrVNo = value;
                FirePropertyChanges("MrVNo");
            }
        }
        /// <summary>
        /// Stored and announced only.
        /// </summary>
        public long AgainstTransId
        {
            get
            {
                return againstTransId;
            }
            set
            {
                againstTransId = value;
                FirePropertyChanges("AgainstTransId");
            }
        }
        /// <summary>
        /// Stored and announced only; nothing here changes numbering because of it.
        /// </summary>
        public int ManualVoucher
        {
            get
            {
                return manualVoucher;
            }
            set
            {
                manualVoucher = value;
                FirePropertyChanges("ManualVoucher");
            }
        }
        /// <summary>
        /// Overwritten with party.Group.Name whenever Party is set.
        /// </summary>
        public string PartyGroup
        {
            get
            {
                return partyGroup;
            }
            set
            {
                partyGroup = value;
                FirePropertyChanges("PartyGroup");
            }
        }
        /// <summary>
        /// Filled from the CreditLimit preference. The class never compares it with PartyBalance.
        /// </summary>
        public decimal PartyCreditLimit
        {
            get
            {
                return partyCreditLimit;
            }
            set
            {
                partyCreditLimit = value;
                FirePropertyChanges("PartyCreditLimit");
            }
        }
        /// <summary>
        /// Copied from the DueDays preference, which also fixes DueDate in the same reaction.
        /// Setting this property alone does not move DueDate.
        /// </summary>
        public int PartyCreditDays
        {
            get
            {
                return partyCreditDays;
            }
            set
            {
                partyCreditDays = value;
                FirePropertyChanges("PartyCreditDays");
            }
        }
        /// <summary>
        /// Filled from the LeadDays preference whenever Party is set; nothing here uses it to
        /// derive a date.
        /// </summary>
        public int PartyLeadDays
        {
            get
            {
                return partyLeadDays;
            }
            set
            {
                partyLeadDays = value;
                FirePropertyChanges("PartyLeadDays");
            }
        }
        /// <summary>
        /// Set only through this property; the Party reaction does not load a balance.
        /// </summary>
        public decimal PartyBalance
        {
            get
            {
                return partyBalance;
            }
            set
            {
                partyBalance = value;
                FirePropertyChanges("PartyBalance");
            }
        }
        /// <summary>
        /// A positive rate is pushed to each charge row, positive charges, deductions and payments
        /// are re-announced, and then the footer and summary are refreshed. Setting 0, for example,
        /// stores and announces 0 but changes no row.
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
        /// Assigning triggers a rate lookup for the new currency with the current rate type and
        /// Date, then the symbol and country lookup.
        /// </summary>
        public CommonMstData Currency
        {
            get
            {
                return currency;
            }
            set
            {
                currency = value;
                FirePropertyChanges("Currency");
            }
        }
        /// <summary>
        /// Written by GetCurrencyProperties; a direct edit lasts until a real currency is set
        /// again.
        /// </summary>
        public string CurrencySymbol 
        {
            get 
            {
                return currencySymbol;
            }
            set 
            {
                currencySymbol = value;
                FirePropertyChanges("CurrencySymbol");
            }
        }
        /// <summary>
        /// Written by GetCurrencyProperties together with the symbol.
        /// </summary>
        public string CurrencyCountry
        {
            get
            {
                return currencyCountry;
            }
            set
            {
                currencyCountry = value;
                FirePropertyChanges("CurrencyCountry");
            }
        }
        /// <summary>
        /// Assigning triggers a fresh rate lookup for the current currency and Date.
        /// </summary>
        public CommonMstData ExchangeRateType
        {
            get
            {
                return exchangeRateType;
            }
            set
            {
                exchangeRateType = value;
                FirePropertyChanges("ExchangeRateType");
            }
        }
        /// <summary>
        /// Null is replaced by an empty record; nothing else changes.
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
        /// <summary>
        /// Free text; not tied to Agent.
        /// </summary>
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
        /// <summary>
        /// Replaced by the party's description whenever Party is set, including the empty record's
        /// description.
        /// </summary>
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
        /// Written by the ContraAccount reaction from the account's description.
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
        /// <summary>
        /// Not touched by any reaction.
        /// </summary>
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
        /// Reloaded from the contra account's preferences on each ContraAccount change.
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
        /// <summary>
        /// Stored and announced only.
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
                FirePropertyChanges("VoucherSeries");
            }
        }
        /// <summary>
        /// Stored and announced only.
        /// </summary>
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
        /// Plain auto-property, so setting it raises no change notice.
        /// </summary>
        public string VoucherSeriesNo { get; set; }
        /// <summary>
        /// Setting it, even to its current value, recomputes each existing line.
        /// </summary>
        public bool Inclusive
        {
            get { return inclusive; }
            set
            {
                inclusive = value;
                FirePropertyChanges("Inclusive");
            }
        }
        /// <summary>
        /// This setter, and those of DTEIForConfiguration, FPH and FPHForConfiguration, raise no
        /// change notice, so bound controls do not refresh when they are set from code.
        /// </summary>
        public int DTEI
        {
            get { return dtei; }
            set
            {
                dtei = value;
            }
        }
        public int DTEIForConfiguration
        {
            // The configuration value is stored without a notice and is never copied into DTEI
            // here.
            get { return dteiForConfiguration; }
            set
            {
                dteiForConfiguration = value;
            }
        }
        public int FPH
        {
            get { return fph; }
            set
            {
                fph = value;
            }
        }
        public int FPHForConfiguration
        {
            get { return fphForConfiguration; }
            set
            {
                fphForConfiguration = value;
            }
        }
        /// <summary>
        /// Raises a notice but has no reaction.
        /// </summary>
        public int FillBalance
        {
            get { return fillBalance; }
            set
            {
                fillBalance = value;
                FirePropertyChanges("FillBalance");
            }
        }
        public int FillBalanceForConfiguration
        {
            get { return fillBalanceForConfiguration; }
            set
            {
                fillBalanceForConfiguration = value;
                FirePropertyChanges("FillBalanceForConfiguration");
            }
        }
        /// <summary>
        /// Raises a notice but has no reaction.
        /// </summary>
        public bool AVDB
        {
            get { return avdb; }
            set
            {
                avdb = value;
                FirePropertyChanges("AVDB");
            }
        }
        /// <summary>
        /// Stored and announced only.
        /// </summary>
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
        /// Setting Date recomputes line taxes when a real tax class is set, fetches a new exchange
        /// rate, and stamps the date on each charge row when that collection exists. DueDate keeps
        /// its value.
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
        /// <summary>
        /// Text only; setting it does not change RefBillDate.
        /// </summary>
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
        /// <summary>
        /// Text only; setting it does not change Date.
        /// </summary>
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
        /// Four-digit year, two-digit month, two-digit day, separated by hyphens.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get
            {
                // Read on demand from date, so it matches Date, but bindings must listen to Date
                // to refresh.
                return date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Day first, then month and four-digit year.
        /// </summary>
        public string DateAsddMMyyyy
        {
            get
            {
                // For day 5 of month 3 this starts with 05-03, then the four-digit year.
                return date.ToString("dd-MM-yyyy");
            }
        }
        /// <summary>
        /// Month first, then day and four-digit year.
        /// </summary>
        public string DateAsMMddyyyy
        {
            get
            {
                // For day 5 of month 3 this starts with 03-05, then the four-digit year.
                return date.ToString("MM-dd-yyyy");
            }
        }
        /// <summary>
        /// Same format as DateAsyyyyMMdd.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Assigning it directly does not change PartyCreditDays. The next Party change recomputes
        /// it from Date.
        /// </summary>
        public DateTime DueDate
        {
            get
            {
                return dueDate;
            }
            set
            {
                dueDate = value;
                FirePropertyChanges("DueDate");
            }
        }
        /// <summary>
        /// These formatted dates are read-only and raise no notice of their own. Bindings see them
        /// change only if they also listen to DueDate.
        /// </summary>
        public string DueDateAsyyyyMMdd
        {
            get
            {
                // The culture's calendar applies here too, because no provider is passed.
                return dueDate.ToString("yyyy-MM-dd");
            }
        }
        public string DueDateAsddMMyyyy
        {
            get
            {
                return dueDate.ToString("dd-MM-yyyy");
            }
        }
        public string DueDateAsMMddyyyy
        {
            get
            {
                return dueDate.ToString("MM-dd-yyyy");
            }
        }
        /// <summary>
        /// Each assignment runs three lookups by the branch Id and rewrites the address,
        /// registration and bank fields. It does not revisit Location, so an existing location
        /// survives a move to an empty branch.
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
                FirePropertyChanges("Branch");
            }
        }
        /// <summary>
        /// Rewritten on each Branch change together with the other branch address fields.
        /// </summary>
        public string BranchAddress1
        {
            get
            {
                return branchAddress1;
            }
            set
            {
                branchAddress1 = value;
                FirePropertyChanges("BranchAddress1");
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
                FirePropertyChanges("BranchAddress2");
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
                FirePropertyChanges("BranchAddress3");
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
                FirePropertyChanges("BranchCity");
            }
        }
        public string BranchState
        {
            get
            {
                return branchState;
            }
            set
            {
                branchState = value;
                FirePropertyChanges("BranchState");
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
                FirePropertyChanges("BranchCountry");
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
                FirePropertyChanges("BranchMobileNo");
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
                FirePropertyChanges("BranchAltMobileNo");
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
                FirePropertyChanges("BranchPIN");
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
                FirePropertyChanges("BranchOfficeNo");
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
                FirePropertyChanges("BranchResidenceNo");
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
                FirePropertyChanges("BranchContactPerson");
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
                FirePropertyChanges("BranchEmail");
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
                FirePropertyChanges("BranchAltEmail");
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
                FirePropertyChanges("BranchPAN");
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
                FirePropertyChanges("BranchTIN");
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
                FirePropertyChanges("BranchGST");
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
                FirePropertyChanges("BranchCST");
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
                FirePropertyChanges("BranchLicenceNo");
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
                FirePropertyChanges("BranchCENo");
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
                FirePropertyChanges("BranchCEDivision");
            }
        }
        /// <summary>
        /// A null is replaced by an empty record, and a real location is dropped while Branch has
        /// Id 0. Changing Location does not re-check StorageBin.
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
                FirePropertyChanges("Location");
            }
        }
        /// <summary>
        /// A null is replaced by an empty record, and a real bin is dropped while Location has Id
        /// 0.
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
                FirePropertyChanges("StorageBin");
            }
        }
        /// <summary>
        /// Null is replaced by an empty record; nothing else changes.
        /// </summary>
        public CommonMstData RejectedBin
        {
            get
            {
                return rejectedBin;
            }
            set
            {
                rejectedBin = value;
                FirePropertyChanges("RejectedBin");
            }
        }
        /// <summary>
        /// Null is replaced by an empty record; nothing else changes.
        /// </summary>
        public CommonMstData TransitBin
        {
            get
            {
                return transitBin;
            }
            set
            {
                transitBin = value;
                FirePropertyChanges("TransitBin");
            }
        }
        /// <summary>
        /// Null is replaced by an empty record; nothing else changes.
        /// </summary>
        public CommonMstData DamagedBin
        {
            get
            {
                return damagedBin;
            }
            set
            {
                damagedBin = value;
                FirePropertyChanges("DamagedBin");
            }
        }
        /// <summary>
        /// Null is replaced by an empty record; nothing else changes.
        /// </summary>
        public CommonMstData ReturnBin
        {
            get
            {
                return returnBin;
            }
            set
            {
                returnBin = value;
                FirePropertyChanges("ReturnBin");
            }
        }
        /// <summary>
        /// Null is replaced by an empty record; nothing else changes.
        /// </summary>
        public CommonMstData ReserveBin
        {
            get
            {
                return reserveBin;
            }
            set
            {
                reserveBin = value;
                FirePropertyChanges("ReserveBin");
            }
        }
        /// <summary>
        /// Null is replaced by an empty record; the Party reaction does not set it.
        /// </summary>
        public CommonMstData PartyGroupData
        {
            get
            {
                return partyGroupData;
            }
            set
            {
                partyGroupData = value;
                FirePropertyChanges("PartyGroupData");
            }
        }
        /// <summary>
        /// Null is replaced by an empty record; it does not start a party load.
        /// </summary>
        public CommonMstData PartyAlias
        {
            get
            {
                return partyAlias;
            }
            set
            {
                partyAlias = value;
                FirePropertyChanges("PartyAlias");
            }
        }
        /// <summary>
        /// The heaviest setter. It loads the preferences and sets credit values, description,
        /// group, currency, due date and optional defaults. Then it loads the main address,
        /// delivery address and registration data, and each field raises its own notice.
        /// </summary>
        public CommonMstData Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
                FirePropertyChanges("Party");
            }
        }
        /// <summary>
        /// Null is replaced by a new BarcodePolicyMstData; nothing else changes.
        /// </summary>
        public BarcodePolicyMstData BarcodePolicyData
        {
            get { return barcodePolicyData; }
            set
            {
                barcodePolicyData = value;
                FirePropertyChanges("BarcodePolicyData");
            }
        }
        /// <summary>
        /// Set from Party.Name during the party load. An edit here lasts until the next Party
        /// change.
        /// </summary>
        public string PartyName
        {
            get
            {
                return partyName;
            }
            set
            {
                partyName = value;
                FirePropertyChanges("PartyName");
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
                FirePropertyChanges("PartyAddress1");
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
                FirePropertyChanges("PartyAddress2");
            }
        }
        public string PartyAddress3
        {
            get
            {
                return partyAddress3;
            }
            set
            {
                partyAddress3 = value;
                FirePropertyChanges("PartyAddress3");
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
                FirePropertyChanges("PartyCity");
            }
        }
        public string PartyState
        {
            get
            {
                return partyState;
            }
            set
            {
                partyState = value;
                FirePropertyChanges("PartyState");
            }
        }

        public string PartyCountry
        {
            get
            {
                return partyCountry;
            }
            set
            {
                partyCountry = value;
                FirePropertyChanges("PartyCountry");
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
                FirePropertyChanges("PartyMobileNo");
            }
        }

        public string PartyAltMobileNo
        {
            get
            {
                return partyAltMobileNo;
            }
            set
            {
                partyAltMobileNo = value;
                FirePropertyChanges("PartyAltMobileNo");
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
                FirePropertyChanges("PartyPIN");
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
                FirePropertyChanges("PartyOfficeNo");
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
                FirePropertyChanges("PartyResidenceNo");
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
                FirePropertyChanges("PartyContactPerson");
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
                FirePropertyChanges("PartyEmail");
            }
        }


        public string PartyAltEmail
        {
            get
            {
                return partyAltEmail;
            }
            set
            {
                partyAltEmail = value;
                FirePropertyChanges("PartyAltEmail");
            }
        }


        /// <summary>
        /// Delivery address line filled by SetPartyDeliveryAddressData on each Party change.
        /// </summary>
        public string PartySecAddress1
        {
            get
            {
                return partySecAddress1;
            }
            set
            {
                partySecAddress1 = value;
                FirePropertyChanges("PartySecAddress1");
            }
        }
        public string PartySecAddress2
        {
            get
            {
                return partySecAddress2;
            }
            set
            {
                partySecAddress2 = value;
                FirePropertyChanges("PartySecAddress2");
            }
        }
        public string PartySecAddress3
        {
            get
            {
                return partySecAddress3;
            }
            set
            {
                partySecAddress3 = value;
                FirePropertyChanges("PartySecAddress3");
            }
        }
        public string PartySecCity
        {
            get
            {
                return partySecCity;
            }
            set
            {
                partySecCity = value;
                FirePropertyChanges("PartySecCity");
            }
        }
        public string PartySecState
        {
            get
            {
                return partySecState;
            }
            set
            {
                partySecState = value;
                FirePropertyChanges("PartySecState");
            }
        }
        public string PartySecCountry
        {
            get
            {
                return partySecCountry;
            }
            set
            {
                partySecCountry = value;
                FirePropertyChanges("PartySecCountry");
            }
        }
        public string PartySecMobileNo
        {
            get
            {
                return partySecMobileNo;
            }
            set
            {
                partySecMobileNo = value;
                FirePropertyChanges("PartySecMobileNo");
            }
        }
        public string PartySecAltMobileNo
        {
            get
            {
                return partySecAltMobileNo;
            }
            set
            {
                partySecAltMobileNo = value;
                FirePropertyChanges("PartySecAltMobileNo");
            }
        }
        public string PartySecPIN
        {
            get
            {
                return partySecPIN;
            }
            set
            {
                partySecPIN = value;
                FirePropertyChanges("PartySecPIN");
            }
        }
        public string PartySecOfficeNo
        {
            get
            {
                return partySecOfficeNo;
            }
            set
            {
                partySecOfficeNo = value;
                FirePropertyChanges("PartySecOfficeNo");
            }
        }
        public string PartySecResidenceNo
        {
            get
            {
                return partySecResidenceNo;
            }
            set
            {
                partySecResidenceNo = value;
                FirePropertyChanges("PartySecResidenceNo");
            }
        }
        public string PartySecContactPerson
        {
            get
            {
                return partySecContactPerson;
            }
            set
            {
                partySecContactPerson = value;
                FirePropertyChanges("PartySecContactPerson");
            }
        }
        public string PartySecEmail
        {
            get
            {
                return partySecEmail;
            }
            set
            {
                partySecEmail = value;
                FirePropertyChanges("PartySecEmail");
            }
        }
        public string PartySecAltEmail
        {
            get
            {
                return partySecAltEmail;
            }
            set
            {
                partySecAltEmail = value;
                FirePropertyChanges("PartySecAltEmail");
            }
        }
        /// <summary>
        /// Rewritten with the other party registration fields on each Party change.
        /// </summary>
        public string PartyPAN
        {
            get
            {
                return partyPAN;
            }
            set
            {
                partyPAN = value;
                FirePropertyChanges("PartyPAN");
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
                FirePropertyChanges("PartyTIN");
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
                FirePropertyChanges("PartyGST");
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
                FirePropertyChanges("PartyCST");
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
                FirePropertyChanges("PartyLicenceNo");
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
                FirePropertyChanges("PartyCENo");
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
                FirePropertyChanges("PartyCEDivision");
            }
        }
        /// <summary>
        /// Needs the line collection to exist, and reloads the credit limit from preferences on
        /// each assignment, the same record included.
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
        /// Null is replaced by an empty record; nothing else changes.
        /// </summary>
        public CommonMstData STAccount
        {
            get
            {
                return stAccount;
            }
            set
            {
                stAccount = value;
                FirePropertyChanges("STAccount");
            }
        }
        /// <summary>
        /// Null is replaced by an empty record; nothing else changes.
        /// </summary>
        public CommonMstData VATAccount
        {
            get
            {
                return vatAccount;
            }
            set
            {
                vatAccount = value;
                FirePropertyChanges("VATAccount");
            }
        }
        /// <summary>
        /// Null is replaced by an empty record; nothing else changes.
        /// </summary>
        public CommonMstData CSTAccount
        {
            get
            {
                return cstAccount;
            }
            set
            {
                cstAccount = value;
                FirePropertyChanges("CSTAccount");
            }
        }
        /// <summary>
        /// Null is replaced by an empty record; nothing else changes.
        /// </summary>
        public CommonMstData RoundoffAccount
        {
            get
            {
                return roundoffAccount;
            }
            set
            {
                roundoffAccount = value;
                FirePropertyChanges("RoundoffAccount");
            }
        }
        /// <summary>
        /// Recomputes the lines and stamps the charge rows whenever the view model holds those
        /// collections, even for an empty tax class.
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
        /// Null is replaced by an empty record; nothing else changes.
        /// </summary>
        public CommonMstData TaxType
        {
            get
            {
                return taxType;
            }
            set
            {
                taxType = value;
                FirePropertyChanges("TaxType");
            }
        }
        /// <summary>
        /// Null is replaced by an empty record, after which the lines' tax rates are recomputed.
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
        /// Null is replaced by an empty record; nothing else changes.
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
        /// Null is replaced by an empty record; nothing else changes.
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
        /// Also set by the Party reaction when party-wise executives are enabled. That rewrites
        /// each line's executive as a side effect of choosing a party.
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
        /// Null is replaced by an empty record; nothing else changes.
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
        /// <summary>
        /// Stored and announced only.
        /// </summary>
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
        /// <summary>
        /// Stored and announced only.
        /// </summary>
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
        /// <summary>
        /// Not linked to CopyVNoTransId by any code here.
        /// </summary>
        public string CopyVNo
        {
            get
            {
                return copyVNo;
            }
            set
            {
                copyVNo = value;
                FirePropertyChanges("CopyVNo");
            }
        }
        /// <summary>
        /// Text only, separate from InvRefBillNo.
        /// </summary>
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
            get
            {
                return invRefBillNo;
            }
            set
            {
                invRefBillNo = value;
                FirePropertyChanges("InvRefBillNo");
            }
        }
        /// <summary>
        /// Only stored; no reaction runs for it.
        /// </summary>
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
        /// Year-month-day form of RefBillDate.
        /// </summary>
        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Stored and announced only.
        /// </summary>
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
        /// <summary>
        /// Only stored; no reaction runs for it.
        /// </summary>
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
        /// Year-month-day form of LRDate.
        /// </summary>
        public string LRDateAsString
        {
            get
            {
                return lrDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Stored and announced only.
        /// </summary>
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
        /// Unlike TaxClass, setting this touches no lines or charge rows.
        /// </summary>
        public CommonMstData TaxClassForConfiguration
        {
            get { return taxClassForConfiguration; }
            set
            {
                taxClassForConfiguration = value;
                FirePropertyChanges("TaxClassForConfiguration");
            }
        }
        
        /// <summary>
        /// The view model supplies the selection lists used for party-wise defaults, and the lines,
        /// charges and payments that the reactions update.
        /// </summary>
        public JewellerySalesInvoicesHeaderData(JewellerySalesInvoicesViewModel viewModel)
        {
            // The helper must exist before the server date is read further down.
            lh = new ListHelper();
            // Only stored here. The constructor sets no property, so no reaction reaches the view
            // model during construction.
            _viewModel = viewModel;
            // Used by the Branch, Party and ContraAccount reactions for their lookups.
            _mph = new MasterPropertiesHelper();
            // The server date goes into the field, not the Date property, so no Date reaction
            // runs. The exchange rate stays at 1 and charge rows are untouched until Date,
            // Currency or ExchangeRateType is set.
            date = lh.GetServerDate();
        }
        /// <summary>
        /// Raises PropertyChanged for the given name, then runs the reaction tied to that name. A
        /// reaction may replace a null reference with an empty master record, reload dependent
        /// header fields, or update the invoice lines, charges and payments held by the view model.
        /// Most public setters end here, so any assignment made inside a reaction re-enters this
        /// method for its own property.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // The event starts with an empty handler and this class never clears it. This test
            // therefore passes, and the reactions below run even when no view is bound.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and runs no reaction.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // Listeners see the new value before the reaction runs. A bound view can
                    // briefly see a null reference or stale dependent fields, then gets a further
                    // notice for each field the reaction changes.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Names are compared exactly and case-sensitively. A name with no branch in
                    // this chain only raises the notice.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            // This assignment re-enters the method for "Branch" with the empty
                            // record. That nested call loads address, registration and bank data
                            // for Id 0, and this outer call then loads them again for the same
                            // record.
                            Branch = new CommonMstData();
                        }
                        // All three lookups are keyed on the branch Id and their results are
                        // copied field by field. Each returned object must therefore be non-null,
                        // even for Id 0.
                        AccountAddressData accountAddressData = _mph.GetMstAddressDataByGivenId(this.Branch.Id);
                        // The registration lookup uses the same branch Id as the address lookup.
                        AccountRegistrationInfoData accountRegistrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(this.Branch.Id);
                        AccountBankInfoData accountBankInfoData = _mph.GetMstBankInfoDataByGivenId(this.Branch.Id);
                        // Each setter called by these three helpers raises its own notice, and
                        // none of those names has a reaction.
                        SetBranchAddressData(accountAddressData);
                        SetBranchRegistrationInfoData(accountRegistrationInfoData);
                        SetBranchBankInfoData(accountBankInfoData);
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            // The nested call for the empty record sees Id 0, so the branch rule
                            // below leaves it alone.
                            Location = new CommonMstData();
                        }
                        // A location is kept only while a branch is chosen. With branch Id 0 a
                        // real location is cleared, and the nested call replaces the null with an
                        // empty record of Id 0.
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

                        // Only the null case is handled; a real product triggers nothing further.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }
                    else if (propertyName == "OldGoldAccount")
                    {
                        if (OldGoldAccount == null)
                        {
                            OldGoldAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "LoyalityAccount")
                    {
                        if (LoyalityAccount == null)
                        {
                            LoyalityAccount = new CommonMstData();

                        }
                    }
                    else if (propertyName == "PartyAlias")
                    {
                        if (PartyAlias == null)
                        {
                            // Only the null case is handled; the party fields are not touched.
                            PartyAlias = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        if (Party == null)
                        {
                            // The nested call for the empty record runs the full party load for Id
                            // 0, and this outer call then runs it again.
                            Party = new CommonMstData();
                        }
                        // The preferences drive the credit fields, due date, currency and the
                        // optional party-wise defaults. Its PriceList, Executive, Agent and
                        // Transporter members are read directly, so the lookup must return a
                        // populated object for every Id, 0 included.
                        AccountPreferencesData accountPreferencesdata = _mph.GetMstAccountPreferencesDataByGivenId(Party.Id);
                        if (Party != null)
                        {
                            // Overwrites the header Description and PartyGroup on every party
                            // change, discarding any earlier value. party.Group must be non-null.
                            Description = party.Description;
                            // Credit values come straight from the preferences, so a CreditLimit
                            // of 0 is stored as 0.
                            PartyCreditLimit = accountPreferencesdata.CreditLimit;
                            PartyCreditDays = accountPreferencesdata.DueDays;
                            PartyLeadDays = accountPreferencesdata.LeadDays;
                            PartyGroup = party.Group.Name;
                            // This runs before the due date and party-wise defaults. If it assigns
                            // a currency, the exchange rate is fetched then, for the current Date
                            // and rate type.
                            GetPartyWiseCurrencies(accountPreferencesdata);
                        }
                        // The due date counts from the invoice Date at the moment the party is
                        // set. DueDays 30 with Date on day 1 of a 31-day month gives day 31. Zero
                        // or negative days give DueDate equal to Date. A later change to Date does
                        // not move DueDate; only setting Party again does.
                        if (accountPreferencesdata.DueDays > 0)
                        {
                            DueDate = date.AddDays(accountPreferencesdata.DueDays);
                        }
                        else
                        {
                            DueDate = date;
                        }

                        // Each of these four blocks applies only when its login option is on, and
                        // otherwise keeps the current value. The preferred Id is matched against
                        // the list the view model holds, and the first match is taken. If there is
                        // no match the property is set to null, and its own reaction turns that
                        // into an empty record with Id 0.
                        if (LoginUserOptions.EnablePartyWisePriceListInSales == true)
                        {
                            // Items are matched by Id. ToList yields a fresh list that is empty
                            // when nothing matches, and that empty list takes the else path below.
                            List<CommonMstData> priceLists = _viewModel.PriceListList.Where(x => x.Id.Equals(accountPreferencesdata.PriceList.Id)).ToList();
                            if (priceLists != null && priceLists.Count > 0)
                            {
                                // Setting PriceList recomputes tax rates on every invoice line.
                                PriceList = priceLists[0];
                            }
                            else
                            {
                                // The nested call for the empty record recomputes the line tax
                                // rates, and the outer PriceList reaction then recomputes them
                                // again.
                                PriceList = null;
                            }
                        }
                        if (LoginUserOptions.EnablePartyWiseExecutivesInSales == true)
                        {
                            // Same matching as for the price list, against the view model's
                            // executive list.
                            List<CommonMstData> executiveList = _viewModel.ExecutiveList.Where(x => x.Id.Equals(accountPreferencesdata.Executive.Id)).ToList();
                            if (executiveList != null && executiveList.Count > 0)
                            {
                                // Setting Executive also copies it onto every line. When there is
                                // no match, the empty record clears the executive from every line.
                                Executive = executiveList[0];
                            }
                            else
                            {
                                // The nested call for the empty record clears each line's
                                // executive, and the outer Executive reaction clears it again.
                                Executive = null;
                            }
                        }
                        if (LoginUserOptions.EnablePartyWiseAgentsInSales == true)
                        {
                            // Agent's own reaction only replaces null, so a matched or cleared
                            // agent changes nothing else.
                            List<CommonMstData> agentList = _viewModel.AgentList.Where(x => x.Id.Equals(accountPreferencesdata.Agent.Id)).ToList();
                            if (agentList != null && agentList.Count > 0)
                            {
                                Agent = agentList[0];
                            }
                            else
                            {
                                Agent = null;
                            }
                        }
                        if (LoginUserOptions.EnablePartyWiseTransportersInSales == true)
                        {
                            // The transporter's reaction only replaces null as well.
                            List<CommonMstData> transporterList = _viewModel.TransporterList.Where(x => x.Id.Equals(accountPreferencesdata.Transporter.Id)).ToList();
                            if (transporterList != null && transporterList.Count > 0)
                            {
                                Transporter = transporterList[0];
                            }
                            else
                            {
                                Transporter = null;
                            }
                        }

                        // The address, delivery address and registration lookups come last. Their
                        // notices therefore follow those for credit, due date and the party-wise
                        // defaults.
                        AccountAddressData accountAddressData = _mph.GetMstAddressDataByGivenId(party.Id);
                        // The delivery address comes from its own lookup and fills the PartySec
                        // fields, not the main Party fields.
                        AccountAddressData deliveryAddressdata = _mph.GetMstDeliveryAddressDataByGivenId(party.Id);
                        // The registration lookup is keyed on the same party Id.
                        AccountRegistrationInfoData accountRegistrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(party.Id);
                        // This also overwrites the header Email and MobileNo with the party's main
                        // address values.
                        SetPartyAddressData(accountAddressData);
                        // The delivery address object must be non-null, since each member is read
                        // without a test.
                        SetPartyDeliveryAddressData(deliveryAddressdata);
                        // Runs last, so the registration notices come after the address notices.
                        SetPartyRegistrationInfoData(accountRegistrationInfoData);
                    }
                    else if (propertyName == "PartyGroupData")
                    {
                        if (PartyGroupData == null)
                        {
                            // Only the null case is handled; nothing is loaded for the group.
                            PartyGroupData = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (ContraAccount == null)
                        {
                            // The nested call for the empty record already sets the description,
                            // the line accounts and the credit limit. This outer call repeats that
                            // work.
                            ContraAccount = new CommonMstData();
                            ContraAccountDescription = contraAccount.Description;
                        }

                        // The description and each line's account are refreshed only while at
                        // least one line exists; with no lines, only the null case above sets the
                        // description. _bodyDataSource must exist before a contra account is set.
                        if (_viewModel._bodyDataSource.Count > 0)
                        {
                            // Each line receives the same record reference as the header, not a
                            // copy, so a change made to that object is seen in both.
                            if (ContraAccount != null)
                            {
                                ContraAccountDescription = contraAccount.Description;
                                // Select is lazy, and ToList forces it to run so that every line
                                // receives the same account object. The returned list is not kept,
                                // since the lines themselves are what change.
                                List<JewellerySalesInvoicesBodyData> bodyDataCollection = _viewModel._bodyDataSource.Select(x =>
                                {
                                    x.ContraAccount = contraAccount;
                                    return x;
                                }).ToList();

                            }
                        }

                        // The credit limit is reloaded from the account's preferences on every
                        // change, the empty record included. ContraAccountBalance is left as it
                        // was.
                        AccountPreferencesData accountPreferences = _mph.GetMstAccountPreferencesDataByGivenId(ContraAccount.Id);
                        // ContraAccount is non-null here, so Id 0 is looked up for the empty
                        // record, and the returned preferences must be non-null.
                        ContraAccountCreditLimit = accountPreferences.CreditLimit;
                    }
                    else if (propertyName == "STAccount")
                    {
                        if (STAccount == null)
                        {
                            // Null replacement only; tax totals are not recomputed.
                            STAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VATAccount")
                    {
                        if (VATAccount == null)
                        {
                            VATAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CSTAccount")
                    {
                        if (CSTAccount == null)
                        {
                            CSTAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TransitBin")
                    {
                        if (TransitBin == null)
                        {
                            // Null replacement only; no location check applies to this bin.
                            TransitBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "DamagedBin")
                    {
                        if (DamagedBin == null)
                        {
                            DamagedBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ReturnBin")
                    {
                        if (ReturnBin == null)
                        {
                            ReturnBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ReserveBin")
                    {
                        if (ReserveBin == null)
                        {
                            ReserveBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "DiscStructure")
                    {
                        if (DiscStructure == null)
                        {
                            DiscStructure = new CommonMstData();
                        }
                    }
                    else if (propertyName == "RoundoffAccount")
                    {
                        if (RoundoffAccount == null)
                        {
                            RoundoffAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TaxType")
                    {
                        if (TaxType == null)
                        {
                            TaxType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("StorageBin"))
                    {
                        if (StorageBin == null)
                        {
                            // The nested call for the empty record sees Id 0, so the location rule
                            // below leaves it alone.
                            StorageBin = new CommonMstData();
                        }

                        // Same rule one level down: with no location chosen, a real storage bin is
                        // dropped. Location is non-null here because its own reaction never leaves
                        // it null.
                        if (Location.Id == 0)
                        {
                            if (StorageBin.Id > 0)
                            {
                                StorageBin = null;
                            }
                        }


                        // This runs on every storage bin change, including the nested calls made
                        // when the bin is cleared above. One assignment can therefore reach it
                        // several times: clearing a bin with Id > 0 reaches it three times.
                        SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                    }
                    else if (propertyName == "RejectedBin")
                    {
                        if (RejectedBin == null)
                        {
                            RejectedBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                        {
                            // The nested call for the empty record already walks the lines and
                            // charge rows once, and this outer call walks them again.
                            TaxClass = new CommonMstData();
                        }

                        // After the replacement above, TaxClass is non-null. The lines are
                        // therefore recomputed whenever the view model holds a line collection,
                        // even an empty one.
                        if (TaxClass != null && _viewModel._bodyDataSource != null)
                        {
                            List<JewellerySalesInvoicesBodyData> bodyDataCollection = _viewModel._bodyDataSource.Select(x =>
                            {
                                // Every block here that does both refreshes tax rates before the
                                // inclusive fields.
                                x.SetTaxRates();
                                x.SetInclFields();
                                return x;
                            }).ToList();

                        }

                        // Charge and deduction rows take the header tax class. The summary is
                        // refreshed only after every row has it, so the totals use the new class.
                        if (_viewModel._chargesDeductionDataSource != null)
                        {
                            List<PrivoLia.TransactionsModel.ChargesDeductionData> chargeDeductionDataCollection = _viewModel._chargesDeductionDataSource.Select(x =>
                            {
                                // Each row gets the header's record reference.
                                x.TaxClass = TaxClass;
                                return x;
                            }).ToList();
                            // Runs once, after the whole charge list has been walked.
                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                    else if (propertyName == "Date")
                    {
                        if (PriceList != null && PriceList.Id > 0 && _viewModel._bodyDataSource != null)
                        {
                        }
                        // Line taxes are recomputed for a new date only once a real tax class (Id
                        // > 0) is chosen.
                        if (TaxClass != null && TaxClass.Id > 0 && _viewModel._bodyDataSource != null)
                        {
                            // Same refresh as the TaxClass reaction, but it runs only for a real
                            // tax class.
                            List<JewellerySalesInvoicesBodyData> bodyDataCollection = _viewModel._bodyDataSource.Select(x =>
                            {
                                x.SetTaxRates();
                                x.SetInclFields();
                                return x;
                            }).ToList();
                        }
                        // The rate is looked up for the new date with the current currency and
                        // rate type. Assigning it fires the ExchangeRate reaction, which refreshes
                        // charges, payments and footer before the charge dates below are updated.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                        if (_viewModel._chargesDeductionDataSource != null)
                        {
                            List<PrivoLia.TransactionsModel.ChargesDeductionData> chargeDeductionDataCollection = _viewModel._chargesDeductionDataSource.Select(x =>
                            {
                                // Each charge row carries the header date, and the summary is
                                // refreshed only after all rows have it.
                                x.Date = Date;
                                return x;
                            }).ToList();
                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            // The nested call recomputes the tax rates for the empty record, and
                            // this outer call repeats the recomputation.
                            PriceList = new CommonMstData();
                        }
                        if (PriceList != null && _viewModel._bodyDataSource != null)
                        {
                            List<JewellerySalesInvoicesBodyData> bodyDataCollection = _viewModel._bodyDataSource.Select(x =>
                            {
                                // Only tax rates are refreshed here; the inclusive fields are left
                                // to the TaxClass, Date and Inclusive reactions.
                                x.SetTaxRates();
                                return x;
                            }).ToList();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            // The nested call for the empty record already fetches a rate, so this
                            // outer call fetches one a second time.
                            Currency = new CommonMstData();
                        }
                        // The rate is fetched first, then the symbol and country. An empty
                        // currency (Id 0) still causes a rate lookup, but leaves the symbol and
                        // country unchanged.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                        // Runs after the rate, so any charge and footer refresh started by the
                        // rate finishes before the symbol and country notices.
                        GetCurrencyProperties();
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        if (ExchangeRateType == null)
                        {
                            // The nested call fetches a rate for the empty type, and this outer
                            // call fetches it again.
                            ExchangeRateType = new CommonMstData();
                        }
                        // This is the same lookup made for Date and Currency. Currency,
                        // ExchangeRateType and Date must all be non-null here, and their reactions
                        // keep the first two so.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            // Only the null case is handled.
                            Agent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CashBillAccount")
                    {
                        if (CashBillAccount == null)
                        {
                            CashBillAccount = new CommonMstData();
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
                            // The nested call for the empty record already clears each line's
                            // executive.
                            Executive = new CommonMstData();
                        }
                        // Lines follow the header executive: a real one (Id > 0) is copied to each
                        // line, and an empty one sets each line's executive to null.
                        // _bodyDataSource must exist before Executive is set.
                        if (Executive.Id > 0)
                        {
                            // Lines receive the header's record reference.
                            List<JewellerySalesInvoicesBodyData> bodyDataCollection = _viewModel._bodyDataSource.Select(x =>
                            {
                                x.Executive = Executive;
                                return x;
                            }).ToList();
                        }
                        else
                        {
                            List<JewellerySalesInvoicesBodyData> bodyDataCollection = _viewModel._bodyDataSource.Select(x =>
                            {
                                // The line collection is read without a null test in both
                                // branches.
                                x.Executive = null;
                                return x;
                            }).ToList();
                        }
                    }
                    else if (propertyName == "Inclusive")
                    {
                        // Switching inclusive pricing recomputes rates and inclusive fields on
                        // every existing line. With no lines, nothing else changes.
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            List<JewellerySalesInvoicesBodyData> bodyDataCollection = _viewModel._bodyDataSource.Select(x =>
                            {
                                x.SetTaxRates();
                                x.SetInclFields();
                                return x;
                            }).ToList();
                        }
                    }
                    else if (propertyName == "Division")
                    {
                        if (Division == null)
                        {
                            // Only the null case is handled.
                            Division = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ExchangeRate")
                    {
                        // A zero or negative rate is not pushed anywhere, so charges, payments and
                        // footer keep the last positive rate. The charges and payments collections
                        // must both exist once a positive rate is set.
                        if (ExchangeRate > 0)
                        {
                            List<PrivoLia.TransactionsModel.ChargesDeductionData> chargesCollection = _viewModel._chargesDeductionDataSource.
                                Select(x =>
                            {
                                // Each row stores the header rate before any row is re-announced
                                // below.
                                x.ExchangeRate = ExchangeRate;
                                return x;
                            }).ToList();
                            // After the rate is stored on each row, change notices for Charges,
                            // Deductions and payment Amount are raised again on rows with a
                            // positive value. Anything derived from those amounts is then
                            // re-evaluated at the new rate. Rows at zero are skipped.
                            List<PrivoLia.TransactionsModel.ChargesDeductionData> chargesAmtCollection = _viewModel._chargesDeductionDataSource.Where(x => x.Charges > 0).
                                Select(y =>
                                {
                                    // Re-raising the notice on the row lets its own listeners
                                    // recompute from the stored amount. The test is greater than
                                    // zero, so negative charges are skipped as well as zero ones.
                                    y.FirePropertyChanged("Charges");
                                    return y;
                                }).ToList();

                            List<PrivoLia.TransactionsModel.ChargesDeductionData> deductionsAmtCollection = _viewModel._chargesDeductionDataSource.Where(x => x.Deductions > 0).
                                Select(y =>
                                {
                                    y.FirePropertyChanged("Deductions");
                                    return y;
                                }).ToList();

                            // Payments are filtered on Amount greater than zero in the same way;
                            // the rows are not otherwise changed.
                            List<PrivoLia.TransactionsModel.PaymentsData> paymentsCollection = _viewModel._paymentsDataSource.Where(x => x.Amount > 0).
                                Select(y =>
                                {
                                    y.FirePropertyChanged("Amount");
                                    return y;
                                }).ToList();
                            // The footer is refreshed before the charges summary, and only after
                            // every row above has the new rate.
                            _viewModel.UpdateFooterData();
                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                    else if (propertyName == "BarcodePolicyData")
                    {
                        if (BarcodePolicyData == null)
                        {
                            // Only the null case is handled.
                            BarcodePolicyData = new BarcodePolicyMstData();
                        }
                    }
                    else if (propertyName == "TaxClassForConfiguration")
                    {
                        if (TaxClassForConfiguration == null)
                        {
                            // Only the null case is handled.
                            TaxClassForConfiguration = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SExecutive")
                    {
                        if (SExecutive == null)
                        {
                            // Only the null case is handled.
                            SExecutive = new CommonMstData();
                        }
                    }

                }
            }
        }
        public decimal GetContraAccountBalance()
        {           
            return 0;
        }
        /// <summary>
        /// Loads the display symbol and country of the current currency. They change only for a
        /// real currency (Id &gt; 0) whose row is found; otherwise the previous values stay. The
        /// row must carry the CurrencyCountry and CurrencySymbol columns.
        /// </summary>
        public void GetCurrencyProperties()
        {
            // Currency must be non-null here, and the Currency reaction keeps it so.
            if (Currency.Id > 0)
            {
                // Uses a fresh ListHelper rather than the shared lh field.
                DataRow dr = new ListHelper().GetCurrencyProperties(Currency.Id);
                if (dr != null)
                {
                    // A database null in a column becomes an empty string through ToString, so the
                    // field is blanked rather than kept.
                    CurrencyCountry = dr["CurrencyCountry"].ToString();
                    CurrencySymbol = dr["CurrencySymbol"].ToString();
                }
            }
        }
        /// <summary>
        /// Copies the party's main address into the Party* fields, with PartyName taken from the
        /// current Party. Every field is overwritten, blanks included.
        /// </summary>
        private void SetPartyAddressData(AccountAddressData addressData)
        {
            // Party and addressData must both be non-null, and the Party reaction keeps Party
            // non-null before calling this.
            this.PartyName = Party.Name;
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
            // The header Email and MobileNo mirror the party's main address values, replacing
            // anything entered for this invoice.
            this.Email = partyEmail;

            this.MobileNo = partyMobileNo;
        }
        /// <summary>
        /// Copies the party's delivery address into the PartySec* fields, overwriting each one,
        /// blanks included.
        /// </summary>
        private void SetPartyDeliveryAddressData(AccountAddressData addressData)
        {
            // addressData must be non-null, Id 0 included, since each member is read without a
            // test.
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
        /// Copies the party's registration numbers, overwriting each one.
        /// </summary>
        private void SetPartyRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            // registrationInfoData must be non-null; its members are copied without a test.
            this.PartyPAN = registrationInfoData.PAN;
            this.PartyTIN = registrationInfoData.TIN;
            this.PartyGST = registrationInfoData.GST;
            this.PartyCST = registrationInfoData.CST;
            this.PartyLicenceNo = registrationInfoData.LicenceNo;
            this.PartyCENo = registrationInfoData.CENo;
            this.PartyCEDivision = registrationInfoData.CEDivision;
        }
        /// <summary>
        /// Copies the branch's address into the Branch* fields, overwriting each one.
        /// </summary>
        private void SetBranchAddressData(AccountAddressData addressData)
        {

            // addressData must be non-null; each member is copied through a setter that raises its
            // own notice.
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
        /// Copies the branch's registration numbers, overwriting each one.
        /// </summary>
        private void SetBranchRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            // registrationInfoData must be non-null; its members are copied in order through
            // notifying setters.
            this.BranchPAN = registrationInfoData.PAN;
            this.BranchTIN = registrationInfoData.TIN;
            this.BranchGST = registrationInfoData.GST;
            this.BranchCST = registrationInfoData.CST;
            this.BranchLicenceNo = registrationInfoData.LicenceNo;
            this.BranchCENo = registrationInfoData.CENo;
            this.BranchCEDivision = registrationInfoData.CEDivision;
        }
        /// <summary>
        /// Copies up to three bank accounts of the branch, each with its bank name and branch
        /// details.
        /// </summary>
        private void SetBranchBankInfoData(AccountBankInfoData bankInfoData)
        {
            // All three account numbers are written first, then the names, then the details, each
            // raising its own notice. A listener can therefore briefly see new numbers beside old
            // bank names.
            this.BranchAccountNo1 = bankInfoData.AccountNo1;
            this.BranchAccountNo2 = bankInfoData.AccountNo2;
            this.BranchAccountNo3 = bankInfoData.AccountNo3;
            this.BranchBankName1 = bankInfoData.BankName1;
            this.BranchBankName2 = bankInfoData.BankName2;
            this.BranchBankName3 = bankInfoData.BankName3;
            this.BranchDetails1 = bankInfoData.BranchDetails1;
            this.BranchDetails2 = bankInfoData.BranchDetails2;
            this.BranchDetails3 = bankInfoData.BranchDetails3;
        }
        private void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            if (_viewModel._bodyDataSource != null)
            {
                if (branchId > 0 && locationId > 0)
                {
                }
            }
        }
        private void SetPartyWiseBillDiscounts(PartyMstData partyData)
        {
            // partyData.BaseData must be non-null whenever partyData is, and a party with Id 0
            // skips the filtering.
            if (partyData != null && partyData.BaseData.Id > 0)
            {
                if (partyData.PartyBillDiscountsData.Count > 0)
                {
                    // Keeps only discounts effective on or before Date and belonging to this
                    // party, newest first. The first entry is therefore the one in force on the
                    // invoice date.
                    IEnumerable<PartyDiscountsData> partyDiscountDataCollection =
                           partyData.PartyBillDiscountsData.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= Date).
                           Where(vd => vd.MstId.Equals(partyData.BaseData.Id));

                    // ToList runs the query once. Take entries effective 10 days before Date, on
                    // Date itself, and 5 days after. The query keeps the first two, with the one
                    // on Date first, since the comparison is less than or equal.
                    List<PartyDiscountsData> partyDiscountDataList = partyDiscountDataCollection.ToList();
                    if (partyDiscountDataList != null && partyDiscountDataList.Count > 0)
                    {

                    }
                    else
                    {

                    }
                }
                else
                {

                }
            }
        }
        /// <summary>
        /// Sets the header currency from the party's preferences only when all of these hold: the
        /// option is on, the view model's header has a real party, and the preferred currency Id is
        /// above 0. Otherwise the currency is left as it was. The assignment goes through
        /// _viewModel._headerData and fires that object's Currency reaction.
        /// </summary>
        public void GetPartyWiseCurrencies(AccountPreferencesData accountPreferencesdata)
        {
            // The option is read on each call, so switching it affects the next party change.
            if (LoginUserOptions.EnablePartyWiseCurrencies == true)
            {
                // Party is read from the view model's header object, not from this instance's
                // field.
                if (_viewModel._headerData.Party != null)
                {
                    if (_viewModel._headerData.Party.Id > 0)
                    {
                        // A null preferred currency leaves the currency as it was, just like an Id
                        // of 0.
                        if (accountPreferencesdata.Currency != null)
                        {
                            if (accountPreferencesdata.Currency.Id > 0)
                            {
                                // Assigning the preference's record reference starts the Currency
                                // reaction: first the rate lookup, then the symbol and country.
                                _viewModel._headerData.Currency = accountPreferencesdata.Currency;
                            }
                        }
                    }
                }
            }
        }
    }
}
