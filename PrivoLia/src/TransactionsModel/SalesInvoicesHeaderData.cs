/*
 * Keeps a bindable sales-invoice header in step with the rest of the open invoice. Each notifying
 * setter stores its field and calls FirePropertyChanges. That method raises PropertyChanged, then
 * runs the branch for the property name, and the branch often assigns further properties that
 * re-enter the same method before it returns. Master records come from per-Id lookups through _mph
 * and lh. Line, charge and payment rows live in the view model passed to the constructor, which
 * the header shares with the rest of the screen. Branch, Location and StorageBin are meant to be
 * assigned in that order, and stock balances follow only the last of them.
 */
using System;
using System.ComponentModel;
using System.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// Header of a sales invoice, bound to the view. Every notifying setter goes through
    /// FirePropertyChanges. There, picking a branch, party, agent, currency, price list, discount
    /// structure, tax class, date or exchange rate fills in master data and recalculates the lines,
    /// charges, payments and totals held by the view model.
    /// </summary>
    public class SalesInvoicesHeaderData :INotifyPropertyChanged
    {
        #region "Properties"
        /// <summary>
        /// Serves the server date in the constructor, every exchange-rate fetch in the Date,
        /// Currency and ExchangeRateType branches, and the agent group lookup.
        /// GetCurrencyProperties creates a separate ListHelper instead of using this one, so
        /// anything configured on this instance does not reach that call.
        /// </summary>
        private ListHelper lh;
        /// <summary>
        /// Kept for the header's lifetime and never checked for null. The cascades read its
        /// _bodyDataSource, _chargesDeductionDataSource and _paymentsDataSource rows, its
        /// _footerData, its _menuItemId and its pick lists. Several methods go through
        /// _viewModel._headerData instead of this. They see this header's own values only while the
        /// view model holds this same instance as its header.
        /// </summary>
        private SalesInvoicesViewModel _viewModel;
        /// <summary>
        /// Source of every per-Id master lookup in this class: addresses, delivery addresses,
        /// registration and bank details, account preferences, product preferences and account
        /// balances. The Set... helpers and the Party and ContraAccount branches use its results
        /// without a null check, so each lookup must return an object even for Id 0.
        /// </summary>
        private MasterPropertiesHelper _mph;

        /// <summary>
        /// Backing field for Inclusive. Changing it through the property recomputes tax rates and
        /// inclusive fields on every line; writing the field directly recalculates nothing.
        /// </summary>
        private bool inclusive = false;
        /// <summary>
        /// dtei, dteiForConfiguration, fph and fphForConfiguration back properties whose setters
        /// only store the value. They raise no notification and run no cascade.
        /// </summary>
        private int dtei = 0;
        private int dteiForConfiguration = 0;
        private int fph = 0;
        private int fphForConfiguration = 0;
        /// <summary>
        /// fillBalance and fillBalanceForConfiguration notify on change, but no cascade branch
        /// handles their names, so setting them changes no other value in this class.
        /// </summary>
        private int fillBalance = 0;
        private int fillBalanceForConfiguration = 0;
        private bool avdb = false;
        private string lastVNo = string.Empty;
        /// <summary>
        /// Replaced by the server date in the constructor; the other DateTime fields keep
        /// DateTime.Now.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Moved by the Party cascade to the invoice date plus the party's due days. Until a party
        /// is chosen it holds the local clock time taken when the header was built, not the server
        /// date used for date.
        /// </summary>
        private DateTime dueDate = DateTime.Now;
        private DateTime refBillDate = DateTime.Now;
        private string originalInvCode = string.Empty;
        private string originalInvNo = string.Empty;
        private string invDate = string.Empty;
        private string invRefBillDate = string.Empty;
        private string invRefBillNo = string.Empty;
        /// <summary>
        /// Starts as an empty record rather than null, so the Location branch can read Branch.Id
        /// before any branch is chosen. Every CommonMstData field in this class is initialised the
        /// same way, which is what lets the cascades read .Id without checks on a freshly built
        /// header.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        private CommonMstData partyGroupData = new CommonMstData();
        private string branchAddress1 = string.Empty;
        private string branchAddress2 = string.Empty;
        private string branchAddress3 = string.Empty;
        private string branchCity = string.Empty;
        private string branchState = string.Empty;
        private string branchCountry = string.Empty;
        private string branchPIN = string.Empty;
        private string branchMobileNo = string.Empty;
        private string branchAltMobileNo = string.Empty;
        private string branchOfficeNo = string.Empty;
        private string branchResidenceNo = string.Empty;
        private string branchContactPerson = string.Empty;
        private string branchEmail = string.Empty;
        private string branchAltEmail = string.Empty;
        private string branchPAN = string.Empty;
        private string branchTIN = string.Empty;
        private string branchGST = string.Empty;
        private string branchCST = string.Empty;
        private string branchLicenceNo = string.Empty;
        private string branchCENo = string.Empty;
        private string branchCEDivision = string.Empty;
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
        /// Read by the StorageBin branch and passed to the stock refresh. While Location.Id is 0, a
        /// real storage bin is reset and no line balance is refreshed.
        /// </summary>
        private CommonMstData location = new CommonMstData();
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData rejectedBin = new CommonMstData();
        private CommonMstData reserveBin = new CommonMstData();
        private CommonMstData partyAlias = new CommonMstData();
        /// <summary>
        /// Writing this field directly skips the whole cascade. Only the Party setter loads the
        /// party's credit terms, balance, addresses, registration data and party-wise defaults.
        /// </summary>
        private CommonMstData party = new CommonMstData();
        private string partyName = string.Empty;
        private string partyAddress1 = string.Empty;
        private string partyAddress2 = string.Empty;
        private string partyAddress3 = string.Empty;
        private string partyCity = string.Empty;
        private string partyState = string.Empty;
        private string partyCountry = string.Empty;
        private string partyPIN = string.Empty;
        private string partyMobileNo = string.Empty;
        private string partyAltMobileNo = string.Empty;
        private string partyOfficeNo = string.Empty;
        private string partyResidenceNo = string.Empty;
        private string partyContactPerson = string.Empty;
        private string partyEmail = string.Empty;
        private string partyAltEmail = string.Empty;
        private string partySecAddress1 = string.Empty;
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
        private string partyPAN = string.Empty;
        private string partyTIN = string.Empty;
        private string partyGST = string.Empty;
        private string partyCST = string.Empty;
        private string partyLicenceNo = string.Empty;
        private string partyCENo = string.Empty;
        private string partyCEDivision = string.Empty;
        private string partyGroup = string.Empty;
        private CommonMstData contraAccount = new CommonMstData();
        private CommonMstData stAccount = new CommonMstData();
        private CommonMstData vatAccount = new CommonMstData();
        private CommonMstData cstAccount = new CommonMstData();
        private CommonMstData roundoffAccount = new CommonMstData();
        private CommonMstData taxClass = new CommonMstData();
        private CommonMstData taxType = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData agent = new CommonMstData();
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData division = new CommonMstData();
        private bool againstInvNo = false;
        private string invNo = string.Empty;
        private string copyVNo = string.Empty;
        private string refBillNo = string.Empty;
        private string remarks = string.Empty;
        private string lrNo = string.Empty;
        private DateTime lrDate = DateTime.Now;
        private string description = string.Empty;
        private string contraAccountDescription = string.Empty;
        private decimal contraAccountBalance = 0;
        private decimal contraAccountCreditLimit = 0;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private decimal partyCreditLimit = 0;
        private int partyCreditDays = 0;
        private int partyLeadDays = 0;
        private decimal partyBalance = 0;
        /// <summary>
        /// Read through the Currency property by every GetExchangeRate call, so it must stay
        /// non-null. The Currency branch swaps null for an empty record before the rate is fetched.
        /// </summary>
        private CommonMstData currency = new CommonMstData();
        private string currencySymbol = string.Empty;
        private string currencyCountry = string.Empty;
        /// <summary>
        /// Its Id is passed to every GetExchangeRate call along with the currency and the invoice
        /// date. A change of type refetches the rate without touching the currency labels.
        /// </summary>
        private CommonMstData exchangeRateType = new CommonMstData();
        /// <summary>
        /// Starts at 1 rather than 0. The ExchangeRate cascade skips values of 0 or less.
        /// </summary>
        private decimal exchangeRate = 1;
        private CommonMstData transporter = new CommonMstData();
        private CommonMstData transitBin = new CommonMstData();
        private CommonMstData damagedBin = new CommonMstData();
        private CommonMstData returnBin = new CommonMstData();
        private CommonMstData product = new CommonMstData();
        private int manualVoucher = 0;
        private string mrVNo = string.Empty;
        private int import = 0;
        private int deliveriesMultiple = 0;
        private string pendingOrderVNo = string.Empty;
        private string pendingOrderDate = string.Empty;
        private string pendingVNo = string.Empty;
        private string pendingDate = string.Empty;
        private string serialNo = string.Empty;
        /// <summary>
        /// Its Id selects the rows of the session discount-structure list by MstId in both discount
        /// passes. An Id of 0 sends the general pass down its clearing path instead.
        /// </summary>
        private CommonMstData discStructure = new CommonMstData();
        private CommonMstData costCentre = new CommonMstData();
        private decimal addlDiscRate = 0;
        private decimal discRate = 0;
        private string email = string.Empty;
        private string mobileNo = string.Empty;
        private string customer = string.Empty;
        private string transactedUser = string.Empty;
        /// <summary>
        /// Backing field for CRS. The CRS branch and the stock refresh compare
        /// _viewModel._headerData.CRS with 1 rather than this field, so both depend on the view
        /// model holding this header.
        /// </summary>
        private int crs = 0;
        /// <summary>
        /// Compared with StorageBin.Id by the stock refresh. While it is still 0, a bin whose Id is
        /// also 0 counts as the edit bin, and PendingRaisedQty is added there.
        /// </summary>
        private long editBinId = 0;
        private DateTime deliveryDate = DateTime.Now;
        private CommonMstData taxClassForConfiguration = new CommonMstData();
        private int dNPS = 0;
        private int rB = 0;
        private bool ePWA = false;
        private CommonMstData sExecutive = new CommonMstData();
        private int fMIR = 0;
        private int isZRA = 0;
        private string cardNo = string.Empty;
        private CommonMstData loyalityAccount = new CommonMstData();
        private string terminalId = string.Empty;
        private string invoiceCode = string.Empty;
        private string invoiceNumber = string.Empty;
        private string invoiceDate_Time = string.Empty;
        private string invoiceDate = string.Empty;
        private string invoiceTime = string.Empty;
        private string invoiceFiscalCode = string.Empty;
        private string invoiceSaleType = string.Empty;
        private int isEInvoice = 0;
        private int isEWaybill = 0;
        private bool isEwaybillEntered = false;
        private string eInvIRN = string.Empty;
        private string eInvAckNo = string.Empty;
        private string eInvAckDate = string.Empty;
        private string eInvQRCode = string.Empty;
        private string eInvCategory = string.Empty;
        private string eInvRegRev = string.Empty;
        private string eInvDocType = string.Empty;
        private string eInvDocNo = string.Empty;
        private string eInvDocDate = string.Empty;
        private string eInvIGSTOnINTRA = string.Empty;
        /// <summary>
        /// The only e-invoice or e-waybill string in this class that starts with a value instead of
        /// an empty string.
        /// </summary>
        private string eInvEComGSTIN = "N";
        private string eWbNo = string.Empty;
        private string eWbDt = string.Empty;
        private string eWbValidTill = string.Empty;
        private string eWbDispName = string.Empty;
        private string eWbDispAddress1 = string.Empty;
        private string eWbDispAddress2 = string.Empty;
        private string eWbDispLocation = string.Empty;
        /// <summary>
        /// Stored as an int, so a PIN with leading zeros loses them, and an unset PIN reads 0
        /// rather than an empty string. The same holds for eWbShipPin.
        /// </summary>
        private int eWbDispPin = 0;
        private CommonMstData eWbDispStatecode = new CommonMstData();
        private string eWbShipGSTIN = string.Empty;
        private string eWbShipLegalName = string.Empty;
        private string eWbShipTradeName = string.Empty;
        private string eWbShipAddress1 = string.Empty;
        private string eWbShipAddress2 = string.Empty;
        private string eWbShipLocation = string.Empty;
        private int eWbShipPin = 0;
        private CommonMstData eWbShipStatecode = new CommonMstData();
        private string eWbTrpDocNo = string.Empty;
        private DateTime eWbTrpDocDate = DateTime.Now;
        private string eWbTrpId = string.Empty;
        private string eWbTrpName = string.Empty;
        private int eWbDistance = 0;
        private CommonMstData eWbModeOfTrp = new CommonMstData();
        private CommonMstData eWbVehicleType = new CommonMstData();
        private string eWbVehicleNo = string.Empty;
        private string agentAddress1 = string.Empty;
        private string agentAddress2 = string.Empty;
        private string agentAddress3 = string.Empty;
        private string agentCity = string.Empty;
        private string agentState = string.Empty;
        private string agentCountry = string.Empty;
        private string agentPIN = string.Empty;
        private string agentMobileNo = string.Empty;
        private string agentAltMobileNo = string.Empty;
        private string agentOfficeNo = string.Empty;
        private string agentResidenceNo = string.Empty;
        private string agentContactPerson = string.Empty;
        private string agentEmail = string.Empty;
        private string agentAltEmail = string.Empty;
        private string agentPAN = string.Empty;
        private string agentTIN = string.Empty;
        private string agentGST = string.Empty;
        private string agentCST = string.Empty;
        private string agentLicenceNo = string.Empty;
        private string agentCENo = string.Empty;
        private string agentCEDivision = string.Empty;
        private string agentName = string.Empty;
        private string agentGroup = string.Empty;
        private string agentCode = string.Empty;
        private string agentDescription = string.Empty;
        private long againstTransId = 0;
        private string voucherSeries = string.Empty;
        private int voucherNo = 0;
        /// <summary>
        /// Its setter swaps null for a new BarcodePolicyMstData, so after any assignment through
        /// the property, readers get an object rather than null.
        /// </summary>
        private BarcodePolicyMstData barcodePolicyData = new BarcodePolicyMstData();
        private string duplicateCopy = string.Empty;
        #endregion

        #region "Constructors"
        /// <summary>
        /// The view model is kept for the lifetime of the header. The cascades read its body,
        /// charges and payments collections and its pick lists.
        /// </summary>
        public SalesInvoicesHeaderData(SalesInvoicesViewModel viewModel)
        {

            // Created before the server date is read from it a few lines below. The Agent,
            // Currency, ExchangeRateType and Date branches rely on it being set here for the
            // header's whole life.
            lh = new ListHelper();
            // A null view model is not rejected here. It fails only later, when a cascade branch
            // first reads one of its members, such as the line collection in the ContraAccount or
            // Executive branch.
            _viewModel = viewModel;
            // Must exist before any property is assigned, because the Branch, Party, Agent and
            // ContraAccount branches all call into it.
            _mph = new MasterPropertiesHelper();
            // Invoice date comes from the server, not the workstation clock. It is written to the
            // field so the Date cascade does not run while the header is being built. DueDate,
            // RefBillDate, LRDate and DeliveryDate keep the local clock time from their
            // initialisers.
            date = lh.GetServerDate();
        }
        #endregion

        #region INotifyPropertyChanged Interface
        /// <summary>
        /// An empty handler is attached so raising the event works with no subscriber.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Runs the header cascade. Listeners are notified first, then the named property's
        /// dependent fields and lines are refreshed. No setter compares old and new values, so
        /// assigning the same value still runs the whole cascade. Setters called from inside a
        /// branch re-enter this method before the outer branch finishes.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // The empty delegate attached at declaration keeps this test true. That matters
            // because the whole cascade, not only the notification, sits inside it. If
            // PropertyChanged were ever null, assigning a property would store the value and
            // change nothing else.
            if (PropertyChanged != null)
            {
                // A null or empty name raises no event and runs no branch.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners see the new value before the dependent fields below are refreshed.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));


                    // Names are matched as exact, case-sensitive strings against the literal each
                    // setter passes. A property renamed without its literal would lose its cascade
                    // without any error. Names with no branch below, such as every address,
                    // registration and bank field, only notify.
                    if (propertyName == "Branch")
                    {
                        // Null is replaced by an empty record. The assignment re-enters this
                        // method for "Branch", so the lookups below run once inside that nested
                        // call for Id 0 and again here when it returns.
                        if (Branch == null) Branch = new CommonMstData();

                        // The Set... helpers read every field of these results without a null
                        // check. The lookups must therefore return an object even for Id 0.
                        var addressData = _mph.GetMstAddressDataByGivenId(Branch.Id);
                        // All three lookups use the same Branch.Id. An empty branch therefore
                        // fetches the Id 0 records and overwrites every branch address,
                        // registration and bank field with whatever those records hold.
                        var registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Branch.Id);
                        var bankInfoData = _mph.GetMstBankInfoDataByGivenId(Branch.Id);
                        // Each Set... helper assigns properties one at a time, so listeners get
                        // one PropertyChanged per field. None of those names has a branch, so
                        // these assignments start no further cascade.
                        SetBranchAddressData(addressData);
                        SetBranchRegistrationInfoData(registrationInfoData);
                        SetBranchBankInfoData(bankInfoData);
                    }
                    else if (propertyName == "Location")
                    {
                        // The nested call made by this assignment runs the Branch test against the
                        // empty record and leaves it in place. Only a positive Location.Id can be
                        // reset below.
                        if (Location == null) Location = new CommonMstData();

                        // A location cannot stay selected without a branch. A real Location with
                        // Branch.Id 0 is reset to null, which the nested call turns into an empty
                        // record.
                        if (Branch.Id == 0)
                        {
                            // Example: Branch.Id 0 with Location.Id 5 resets the location.
                            // Branch.Id 0 with an empty location keeps it. Any real branch keeps
                            // whatever location is given, because nothing here checks that the
                            // location belongs to that branch.
                            if (Location.Id > 0)
                                Location = null;

                        }
                    }
                    else if (propertyName == "Product")
                    {
                        // Product only gets the null guard here; no line, price or stock figure
                        // reacts to a header product change.
                        if (Product == null)
                            Product = new CommonMstData();
                    }
                    else if (propertyName == "PartyAlias")
                    {
                        // PartyAlias is not tied to Party. Choosing an alias loads no party data
                        // and changes no line.
                        if (PartyAlias == null) PartyAlias = new CommonMstData();
                    }
                    else if (propertyName == "LoyalityAccount")
                    {
                        if (LoyalityAccount == null) LoyalityAccount = new CommonMstData();
                    }
                    else if (propertyName == "Party")
                    {
                        // The nested call made by this assignment runs the whole party cascade for
                        // the empty record, and then the outer call runs it again. Clearing the
                        // party therefore performs every lookup and every party-wise default below
                        // twice.
                        if (Party == null) Party = new CommonMstData();

                        // Preferences are read once and reused for credit terms, due date,
                        // currency and the party-wise defaults below.
                        var accountPreferencesdata = _mph.GetMstAccountPreferencesDataByGivenId(Party.Id);


                        // After the replacement above Party cannot be null here, so this block
                        // runs on every Party assignment, including an empty record.
                        if (Party != null)
                        {
                            // Reads the field, which after the null check above holds the same
                            // object as Party.
                            Description = party.Description;
                            // The preferences object is read without a null check, so the lookup
                            // must return one even for Id 0. Credit days here and the due-date
                            // calculation below read the same DueDays value.
                            PartyCreditLimit = accountPreferencesdata.CreditLimit;
                            PartyCreditDays = accountPreferencesdata.DueDays;
                            PartyLeadDays = accountPreferencesdata.LeadDays;
                            // party.Group must not be null, including on the empty record created
                            // when Party is set to null.
                            PartyGroup = party.Group.Name;
                            // Fetched fresh on each Party assignment. Nothing else in this class
                            // refreshes it, so it does not follow changes to the current invoice.
                            PartyBalance = _mph.GetAccountBalanceData(Party.Id);
                            // May assign Currency, which in turn refetches the exchange rate and
                            // the currency symbol and country.
                            GetPartyWiseCurrencies(accountPreferencesdata);
                        }

                        // Due date is the invoice date plus the party's DueDays. Example: 30
                        // DueDays gives a date 30 calendar days after Date, and 0 or a negative
                        // value keeps Date itself. It is recomputed only when Party changes; a
                        // later change of Date leaves DueDate as it was.
                        if (accountPreferencesdata.DueDays > 0)
                            DueDate = date.AddDays(accountPreferencesdata.DueDays);
                        else
                            DueDate = date;

                        // Each party-wise default is taken from the view model's own list by Id,
                        // not from the preference object. When the party's entry is not in that
                        // list the header value is set to null. The matching branch then turns it
                        // into an empty record and, for price list and discount structure,
                        // recalculates the lines.
                        if (LoginUserOptions.EnablePartyWisePriceListInSales)
                        {
                            // Where and ToList never yield null, so an empty list is the only
                            // miss. If several entries share the Id, the first in list order wins.
                            // accountPreferencesdata.PriceList must itself be non-null. The price
                            // list is applied before the discount structure, so lines are repriced
                            // first and the discount passes write over them afterwards.
                            var priceListData = _viewModel.PriceListList.Where(x => x.Id.Equals(accountPreferencesdata.PriceList.Id)).ToList();
                            if (priceListData != null && priceListData.Count > 0)
                                PriceList = priceListData[0];
                            else
                                PriceList = null;
                        }

                        if (LoginUserOptions.EnablePartyWiseDiscStructuresInSales)
                        {
                            // Example, with discount structures enabled for sales: a party whose
                            // preferred structure is in DiscStructureList gets that structure and
                            // both discount passes run. A party whose structure is missing gets
                            // null. The DiscStructure branch turns that null into an empty record,
                            // which clears the line discounts when the session list is not empty.
                            var discStructureData = _viewModel.DiscStructureList.Where(x => x.Id.Equals(accountPreferencesdata.DiscStructure.Id)).ToList();
                            if (discStructureData != null && discStructureData.Count > 0)
                                DiscStructure = discStructureData[0];
                            else
                                DiscStructure = null;
                        }

                        // Setting Executive pushes the value to every body line. _bodyDataSource
                        // must already exist before a party is picked with this option on.
                        if (LoginUserOptions.EnablePartyWiseExecutivesInSales)
                        {
                            var execuitveData = _viewModel.ExecutiveList.Where(x => x.Id.Equals(accountPreferencesdata.Executive.Id)).ToList();
                            if (execuitveData != null && execuitveData.Count > 0)
                                Executive = execuitveData[0];
                            else
                                Executive = null;
                        }

                        if (LoginUserOptions.EnablePartyWiseAgentsInSales)
                        {
                            // Assigning Agent re-enters the cascade and loads the agent's name,
                            // group, code, addresses and registration fields. All of that finishes
                            // before the transporter and the party addresses below are set.
                            var agentData = _viewModel.AgentList.Where(x => x.Id.Equals(accountPreferencesdata.Agent.Id)).ToList();
                            if (agentData != null && agentData.Count > 0)
                                Agent = agentData[0];
                            else
                                Agent = null;
                        }

                        if (LoginUserOptions.EnablePartyWiseTransportersInSales)
                        {
                            // Transporter has only a null guard in its own branch, so this step
                            // just selects it; no line changes.
                            var transporterData = _viewModel.TransporterList.Where(x => x.Id.Equals(accountPreferencesdata.Transporter.Id)).ToList();
                            if (transporterData != null && transporterData.Count > 0)
                                Transporter = transporterData[0];
                            else
                                Transporter = null;
                        }

                        // SetPartyAddressData also overwrites Email and MobileNo with the party's
                        // primary contact. Anything typed there before is replaced on every party
                        // change.
                        var addressData = _mph.GetMstAddressDataByGivenId(Party.Id);
                        // All three records are fetched before any is applied. The primary address
                        // goes in first, then the delivery address, then the registration fields,
                        // each raising its own notifications.
                        var deliveryAddressData = _mph.GetMstDeliveryAddressDataByGivenId(Party.Id);
                        var registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Party.Id);

                        SetPartyAddressData(addressData);
                        SetPartyDeliveryAddressData(deliveryAddressData);
                        SetPartyRegistrationInfoData(registrationInfoData);
                    }
                    else if (propertyName == "PartyGroupData")
                    {
                        if (PartyGroupData == null) PartyGroupData = new CommonMstData();
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (ContraAccount == null)
                        {
                            // The nested call made by this assignment already runs the whole
                            // branch for the empty record, including the line updates and the
                            // credit limit. This outer call then repeats them.
                            ContraAccount = new CommonMstData();
                            // Reads the field, which by now holds the new empty record. With at
                            // least one line the description is set again below to the same value.
                            ContraAccountDescription = contraAccount.Description;
                        }

                        // _bodyDataSource must be non-null here. Lines are updated only when there
                        // is at least one.
                        if (_viewModel._bodyDataSource.Count > 0)
                        {
                            // Always true after the null guard above; the real condition is the
                            // line count checked just before.
                            if (ContraAccount != null)
                            {
                                ContraAccountDescription = contraAccount.Description;
                                // With product-wise sales accounts, each line gets
                                // SetSalesAccountWhenProductChanged with the preferences looked up
                                // for its own Product. Otherwise every line takes the header
                                // contra account.
                                if (LoginUserOptions.EnableProductWiseSalesAccounts)
                                {
                                    // Select(...).ToList() is used only to run the lambda on each
                                    // line. LINQ is lazy, so without ToList nothing would be
                                    // applied. The same pattern recurs throughout this class.
                                    _viewModel._bodyDataSource.Select(x =>
                                    {
                                        // Each line is looked up by its own product's Id, so a
                                        // line with an empty product is looked up with that
                                        // product's Id. On this path the header contra account is
                                        // not given to the lines at all.
                                        x.SetSalesAccountWhenProductChanged(_mph.GetMstPreferencesDataByGivenId(x.Product.Id));
                                        return x;
                                    }).ToList();
                                }
                                else
                                {
                                    _viewModel._bodyDataSource.Select(x =>
                                        {
                                            // Runs only when there is at least one line. Lines
                                            // added later do not take the account from here; they
                                            // are set only by the next ContraAccount assignment.
                                            x.ContraAccount = contraAccount;
                                            return x;
                                        }).ToList();
                                }
                            }
                        }

                        // Runs whether or not there are lines, so the credit limit always follows
                        // the selected contra account. For an empty record it is looked up with Id
                        // 0.
                        var accountPreferencesdata = _mph.GetMstAccountPreferencesDataByGivenId(ContraAccount.Id);
                        // Only the credit limit is reloaded. ContraAccountBalance is not refreshed
                        // by this branch.
                        ContraAccountCreditLimit = accountPreferencesdata.CreditLimit;
                    }
                    else if (propertyName == "STAccount")
                    {
                        // Like the other account and bin branches that follow, this one only swaps
                        // null for an empty record, so code reading .Id never meets null. No line,
                        // charge or total changes.
                        if (STAccount == null) STAccount = new CommonMstData();
                    }
                    else if (propertyName == "VATAccount")
                    {
                        if (VATAccount == null) VATAccount = new CommonMstData();
                    }
                    else if (propertyName == "CSTAccount")
                    {
                        if (CSTAccount == null) CSTAccount = new CommonMstData();
                    }
                    else if (propertyName == "TransitBin")
                    {
                        if (TransitBin == null) TransitBin = new CommonMstData();
                    }
                    else if (propertyName == "DamagedBin")
                    {
                        if (DamagedBin == null) DamagedBin = new CommonMstData();
                    }
                    else if (propertyName == "ReturnBin")
                    {
                        if (ReturnBin == null) ReturnBin = new CommonMstData();
                    }
                    else if (propertyName == "ReserveBin")
                    {
                        if (ReserveBin == null) ReserveBin = new CommonMstData();
                    }
                    else if (propertyName == "DiscStructure")
                    {
                        // A null structure is replaced by an empty record. That assignment
                        // re-enters this method with Id 0, and the nested call reaches the
                        // clearing branch of GetDiscRateUsingDiscStructureProperties. Clearing the
                        // structure therefore also clears line discounts when the option is on and
                        // the session list is not empty.
                        if (DiscStructure == null)
                            DiscStructure = new CommonMstData();
                        else
                        {
                            // Order matters. The against-invoice pass runs second, so for lines it
                            // matches it overwrites what the general pass just set.
                            GetDiscRateUsingDiscStructureProperties();
                            GetDiscRateUsingDiscStructurePropertiesForAgainestInVoice();
                        }
                    }
                    else if (propertyName == "RoundoffAccount")
                    {
                        if (RoundoffAccount == null) RoundoffAccount = new CommonMstData();
                    }
                    else if (propertyName == "TaxType")
                    {
                        if (TaxType == null) TaxType = new CommonMstData();
                    }
                    else if (propertyName.Equals("StorageBin"))
                    {
                        // The nested call made by this assignment runs the Location test and the
                        // stock refresh for the empty record, before this outer call repeats both.
                        if (StorageBin == null) StorageBin = new CommonMstData();
                        // A bin cannot stay selected without a location. A real bin with
                        // Location.Id 0 is reset to null, which the nested call turns into an
                        // empty record.
                        if (Location.Id == 0)
                        {
                            // Example: Location.Id 0 with StorageBin.Id 3 resets the bin to an
                            // empty record. With a real location the bin stays, and nothing here
                            // checks that it belongs to that location.
                            if (StorageBin.Id > 0)
                                StorageBin = null;

                        }
                        // This is the only place line stock balances are refreshed from the
                        // header. Changing Branch or Location alone does not refresh them until
                        // StorageBin is assigned. A null bin runs this twice: once in the nested
                        // call and once here.
                        SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                    }
                    else if (propertyName == "RejectedBin")
                    {
                        // RejectedBin only gets the null guard. Like the transit, damaged, return
                        // and reserve bins, it is not passed to the stock refresh.
                        if (RejectedBin == null) RejectedBin = new CommonMstData();
                    }
                    else if (propertyName == "TaxClass")
                    {
                        // A null tax class becomes an empty record. The nested call already
                        // recomputes the lines, so they are recomputed twice in that case.
                        if (TaxClass == null)
                            TaxClass = new CommonMstData();
                        // TaxClass cannot be null after the guard, so this test really checks only
                        // the line collection. Unlike the Inclusive branch, the loop also runs
                        // over an empty collection, where it simply does nothing.
                        if (TaxClass != null && _viewModel._bodyDataSource != null)
                        {
                            _viewModel._bodyDataSource.Select(x =>
                                {
                                    // SetInclFields runs after SetTaxRates on the same line. The
                                    // Date and Inclusive branches use the same pair in the same
                                    // order.
                                    x.SetTaxRates();
                                    x.SetInclFields();
                                    return x;
                                })
                                .ToList();
                        }

                        // Charge rows get the new tax class first; the summary is rebuilt only
                        // after all of them have it.
                        if (_viewModel._chargesDeductionDataSource != null)
                        {
                            // Every charge row receives the header's tax class as it stands,
                            // including an empty one. No row keeps its own tax class.
                            _viewModel._chargesDeductionDataSource.Select(x =>
                                {
                                    x.TaxClass = TaxClass;
                                    return x;
                                })
                                .ToList();
                            // The charges summary is rebuilt only when the charges collection
                            // exists. With a null collection no summary update happens, even
                            // though the lines were recomputed above.
                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                    else if (propertyName == "Date")
                    {

                        // Lines are repriced for the new date only with a real price list (Id >
                        // 0). The PriceList branch reprices even for an empty list.
                        if (PriceList != null && PriceList.Id > 0)
                        {
                            // Example: a price list with Id 4 reprices every line for the new
                            // date. An empty price list leaves line rates as they were for the old
                            // date.
                            if (_viewModel._bodyDataSource != null)
                                _viewModel._bodyDataSource.Select(x =>
                                   {
                                       x.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                       return x;
                                   })
                                   .ToList();
                        }

                        // Tax rates are recomputed for the new date only with a real tax class (Id
                        // > 0).
                        if (TaxClass != null && TaxClass.Id > 0)
                        {
                            // A date change does not rerun the discount-structure passes, although
                            // those passes filter rows by the header date. Discounts follow a new
                            // date only when DiscStructure is assigned again.
                            if (_viewModel._bodyDataSource != null)
                            {
                                _viewModel._bodyDataSource.Select(x =>
                                    {
                                        x.SetTaxRates();
                                        x.SetInclFields();
                                        return x;
                                    })
                                    .ToList();
                            }

                        }
                        // Refetched for the new date. The assignment re-enters this method for
                        // "ExchangeRate" and, when the rate is positive, refreshes line, charge
                        // and payment amounts. Currency and ExchangeRateType must be non-null; the
                        // other branches keep them as empty records.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);

                        // Charge rows take the new date before the summary is rebuilt. DueDate is
                        // not recomputed here.
                        if (_viewModel._chargesDeductionDataSource != null)
                        {
                            // Charge rows take the full header Date value, time of day included.
                            _viewModel._chargesDeductionDataSource.Select(x =>
                                {
                                    x.Date = Date;
                                    return x;
                                })
                                .ToList();
                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        // Null becomes an empty record. Lines are repriced even for that empty
                        // list, so clearing the price list also recalculates every line.
                        if (PriceList == null) PriceList = new CommonMstData();

                        // After the guard this test always holds, so every PriceList assignment
                        // reprices the lines whenever the line collection exists.
                        if (PriceList != null)
                        {
                            if (_viewModel._bodyDataSource != null)
                                _viewModel._bodyDataSource.Select(x =>
                                   {
                                       x.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                       return x;
                                   })
                                   .ToList();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        // For a null currency the rate is fetched twice: once in the nested call
                        // for the empty record and once here.
                        if (Currency == null) Currency = new CommonMstData();

                        // Rate is fetched before symbol and country. Setting ExchangeRate
                        // refreshes amounts before the currency labels change.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                        // Called after the rate, so listeners see the new amounts while the old
                        // symbol and country are still shown. An empty currency leaves the old
                        // labels in place.
                        GetCurrencyProperties();
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        // A rate type change refetches only the rate; symbol and country stay as
                        // they are.
                        if (ExchangeRateType == null) ExchangeRateType = new CommonMstData();

                        // Goes through the ExchangeRate setter, so a positive rate re-raises every
                        // line, charge and payment amount even when the fetched rate equals the
                        // old one.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null) Agent = new CommonMstData();

                        // Name, code and description are copied from the agent record itself. Only
                        // the group needs a second lookup, keyed by ParentId.
                        AgentName = Agent.Name;
                        // lh.GetCommonMstData must return an object for Agent.ParentId, including
                        // 0 for an empty agent, because .Name is read directly.
                        AgentGroup = lh.GetCommonMstData(Agent.ParentId).Name;
                        AgentCode = Agent.Code;
                        AgentDescription = Agent.Description;

                        // Same lookups as for branch and party, keyed by the agent's Id. For an
                        // empty agent the Id 0 records overwrite every agent address and
                        // registration field.
                        AccountAddressData addressData = _mph.GetMstAddressDataByGivenId(Agent.Id);
                        AccountRegistrationInfoData registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Agent.Id);

                        SetAgentAddressData(addressData);
                        SetAgentRegistrationInfoData(registrationInfoData);
                    }
                    else if (propertyName == "Transporter")
                    {
                        // Transporter, VoucherType and CostCentre branches only swap null for an
                        // empty record. Selecting one changes no line.
                        if (Transporter == null) Transporter = new CommonMstData();
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null) VoucherType = new CommonMstData();
                    }
                    else if (propertyName == "CostCentre")
                    {
                        if (CostCentre == null) CostCentre = new CommonMstData();
                    }
                    else if (propertyName == "Executive")
                    {
                        // A real executive is pushed to every line. Otherwise every line's
                        // executive is set to null, not to an empty record. _bodyDataSource is
                        // used without a null check here.
                        if (Executive == null) Executive = new CommonMstData();

                        // Example: an executive with Id 7 is set on every line. An empty one sets
                        // every line's executive to null, so the lines can hold null while the
                        // header holds an empty record.
                        if (Executive.Id > 0)
                        {
                            _viewModel._bodyDataSource.Select(x =>
                                {
                                    x.Executive = Executive;
                                    return x;
                                })
                                .ToList();
                        }
                        else
                        {
                            _viewModel._bodyDataSource.Select(x =>
                                {
                                    x.Executive = null;
                                    return x;
                                })
                                .ToList();
                        }
                    }
                    else if (propertyName == "Inclusive")
                    {
                        // Recalculation runs only when there is at least one line.
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            // An empty collection skips the loop. Inclusive itself is stored in
                            // either case.
                            _viewModel._bodyDataSource.Select(x =>
                                {
                                    x.SetTaxRates();
                                    x.SetInclFields();
                                    return x;
                                })
                                .ToList();
                        }
                    }
                    else if (propertyName == "Division")
                    {
                        // Division only gets the null guard; no line carries a division from here.
                        if (Division == null) Division = new CommonMstData();
                    }
                    else if (propertyName == "ExchangeRate")
                    {
                        // A rate of 0 or less is stored but triggers no refresh. Lines, charges
                        // and payments keep the amounts from the previous rate. _bodyDataSource,
                        // _chargesDeductionDataSource and _paymentsDataSource are all used without
                        // a null check, so all three must exist.
                        if (ExchangeRate > 0)
                        {
                            _viewModel._bodyDataSource.Where(
                                x =>
                                x.Product.Id > 0 && x.Qty > 0)
                                .Select(y =>
                                {
                                    // Re-raises "Rate" without changing it, only on lines that
                                    // have a product and a positive Qty. Lines without a product
                                    // or quantity are left untouched.
                                    y.FirePropertyChanged("Rate");
                                    return y;
                                })
                                .ToList();

                            // Every charge row takes the new rate before the positive charges and
                            // deductions are re-raised below. The re-raised rows then see the new
                            // rate.
                            _viewModel._chargesDeductionDataSource.Select(x =>
                                {
                                    // Every charge row gets the new rate, including rows with zero
                                    // charges and deductions. Only the re-raise passes below are
                                    // filtered.
                                    x.ExchangeRate = ExchangeRate;
                                    return x;
                                })
                                .ToList();

                            // Only rows with a positive Charges value are re-raised, so a zero or
                            // negative charge keeps the amount computed with the old rate. A row
                            // with both a positive charge and a positive deduction is re-raised
                            // twice, once in each pass.
                            _viewModel._chargesDeductionDataSource.Where(x => x.Charges > 0)
                                .Select(y =>
                                    {
                                        y.FirePropertyChanged("Charges");
                                        return y;
                                    })
                                .ToList();

                            _viewModel._chargesDeductionDataSource.Where(x => x.Deductions > 0)
                                .Select(y =>
                                    {
                                        y.FirePropertyChanged("Deductions");
                                        return y;
                                    })
                                .ToList();

                            // Payment rows get no ExchangeRate assignment here. Only rows with a
                            // positive Amount have "Amount" re-raised; zero or negative amounts
                            // are left untouched.
                            _viewModel._paymentsDataSource.Where(x => x.Amount > 0)
                                .Select(y =>
                                    {
                                        y.FirePropertyChanged("Amount");
                                        return y;
                                    })
                                .ToList();

                            // Totals are rebuilt last, after every line, charge and payment row
                            // has been re-raised, so they sum the refreshed values.
                            _viewModel.UpdateFooterData();
                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                    else if (propertyName == "CRS")
                    {
                        // Only the collection is checked. Branch, Location and StorageBin are read
                        // through their properties and must be non-null, which their null guards
                        // provide.
                        if (_viewModel._bodyDataSource != null)
                        {
                            // CRS 1 loads reserved quantities for the header branch, location and
                            // bin; any other value zeroes them. Only lines with a product are
                            // touched.
                            if (_viewModel._headerData.CRS == 1)
                                _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                                {
                                    // Unlike the stock refresh, this path does not require a real
                                    // branch and location. A CRS of 1 with Id 0 values still
                                    // queries reserved quantities.
                                    x.ResQty = x.GetResQtyByBranchAndLocation(Branch.Id, Location.Id,
                                                                              StorageBin.Id, x.Product);
                                    return x;
                                }).ToList();
                            else
                                _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                                {
                                    // Only lines with a product are zeroed; lines without a
                                    // product keep whatever ResQty they had.
                                    x.ResQty = 0;
                                    return x;
                                }).ToList();

                        }
                    }
                    else if (propertyName == "BarcodePolicyData")
                    {
                        // Uses its own record type, BarcodePolicyMstData, not CommonMstData.
                        if (BarcodePolicyData == null) BarcodePolicyData = new BarcodePolicyMstData();
                    }
                    else if (propertyName == "TaxClassForConfiguration")
                    {
                        // Only the null guard. Line tax rates keep following TaxClass, not this
                        // configuration copy.
                        if (TaxClassForConfiguration == null) TaxClassForConfiguration = new CommonMstData();
                    }
                    else if (propertyName == "SExecutive")
                    {
                        // Only the null guard. Unlike Executive, this value is never pushed to the
                        // lines.
                        if (SExecutive == null) SExecutive = new CommonMstData();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Notify-only. No branch handles "IsZRA", so setting it changes nothing else in this
        /// class.
        /// </summary>
        public int  IsZRA
        {
            get
            {
                return isZRA;
            }
            set
            {
                isZRA = value;
                FirePropertyChanges("IsZRA");
            }
        }
        
        /// <summary>
        /// The agent address fields are refilled by SetAgentAddressData on every Agent assignment,
        /// so a hand-edited value lasts only until the next agent change.
        /// </summary>
        public string AgentAddress1
        {
            get
            {
                return agentAddress1;
            }
            set
            {
                agentAddress1 = value;
                FirePropertyChanges("AgentAddress1");
            }
        }
        
        public string AgentAddress2
        {
            get
            {
                return agentAddress2;
            }
            set
            {
                agentAddress2 = value;
                FirePropertyChanges("AgentAddress2");
            }
        }
        
        public string AgentAddress3
        {
            get
            {
                return agentAddress3;
            }
            set
            {
                agentAddress3 = value;
                FirePropertyChanges("AgentAddress3");
            }
        }
        
        public string AgentCity
        {
            get
            {
                return agentCity;
            }
            set
            {
                agentCity = value;
                FirePropertyChanges("AgentCity");
            }
        }
        
        public string AgentState
        {
            get
            {
                return agentState;
            }
            set
            {
                agentState = value;
                FirePropertyChanges("AgentState");
            }
        }
        
        public string AgentCountry
        {
            get
            {
                return agentCountry;
            }
            set
            {
                agentCountry = value;
                FirePropertyChanges("AgentCountry");
            }
        }
        
        public string AgentMobileNo
        {
            get
            {
                return agentMobileNo;
            }
            set
            {
                agentMobileNo = value;
                FirePropertyChanges("AgentMobileNo");
            }
        }
        
        public string AgentAltMobileNo
        {
            get
            {
                return agentAltMobileNo;
            }
            set
            {
                agentAltMobileNo = value;
                FirePropertyChanges("AgentAltMobileNo");
            }
        }
        
        public string AgentPIN
        {
            get
            {
                return agentPIN;
            }
            set
            {
                agentPIN = value;
                FirePropertyChanges("AgentPIN");
            }
        }
        
        public string AgentOfficeNo
        {
            get
            {
                return agentOfficeNo;
            }
            set
            {
                agentOfficeNo = value;
                FirePropertyChanges("AgentOfficeNo");
            }
        }
        
        public string AgentResidenceNo
        {
            get
            {
                return agentResidenceNo;
            }
            set
            {
                agentResidenceNo = value;
                FirePropertyChanges("AgentResidenceNo");
            }
        }
        
        public string AgentContactPerson
        {
            get
            {
                return agentContactPerson;
            }
            set
            {
                agentContactPerson = value;
                FirePropertyChanges("AgentContactPerson");
            }
        }
        
        public string AgentEmail
        {
            get
            {
                return agentEmail;
            }
            set
            {
                agentEmail = value;
                FirePropertyChanges("AgentEmail");
            }
        }
        
        public string AgentAltEmail
        {
            get
            {
                return agentAltEmail;
            }
            set
            {
                agentAltEmail = value;
                FirePropertyChanges("AgentAltEmail");
            }
        }
        
        /// <summary>
        /// The agent registration fields are refilled by SetAgentRegistrationInfoData on every
        /// Agent assignment.
        /// </summary>
        public string AgentPAN
        {
            get
            {
                return agentPAN;
            }
            set
            {
                agentPAN = value;
                FirePropertyChanges("AgentPAN");
            }
        }
        
        public string AgentTIN
        {
            get
            {
                return agentTIN;
            }
            set
            {
                agentTIN = value;
                FirePropertyChanges("AgentTIN");
            }
        }
        
        public string AgentGST
        {
            get
            {
                return agentGST;
            }
            set
            {
                agentGST = value;
                FirePropertyChanges("AgentGST");
            }
        }
        
        public string AgentCST
        {
            get
            {
                return agentCST;
            }
            set
            {
                agentCST = value;
                FirePropertyChanges("AgentCST");
            }
        }
        
        public string AgentLicenceNo
        {
            get
            {
                return agentLicenceNo;
            }
            set
            {
                agentLicenceNo = value;
                FirePropertyChanges("AgentLicenceNo");
            }
        }
        
        public string AgentCENo
        {
            get
            {
                return agentCENo;
            }
            set
            {
                agentCENo = value;
                FirePropertyChanges("AgentCENo");
            }
        }
        
        public string AgentCEDivision
        {
            get
            {
                return agentCEDivision;
            }
            set
            {
                agentCEDivision = value;
                FirePropertyChanges("AgentCEDivision");
            }
        }
        
        /// <summary>
        /// Set from Agent.Name by the Agent branch. Assigning it later does not change the agent
        /// record's name.
        /// </summary>
        public string AgentName
        {
            get
            {
                return agentName;
            }
            set
            {
                agentName = value;
                FirePropertyChanges("AgentName");
            }
        }
        
        /// <summary>
        /// Filled from the name of the record whose Id is the agent's ParentId, not from the agent
        /// itself.
        /// </summary>
        public string AgentGroup
        {
            get
            {
                return agentGroup;
            }
            set
            {
                agentGroup = value;
                FirePropertyChanges("AgentGroup");
            }
        }
        
        public string AgentCode
        {
            get
            {
                return agentCode;
            }
            set
            {
                agentCode = value;
                FirePropertyChanges("AgentCode");
            }
        }
        
        public string AgentDescription
        {
            get
            {
                return agentDescription;
            }
            set
            {
                agentDescription = value;
                FirePropertyChanges("AgentDescription");
            }
        }
        
        /// <summary>
        /// Notify-only. No branch handles this name.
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
        /// The null guard in its branch keeps it a record, so loyalty code can read .Id after the
        /// property is cleared.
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
        /// EPWA, RB and DNPS are notify-only. No branch handles their names.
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
        /// Not touched by any cascade. It keeps the local clock time from construction until it is
        /// set.
        /// </summary>
        public System.DateTime DeliveryDate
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
        
        public string DeliveryDateAsyyyyMMdd
        {
            get
            {
                // The derived date strings raise no change notification of their own. Only
                // "DeliveryDate" is raised, so a binding must re-read them on that change.
                return deliveryDate.ToString("yyyy-MM-dd");
            }
        }
        
        /// <summary>
        /// Day first, then month, then four-digit year, with literal dashes. Like the other format
        /// getters here, it formats with the current culture's calendar, because only a format
        /// string is given.
        /// </summary>
        public string DeliveryDateAsddMMyyyy
        {
            get
            {
                return deliveryDate.ToString("dd-MM-yyyy");
            }
        }
        
        /// <summary>
        /// Compared with StorageBin.Id. In that bin each line's PendingRaisedQty is added to its
        /// balance.
        /// </summary>
        public long EditBinId
        {
            // Assigning it does not refresh balances on its own. The comparison with StorageBin.Id
            // is made only when StorageBin is next assigned.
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
        /// 1 loads reserved quantities onto the lines; any other value zeroes them. It is also read
        /// when the storage bin changes.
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
        /// Notify-only, like Customer below.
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
        /// Overwritten with PartyMobileNo on every Party assignment.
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
        /// Overwritten with PartyEmail on every Party assignment.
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
        /// Header-level rate. The discount passes write the lines' DiscRate and never this value,
        /// and no branch handles "DiscRate".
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
        /// Like DiscRate, nothing here reads it. The date-based discount pass writes the lines'
        /// AddlDiscRate instead.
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
        /// Gets only the null guard; no line picks up the cost centre from here.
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
        /// Assigning recomputes line discounts; null clears them through an empty record.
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
        /// The pending order and pending voucher fields, dates included, are plain strings. No
        /// parsing or date formatting happens here.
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
        /// Bank slot 1. It is refilled together with slots 2 and 3 by SetBranchBankInfoData on
        /// every Branch assignment.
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
        /// DeliveriesMultiple, Import, AgainstTransId and ManualVoucher are notify-only. No branch
        /// handles their names.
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
        /// Copied from party.Group.Name by the Party branch. PartyGroupData is a separate record
        /// that the Party cascade does not set.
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
        /// Copied from the preferences' CreditLimit. Nothing here compares it with PartyBalance or
        /// with the invoice amount.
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
        /// Holds the same DueDays value that moves DueDate. Editing this property afterwards leaves
        /// DueDate where it is.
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
        /// Copied from LeadDays. No date in this class is computed from it.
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
        /// Set from the account balance lookup on each Party assignment.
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
        /// Every assignment, even of the same value, re-raises every line, charge and payment
        /// amount when the value is positive.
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
        /// Assigning refetches the exchange rate, then symbol and country.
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
        /// Kept from the previous currency when an empty currency is chosen, because
        /// GetCurrencyProperties skips Id 0.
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
        /// Broker, Waybill, Vehicle and Driver are notify-only free text. Waybill is independent of
        /// the e-waybill fields further down.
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
        /// Overwritten with the party's Description on every Party assignment.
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
         /// Updated from the contra account only when there is at least one line, or when a null
         /// account is replaced. A real account chosen with no lines leaves the previous
         /// description.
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
         /// Reloaded from account preferences on every ContraAccount assignment, with or without
         /// lines.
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
         /// VoucherSeries and VoucherNo are stored separately. VoucherSeriesNo is not built from
         /// them here.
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
        /// Auto-property without change notification.
        /// </summary>
        public string VoucherSeriesNo { get; set; }
        
        /// <summary>
        /// Toggling recomputes tax rates and inclusive fields on every line.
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
        /// This setter raises no notification, so a binding does not see changes made from code.
        /// The same holds for DTEIForConfiguration, FPH, FPHForConfiguration, DuplicateCopy and
        /// VoucherSeriesNo.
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
        /// Notify-only; no branch handles this name.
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
        /// AVDB and LastVNo are notify-only.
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
        /// Assigning reprices lines, recomputes taxes, refetches the exchange rate and pushes the
        /// date to charge rows. DueDate is not moved.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
                FirePropertyChanges("Date");
            }
        }

        /// <summary>
        /// A string independent of the RefBillDate DateTime. Setting one never updates the other.
        /// </summary>
        public string InvRefBillDate
        {
            get
            {
                return this.invRefBillDate;
            }
            set
            {
                this.invRefBillDate = value;
                FirePropertyChanges("InvRefBillDate");
            }
        }

        /// <summary>
        /// A string independent of Date. Changing it reprices nothing and moves no due date.
        /// </summary>
        public string InvDate
        {
            get
            {
                return this.invDate;
            }
            set
            {
                this.invDate = value;
                FirePropertyChanges("InvDate");
            }
        }

        public string DateAsyyyyMMdd
        {
            get
            {
                // Fixed day, month and year order with literal dashes. This string is not
                // notified; only "Date" is raised when the date changes.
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

        /// <summary>
        /// Month first. When the day is 12 or less, this string and DateAsddMMyyyy both read as
        /// valid dates with day and month swapped.
        /// </summary>
        public string DateAsMMddyyyy
        {
            get
            {
                return date.ToString("MM-dd-yyyy");
            }
        }

        public string DateAsString
        {
            get
            {
                // Same format as DateAsyyyyMMdd.
                return date.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Set by the Party cascade from DueDays. A value set by hand survives Date changes but is
        /// replaced on the next Party assignment.
        /// </summary>
        public DateTime DueDate
        {
            get
            {
                return this.dueDate;
            }
            set
            {
                this.dueDate = value;
                FirePropertyChanges("DueDate");
            }
        }
        
        public string DueDateAsyyyyMMdd
        {
            get
            {
                // Not notified on its own; only "DueDate" is raised.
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
        /// Assigning loads the branch address, registration and bank details. It does not refresh
        /// line stock balances.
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
        /// Gets only the null guard. The Party cascade fills the PartyGroup string, not this
        /// record.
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
        /// The branch address fields are refilled on every Branch assignment from the record for
        /// Branch.Id.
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
        
        /// <summary>
        /// The branch registration fields are refilled by SetBranchRegistrationInfoData on every
        /// Branch assignment.
        /// </summary>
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
        /// Must be set after Branch; with no branch a real location is reset.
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
        /// Must be set after Location. Assigning refreshes line stock balances and reserved
        /// quantities.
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
        /// RejectedBin and the transit, damaged, return and reserve bins only get null guards. None
        /// is used by the stock refresh.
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
        /// Assigning reloads credit terms, balance, due date, addresses, registration data and, per
        /// login options, currency, price list, discount structure, executive, agent and
        /// transporter.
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

        public BarcodePolicyMstData BarcodePolicyData
        {
            get
            {
                return barcodePolicyData;
            }
            set
            {
                barcodePolicyData = value;
                FirePropertyChanges("BarcodePolicyData");
            }
        }
       
        /// <summary>
        /// Set from Party.Name by SetPartyAddressData, not from the address record.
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
        
        /// <summary>
        /// The primary party address fields are refilled on every Party assignment.
        /// </summary>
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
        /// The delivery address fields are refilled from the delivery-address lookup on every Party
        /// assignment.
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
        /// The party registration fields are refilled by SetPartyRegistrationInfoData on every
        /// Party assignment.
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
        /// Assigning updates each line's sales account and reloads the credit limit.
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
        /// STAccount, VATAccount, CSTAccount and RoundoffAccount only get null guards. They are not
        /// passed to lines or charge rows here.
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
        /// Assigning recomputes line taxes and gives every charge row the new tax class.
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
        /// Unlike TaxClass, assigning TaxType recomputes nothing; it only gets the null guard.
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
        /// Assigning reprices every line, including when the list is empty.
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
        /// Assigning loads agent name, group, code, address and registration data.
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
        /// Gets only the null guard.
        /// </summary>
        public CommonMstData VoucherType
        {
            get
            {
                return this.voucherType;
            }
            set
            {
                this.voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }
        
        /// <summary>
        /// Assigning pushes the executive to every line, or clears it on all lines.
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
        /// Read by the against-invoice discount pass. Changing it does not recompute discounts
        /// until DiscStructure is assigned again.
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
        /// Not read by the against-invoice discount pass, which tests only AgainstInvNo.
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
        /// CopyVNo, RefBillNo, OriginalInvCode, OriginalInvNo and InvRefBillNo are notify-only
        /// strings.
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

        public string OriginalInvCode
        {
            get
            {
                return originalInvCode;
            }
            set
            {
                originalInvCode = value;
                FirePropertyChanges("OriginalInvCode");
            }
        }

        public string OriginalInvNo
        {
            get
            {
                return originalInvNo;
            }
            set
            {
                originalInvNo = value;
                FirePropertyChanges("OriginalInvNo");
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
        /// Starts at the local clock time and is not moved by any cascade.
        /// </summary>
        public DateTime RefBillDate
        {
            get
            {
                return this.refBillDate;
            }
            set
            {
                this.refBillDate = value;
                FirePropertyChanges("RefBillDate");
            }
        }

        /// <summary>
        /// Not notified on its own; only "RefBillDate" is raised.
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
        
        /// <summary>
        /// Starts at the local clock time, like RefBillDate.
        /// </summary>
        public DateTime LRDate
        {
            get
            {
                return this.lrDate;
            }
            set
            {
                this.lrDate = value;
                FirePropertyChanges("LRDate");
            }
        }

        /// <summary>
        /// Not notified on its own; only "LRDate" is raised.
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
        /// Separate from TaxClass. Assigning it recomputes no line or charge row.
        /// </summary>
        public CommonMstData TaxClassForConfiguration
        {
            get
            {
                return taxClassForConfiguration;
            }
            set
            {
                taxClassForConfiguration = value;
                FirePropertyChanges("TaxClassForConfiguration");
            }
        }

        /// <summary>
        /// TerminalId and the invoice code, number, date, time, fiscal code and sale type are
        /// stored as plain strings. No parsing or validation happens here.
        /// </summary>
        public string TerminalId
        {
            get
            {
                return terminalId;
            }
            set
            {
                terminalId = value;
                FirePropertyChanges("TerminalId");
            }
        }

        public string InvoiceCode
        {
            get
            {
                return invoiceCode;
            }
            set
            {
                invoiceCode = value;
                FirePropertyChanges("InvoiceCode");
            }
        }

        public string InvoiceNumber
        {
            get
            {
                return invoiceNumber;
            }
            set
            {
                invoiceNumber = value;
                FirePropertyChanges("InvoiceNumber");
            }
        }
        
        /// <summary>
        /// Stored separately from InvoiceDate and InvoiceTime. None of the three is derived from
        /// another here.
        /// </summary>
        public string InvoiceDate_Time
        {
            get
            {
                return invoiceDate_Time;
            }
            set
            {
                invoiceDate_Time = value;
                FirePropertyChanges("InvoiceDate_Time");
            }
        }

        public string InvoiceDate
        {
            get
            {
                return invoiceDate;
            }
            set
            {
                invoiceDate = value;
                FirePropertyChanges("InvoiceDate");
            }
        }
        
        public string InvoiceTime
        {
            get
            {
                return invoiceTime;
            }
            set
            {
                invoiceTime = value;
                FirePropertyChanges("InvoiceTime");
            }
        }

        public string InvoiceFiscalCode
        {
            get
            {
                return invoiceFiscalCode;
            }
            set
            {
                invoiceFiscalCode = value;
                FirePropertyChanges("InvoiceFiscalCode");
            }
        }

        public string InvoiceSaleType
        {
            get
            {
                return invoiceSaleType;
            }
            set
            {
                invoiceSaleType = value;
                FirePropertyChanges("InvoiceSaleType");
            }
        }

        public string DuplicateCopy
        {
            get
            {
                return duplicateCopy;
            }
            set
            {
                duplicateCopy = value;
            }
        }

        /// <summary>
        /// IsEInvoice and IsEWaybill are ints with no branch, so setting them triggers no other
        /// change.
        /// </summary>
        public int IsEInvoice
        {
            get
            {
                return isEInvoice;
            }
            set
            {
                isEInvoice = value;
                FirePropertyChanges("IsEInvoice");
            }
        }

        public int IsEWaybill
        {
            get
            {
                return isEWaybill;
            }
            set
            {
                isEWaybill = value;
                FirePropertyChanges("IsEWaybill");
            }
        }
        
        /// <summary>
        /// The e-invoice fields are notify-only strings. Nothing in this class fills them from
        /// other header values.
        /// </summary>
        public string EInvIRN
        {
            get
            {
                return eInvIRN;
            }
            set
            {
                eInvIRN = value;
                FirePropertyChanges("EInvIRN");
            }
        }

        public string EInvAckNo
        {
            get
            {
                return eInvAckNo;
            }
            set
            {
                eInvAckNo = value;
                FirePropertyChanges("EInvAckNo");
            }
        }

        public string EInvAckDate
        {
            get
            {
                return eInvAckDate;
            }
            set
            {
                eInvAckDate = value;
                FirePropertyChanges("EInvAckDate");
            }
        }

        public string EInvQRCode
        {
            get
            {
                return eInvQRCode;
            }
            set
            {
                eInvQRCode = value;
                FirePropertyChanges("EInvQRCode");
            }
        }

        public string EInvCategory
        {
            get
            {
                return eInvCategory;
            }
            set
            {
                eInvCategory = value;
                FirePropertyChanges("EInvCategory");
            }
        }

        public string EInvRegRev
        {
            get
            {
                return eInvRegRev;
            }
            set
            {
                eInvRegRev = value;
                FirePropertyChanges("EInvRegRev");
            }
        }

        public string EInvDocType
        {
            get
            {
                return eInvDocType;
            }
            set
            {
                eInvDocType = value;
                FirePropertyChanges("EInvDocType");
            }
        }

        public string EInvDocNo
        {
            get
            {
                return eInvDocNo;
            }
            set
            {
                eInvDocNo = value;
                FirePropertyChanges("EInvDocNo");
            }
        }

        public string EInvDocDate
        {
            get
            {
                return eInvDocDate;
            }
            set
            {
                eInvDocDate = value;
                FirePropertyChanges("EInvDocDate");
            }
        }

        public string EInvIGSTOnINTRA
        {
            get
            {
                return eInvIGSTOnINTRA;
            }
            set
            {
                eInvIGSTOnINTRA = value;
                FirePropertyChanges("EInvIGSTOnINTRA");
            }
        }

        public string EInvEComGSTIN
        {
            get
            {
                return eInvEComGSTIN;
            }
            set
            {
                eInvEComGSTIN = value;
                FirePropertyChanges("EInvEComGSTIN");
            }
        }

        /// <summary>
        /// Not set by any code in this class from the EWb fields; it changes only when assigned.
        /// </summary>
        public bool IsEwaybillEntered
        {
            get
            {
                return isEwaybillEntered;
            }
            set
            {
                isEwaybillEntered = value;
                FirePropertyChanges("IsEwaybillEntered");
            }
        }

        public string EWbNo
        {
            get
            {
                return eWbNo;
            }
            set
            {
                eWbNo = value;
                FirePropertyChanges("EWbNo");
            }
        }

        public string EWbDt
        {
            get
            {
                return eWbDt;
            }
            set
            {
                eWbDt = value;
                FirePropertyChanges("EWbDt");
            }
        }

        public string EWbValidTill
        {
            get
            {
                return eWbValidTill;
            }
            set
            {
                eWbValidTill = value;
                FirePropertyChanges("EWbValidTill");
            }
        }

        public string EWbDispName
        {
            get
            {
                return eWbDispName;
            }
            set
            {
                eWbDispName = value;
                FirePropertyChanges("EWbDispName");
            }
        }

        public string EWbDispAddress1
        {
            get
            {
                return eWbDispAddress1;
            }
            set
            {
                eWbDispAddress1 = value;
                FirePropertyChanges("EWbDispAddress1");
            }
        }

        public string EWbDispAddress2
        {
            get
            {
                return eWbDispAddress2;
            }
            set
            {
                eWbDispAddress2 = value;
                FirePropertyChanges("EWbDispAddress2");
            }
        }

        public string EWbDispLocation
        {
            get
            {
                return eWbDispLocation;
            }
            set
            {
                eWbDispLocation = value;
                FirePropertyChanges("EWbDispLocation");
            }
        }

        public int EWbDispPin
        {
            get
            {
                return eWbDispPin;
            }
            set
            {
                eWbDispPin = value;
                FirePropertyChanges("EWbDispPin");
            }
        }
        
        /// <summary>
        /// Gets no null guard. Setting it to null leaves null, unlike the master fields handled in
        /// FirePropertyChanges; the same holds for EWbShipStatecode, EWbModeOfTrp and
        /// EWbVehicleType.
        /// </summary>
        public CommonMstData EWbDispStatecode
        {
            get
            {
                return eWbDispStatecode;
            }
            set
            {
                eWbDispStatecode = value;
                FirePropertyChanges("EWbDispStatecode");
            }
        }

        /// <summary>
        /// The ship-to fields are stored as entered. Nothing here copies them from the party's
        /// delivery address.
        /// </summary>
        public string EWbShipGSTIN
        {
            get
            {
                return eWbShipGSTIN;
            }
            set
            {
                eWbShipGSTIN = value;
                FirePropertyChanges("EWbShipGSTIN");
            }
        }

        public string EWbShipLegalName
        {
            get
            {
                return eWbShipLegalName;
            }
            set
            {
                eWbShipLegalName = value;
                FirePropertyChanges("EWbShipLegalName");
            }
        }

        public string EWbShipTradeName
        {
            get
            {
                return eWbShipTradeName;
            }
            set
            {
                eWbShipTradeName = value;
                FirePropertyChanges("EWbShipTradeName");
            }
        }

        public string EWbShipAddress1
        {
            get
            {
                return eWbShipAddress1;
            }
            set
            {
                eWbShipAddress1 = value;
                FirePropertyChanges("EWbShipAddress1");
            }
        }

        public string EWbShipAddress2
        {
            get
            {
                return eWbShipAddress2;
            }
            set
            {
                eWbShipAddress2 = value;
                FirePropertyChanges("EWbShipAddress2");
            }
        }

        public string EWbShipLocation
        {
            get
            {
                return eWbShipLocation;
            }
            set
            {
                eWbShipLocation = value;
                FirePropertyChanges("EWbShipLocation");
            }
        }

        public int EWbShipPin
        {
            get
            {
                return eWbShipPin;
            }
            set
            {
                eWbShipPin = value;
                FirePropertyChanges("EWbShipPin");
            }
        }

        public CommonMstData EWbShipStatecode
        {
            get
            {
                return eWbShipStatecode;
            }
            set
            {
                eWbShipStatecode = value;
                FirePropertyChanges("EWbShipStatecode");
            }
        }

        public string EWbTrpDocNo
        {
            get
            {
                return eWbTrpDocNo;
            }
            set
            {
                eWbTrpDocNo = value;
                FirePropertyChanges("EWbTrpDocNo");
            }
        }

        /// <summary>
        /// Starts at the local clock time and is not tied to Date or LRDate.
        /// </summary>
        public DateTime EWbTrpDocDate
        {
            get
            {
                return this.eWbTrpDocDate;
            }
            set
            {
                this.eWbTrpDocDate = value;
                FirePropertyChanges("EWbTrpDocDate");
            }
        }

        public string EWbTrpId
        {
            get
            {
                return eWbTrpId;
            }
            set
            {
                eWbTrpId = value;
                FirePropertyChanges("EWbTrpId");
            }
        }

        public string EWbTrpName
        {
            get
            {
                return eWbTrpName;
            }
            set
            {
                eWbTrpName = value;
                FirePropertyChanges("EWbTrpName");
            }
        }

        /// <summary>
        /// Stored as an int. No cascade reads it.
        /// </summary>
        public int EWbDistance
        {
            get
            {
                return eWbDistance;
            }
            set
            {
                eWbDistance = value;
                FirePropertyChanges("EWbDistance");
            }
        }
        
        public CommonMstData EWbModeOfTrp
        {
            get
            {
                return eWbModeOfTrp;
            }
            set
            {
                eWbModeOfTrp = value;
                FirePropertyChanges("EWbModeOfTrp");
            }
        }

        public CommonMstData EWbVehicleType
        {
            get
            {
                return eWbVehicleType;
            }
            set
            {
                eWbVehicleType = value;
                FirePropertyChanges("EWbVehicleType");
            }
        }

        public string EWbVehicleNo
        {
            get
            {
                return eWbVehicleNo;
            }
            set
            {
                eWbVehicleNo = value;
                FirePropertyChanges("EWbVehicleNo");
            }
        }
        #region "Methods"
        public decimal GetContraAccountBalance()
        {
            return 0;
        }
        
        /// <summary>
        /// Runs only with EnableDiscStructureInSales and a non-empty session list of discount
        /// structure rows. With a real structure, rows are taken by MstId, and the first row's
        /// QtyBase decides the mode: 0 means date only, any other value means quantity slabs. A
        /// real structure with no rows changes nothing. Only lines with a product and a positive
        /// Qty are touched. Dates are compared through _viewModel._headerData.Date, day part only.
        /// </summary>
        public void GetDiscRateUsingDiscStructureProperties()
         {
             // With the option off, nothing changes, including the clearing path for an empty
             // structure.
             if (LoginUserOptions.EnableDiscStructureInSales)
             {
                 // With a null or empty session list the method returns without touching any line,
                 // even when the structure has just been cleared.
                 if (LoginUserSession._discStructureMstDataList != null &&
                     LoginUserSession._discStructureMstDataList.Count > 0)
                 {
                     if (DiscStructure.Id > 0)
                     {
                         // All rows of the selected structure, kept in session-list order. The
                         // first of them alone decides the mode for every line.
                         var discStructureData = LoginUserSession._discStructureMstDataList.Where(x =>x.MstId.Equals(DiscStructure.Id)).ToList();
                         if (discStructureData != null && discStructureData.Count > 0)
                         {
                             // Example: a first row with QtyBase 0 selects the date-only mode; 1
                             // or 2 selects quantity slabs.
                             if (discStructureData[0].QtyBase == 0)
                             {
                                 // The collection is used without a null check. The loop only
                                 // assigns line properties and adds or removes no row, so
                                 // enumerating it while assigning is allowed.
                                 foreach (var item in _viewModel._bodyDataSource)
                                 {
                                     if (item.Product.Id > 0 && item.Qty > 0)
                                     {
                                         // Non-quantity structure. Sorting by EffectiveFrom
                                         // descending before Where keeps that order, so
                                         // confData[0] is the most recent row effective on or
                                         // before the invoice date. Rows for the product itself
                                         // and for its ParentId compete only by date. On equal
                                         // dates the stable sort leaves whichever came first in
                                         // the session list.
                                         var qtyWiseModelCase1 =
                                             discStructureData.OrderByDescending(
                                                 rd => rd.EffectiveFrom).Where(
                                                     rd =>
                                                     rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date).Where(
                                                         rd =>
                                                         rd.ItemId.Equals(item.Product.Id) ||
                                                         rd.ItemId.Equals(item.Product.ParentId));
                                         // Where never returns null, so this test always passes.
                                         // The empty case is the Count check after ToList.
                                         if (qtyWiseModelCase1 != null)
                                         {
                                             var confData = qtyWiseModelCase1.ToList();
                                             if (confData != null && confData.Count > 0)
                                             {
                                                 // A positive percentage wins. Otherwise any
                                                 // percentage on the line is zeroed and a flat
                                                 // per-unit discount applied. Example: DiscPerQty 2,
                                                 // Qty 5, Rate 50 give Disc 10 and
                                                 // RateMinusDiscPerQty 48.
                                                 if (confData[0].DiscRate > 0)
                                                     item.DiscRate = confData[0].DiscRate;
                                                 else
                                                 {
                                                     if (item.DiscRate > 0)
                                                     {
                                                         item.DiscRate = 0;
                                                     }

                                                     item.Disc = confData[0].DiscPerQty*item.Qty;
                                                     item.RateMinusDiscPerQty = item.Rate - confData[0].DiscPerQty;
                                                 }

                                                 // Only the date-based mode sets AddlDiscRate; the
                                                 // quantity-slab mode below leaves it as it was.
                                                 if (confData[0].AddlDiscRate > 0)
                                                     item.AddlDiscRate = confData[0].AddlDiscRate;
                                                 else
                                                 {
                                                     // Example: a winning row with AddlDiscRate 0 and a
                                                     // line at 3 sets the line to 0, while a row with 2
                                                     // sets the line to 2.
                                                     if (item.AddlDiscRate > 0)
                                                     {
                                                         item.AddlDiscRate = 0;
                                                     }
                                                 }
                                             }
                                             else
                                             {
                                                 // No row for this product or its parent on or before
                                                 // the invoice date, so the line falls back to its
                                                 // own structure handling.
                                                 item.SetDiscRateInDiscStructure();
                                             }
                                         }
                                     }
                                 }
                             }
                             else
                             {
                                 // Same line filter as the date mode. Only the choice of row
                                 // differs.
                                 foreach (var item in _viewModel._bodyDataSource)
                                 {
                                     if (item.Product.Id > 0 && item.Qty > 0)
                                     {
                                         // The second OrderByDescending re-sorts the whole
                                         // sequence by Qty. It is a stable sort, so rows with
                                         // equal Qty keep the newest-EffectiveFrom-first order
                                         // from the first sort. The result is sorted by slab Qty
                                         // descending, then date descending. After filtering to
                                         // slabs not above the line quantity, confData[0] is the
                                         // largest slab the line reaches, the latest one if
                                         // several share it. Example: slabs at 10 and 50. Line Qty
                                         // 30 takes the 10 row, Qty 50 takes the 50 row, and Qty 5
                                         // finds none and falls back to
                                         // SetDiscRateInDiscStructure.
                                         var qtyWiseModelCase1 =
                                             discStructureData.OrderByDescending(
                                                 rd => rd.EffectiveFrom).OrderByDescending(
                                                     rd => rd.Qty).Where(
                                                         rd =>
                                                         rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date).Where(
                                                             rd => rd.Qty <= item.Qty).Where(
                                                                 rd =>
                                                                 rd.ItemId.Equals(item.Product.Id) ||
                                                                 rd.ItemId.Equals(item.Product.ParentId));
                                         if (qtyWiseModelCase1 != null)
                                         {
                                             var confData = qtyWiseModelCase1.ToList();
                                             if (confData != null && confData.Count > 0)
                                             {
                                                 // Same choice as in the date mode: a positive
                                                 // percentage is applied, otherwise the percentage is
                                                 // zeroed and a flat per-unit discount is applied
                                                 // instead.
                                                 if (confData[0].DiscRate > 0)
                                                     item.DiscRate = confData[0].DiscRate;
                                                 else
                                                 {
                                                     if (item.DiscRate > 0)
                                                     {
                                                         item.DiscRate = 0;
                                                     }

                                                     item.Disc = confData[0].DiscPerQty*item.Qty;
                                                     item.RateMinusDiscPerQty = item.Rate - confData[0].DiscPerQty;
                                                 }
                                             }
                                             else
                                             {
                                                 // No slab reached on or before the invoice date. For
                                                 // example, a line Qty below the smallest slab leaves
                                                 // the line to its own structure handling.
                                                 item.SetDiscRateInDiscStructure();
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }
                     else
                     {
                         // No structure selected. Every line is cleared in one pass before any
                         // line is reapplied in the next, so no line is reapplied while another
                         // still holds the old structure.
                         _viewModel._bodyDataSource.Select(x =>
                             {
                                 x.SetBarcodeDiscStructureClear();
                                 return x;
                             }).ToList();
                         _viewModel._bodyDataSource.Select(x =>
                             {
                                 x.SetDiscRateInDiscStructure();
                                 return x;
                             }).ToList();
                     }
                 }
             }
         }
        
        /// <summary>
        /// Runs only while AgainstInvNo is true and only when the structure's first row has QtyBase
        /// exactly 1. It touches only lines with a product, a positive Qty and a positive InvQty.
        /// When nothing matches it has no fallback, and it never changes AddlDiscRate. Toggling
        /// AgainstInvNo does not call it; only a DiscStructure change does.
        /// </summary>
        public void GetDiscRateUsingDiscStructurePropertiesForAgainestInVoice()
         {
             // Example: with AgainstInvNo true, QtyBase 1, slabs at 10 and 50 and a line with Qty
             // 30 and positive InvQty, the general pass first applies the 10 row, then this pass
             // applies the 50 row over it.
             if (AgainstInvNo)
             {
                 if (LoginUserOptions.EnableDiscStructureInSales)
                 {
                     if (LoginUserSession._discStructureMstDataList != null &&
                         LoginUserSession._discStructureMstDataList.Count > 0)
                     {
                         if (DiscStructure.Id > 0)
                         {
                             // Same row selection by MstId as the general pass, so both passes
                             // agree on the first row and its QtyBase.
                             var discStructureData = LoginUserSession._discStructureMstDataList.Where(x =>x.MstId.Equals(DiscStructure.Id)).ToList();
                             if (discStructureData != null && discStructureData.Count > 0)
                             {
                                 // Example: QtyBase 2 runs only the general slab pass, and QtyBase
                                 // 0 runs only the date pass; neither reaches the loop below.
                                 if (discStructureData[0].QtyBase == 1)
                                 {
                                     foreach (var item in _viewModel._bodyDataSource)
                                     {
                                         // Lines with InvQty 0 keep what the general pass gave
                                         // them.
                                         if (item.Product.Id > 0 && item.Qty > 0 && item.InvQty > 0)
                                         {
                                             // Unlike the method above, this keeps only rows whose
                                             // slab Qty is greater than the line quantity, and
                                             // orders by EffectiveFrom alone. The latest such row
                                             // wins, whatever its slab size. Example: slabs at 10
                                             // and 50 and line Qty 30 leave only the 50 row.
                                             var qtyWiseModelCase1 =
                                                 discStructureData.OrderByDescending(
                                                     rd => rd.EffectiveFrom).Where(
                                                         rd =>
                                                         rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date).
                                                     Where(rd => rd.Qty > item.Qty).Where(
                                                         rd =>
                                                         rd.ItemId.Equals(item.Product.Id) ||
                                                         rd.ItemId.Equals(item.Product.ParentId));
                                             if (qtyWiseModelCase1 != null)
                                             {
                                                 var confData = qtyWiseModelCase1.ToList();
                                                 // There is no else branch, so a line with no
                                                 // matching row keeps its values from the general
                                                 // pass.
                                                 if (confData != null && confData.Count > 0)
                                                 {
                                                     if (confData[0].DiscRate > 0)
                                                         item.DiscRate = confData[0].DiscRate;
                                                     else
                                                     {
                                                         if (item.DiscRate > 0)
                                                         {
                                                             item.DiscRate = 0;
                                                         }

                                                         // Disc uses the full line Qty. Example: DiscPerQty
                                                         // 1.5 and Qty 4 give Disc 6.
                                                         item.Disc = confData[0].DiscPerQty*item.Qty;
                                                         item.RateMinusDiscPerQty = item.Rate - confData[0].DiscPerQty;
                                                     }
                                                 }
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }
                 }
             }
         }

        /// <summary>
        /// Only a real currency (Id &gt; 0) updates symbol and country. Selecting an empty currency
        /// leaves the previous symbol and country in place.
        /// </summary>
        public void GetCurrencyProperties()
         {
             // An empty currency skips the lookup, so symbol and country keep the previous
             // currency's values.
             if (Currency.Id > 0)
             {
                 // The result is indexed by name, so both entries must be present and non-null for
                 // the ToString calls to succeed.
                 var result = new ListHelper().GetCurrencyProperties(Currency.Id);
                 if (result != null)
                 {
                     // Country is set before symbol. Each raises its own notification, and neither
                     // has a cascade branch.
                     CurrencyCountry = result["CurrencyCountry"].ToString();
                     CurrencySymbol = result["CurrencySymbol"].ToString();
                 }
             }
         }
        #endregion

        #region "Private Methods"

        /// <summary>
        /// PartyName comes from Party, not from the address record. Email and MobileNo are copied
        /// from the primary address after it is stored, so they always match the party's primary
        /// contact here.
        /// </summary>
        private void SetPartyAddressData(AccountAddressData addressData)
        {
            // Taken from the party record itself, so it is correct even when the address lookup
            // returns an empty record.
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
            // Copied from the fields just written, so Email and MobileNo take the primary
            // contact's values, including empty ones when the address record has none.
            Email = partyEmail;
            MobileNo = partyMobileNo;
        }
        
        /// <summary>
        /// The delivery address goes into the PartySec fields; the primary address fields are not
        /// touched.
        /// </summary>
        private void SetPartyDeliveryAddressData(AccountAddressData addressData)
        {
            // The delivery-address record fills the PartySec fields one for one. An empty record
            // blanks every one of them.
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
        
        private void SetPartyRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            // PAN, TIN, GST, CST, licence and CE fields are copied one for one from the
            // registration record.
            PartyPAN = registrationInfoData.PAN;
            PartyTIN = registrationInfoData.TIN;
            PartyGST = registrationInfoData.GST;
            PartyCST = registrationInfoData.CST;
            PartyLicenceNo = registrationInfoData.LicenceNo;
            PartyCENo = registrationInfoData.CENo;
            PartyCEDivision = registrationInfoData.CEDivision;
        }
        
        private void SetBranchAddressData(AccountAddressData addressData)
        {
            // Fields are copied one for one, so an empty address record blanks every branch
            // address field.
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
        
        private void SetBranchRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            // Same one-for-one copy as the party and agent registration helpers.
            BranchPAN = registrationInfoData.PAN;
            BranchTIN = registrationInfoData.TIN;
            BranchGST = registrationInfoData.GST;
            BranchCST = registrationInfoData.CST;
            BranchLicenceNo = registrationInfoData.LicenceNo;
            BranchCENo = registrationInfoData.CENo;
            BranchCEDivision = registrationInfoData.CEDivision;
        }
        
        /// <summary>
        /// Three bank slots. BranchDetailsN holds bankInfoData.BranchDetailsN for the same slot
        /// number.
        /// </summary>
        private void SetBranchBankInfoData(AccountBankInfoData bankInfoData)
        {
            // Account numbers are set first, then bank names, then branch details. Each assignment
            // notifies on its own, and none has a cascade branch.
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
       
        private void SetAgentAddressData(AccountAddressData addressData)
        {
            // Fields are copied one for one. An empty agent's Id 0 record blanks every agent
            // address field.
            AgentAddress1 = addressData.Address1;
            AgentAddress2 = addressData.Address2;
            AgentAddress3 = addressData.Address3;
            AgentCity = addressData.City;
            AgentState = addressData.State;
            AgentCountry = addressData.Country;
            AgentMobileNo = addressData.MobileNo;
            AgentAltMobileNo = addressData.AltMobileNo;
            AgentPIN = addressData.PIN;
            AgentOfficeNo = addressData.OfficeNo;
            AgentResidenceNo = addressData.ResidenceNo;
            AgentContactPerson = addressData.ContactPerson;
            AgentEmail = addressData.Email;
            AgentAltEmail = addressData.AltEmail;
        }
        
        private void SetAgentRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            // Same copy as for party and branch, into the agent fields.
            AgentPAN = registrationInfoData.PAN;
            AgentTIN = registrationInfoData.TIN;
            AgentGST = registrationInfoData.GST;
            AgentCST = registrationInfoData.CST;
            AgentLicenceNo = registrationInfoData.LicenceNo;
            AgentCENo = registrationInfoData.CENo;
            AgentCEDivision = registrationInfoData.CEDivision;
        }

        /// <summary>
        /// Refreshes stock figures on every line with a product from branch, location and the
        /// selected storage bin. _bodyDataSource null means nothing is done.
        /// </summary>
        private void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            // Called from the StorageBin branch with the branch and location fields. StorageBin is
            // already a record, not null, by then.
            if (_viewModel._bodyDataSource != null)
            {
                // Nothing is refreshed unless both branch and location are real (Id > 0). The
                // lines keep their previous balances in that case.
                if (branchId > 0 && locationId > 0)
                {
                    // For sales returns only ReturnBalance is refreshed, looked up by storage bin
                    // alone; branch and location are not passed. Reserved quantities are not
                    // refreshed on this path.
                    if (_viewModel._menuItemId == Convert.ToInt32(MenuItemId.SalesRetuns))
                    {
                        // When the selected bin is the one held in EditBinId, each line's
                        // PendingRaisedQty is added on top of the looked-up figure; in any other
                        // bin the plain figure is used. Example: looked-up balance 8 and
                        // PendingRaisedQty 2 give 10 in the edit bin, 8 elsewhere. While EditBinId
                        // is still 0, a bin with Id 0 also counts as a match.
                        if (StorageBin != null && StorageBin.Id == EditBinId)
                            _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                            {
                                // Example: a looked-up return balance of 8 and PendingRaisedQty 2
                                // give 10 in the edit bin.
                                x.ReturnBalance =
                                    x.GetBarcodeProductReturnBalanceByBranchAndLocation(StorageBin.Id, x.Product) +
                                    x.PendingRaisedQty;
                                return x;
                            }).ToList();
                        else
                            _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                            {
                                x.ReturnBalance = x.GetBarcodeProductReturnBalanceByBranchAndLocation(StorageBin.Id,
                                                                                                     x.Product);
                                return x;
                            }).ToList();
                    }
                    else
                    {
                        if (StorageBin != null && StorageBin.Id == EditBinId)
                            _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                            {
                                // Unlike the returns path, the lookup takes branch, location and
                                // storage bin together.
                                x.Balance =
                                    x.GetBarcodeProductBalanceByBranchAndLocation(branchId, locationId,
                                                                                  StorageBin.Id, x.Product) +
                                    x.PendingRaisedQty;
                                return x;
                            }).ToList();
                        else
                            _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                            {
                                x.Balance = x.GetBarcodeProductBalanceByBranchAndLocation(branchId, locationId,
                                                                                         StorageBin.Id, x.Product);
                                return x;
                            }).ToList();

                        // Reserved quantities are refreshed here only when CRS is 1. With any
                        // other value ResQty is left as it is; the CRS branch of
                        // FirePropertyChanges is what zeroes it.
                        if (_viewModel._headerData.CRS == 1)
                            _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                            {
                                // Only lines with a product are queried, with the same branch,
                                // location and bin as the balance above.
                                x.ResQty = x.GetResQtyByBranchAndLocation(branchId, locationId, StorageBin.Id,
                                                                          x.Product);
                                return x;
                            }).ToList();
                    }
                }
            }
        }

        private void SetPartyWiseBillDiscounts(PartyMstData partyData)
        {
            // A null party or one with Id 0 leaves BillDiscRate unchanged rather than zeroing it.
            if (partyData != null && partyData.BaseData.Id > 0)
            {
                if (partyData.PartyBillDiscountsData.Count > 0)
                {
                    // Rows are sorted newest first, filtered to those effective on or before the
                    // date field and then to this party's rows. The date comparison includes the
                    // time of day, unlike the discount-structure passes, which compare only day
                    // parts. Example: rows effective 30 days and 5 days before the invoice give
                    // the 5-day row.
                    var modelCase1 =
                        partyData.PartyBillDiscountsData.OrderByDescending(
                            vd => vd.EffectiveFrom).Where(
                                vd => vd.EffectiveFrom <= date).Where(
                                    vd => vd.MstId.Equals(
                                        partyData.BaseData.Id));
                    var confData = modelCase1.ToList();
                    if (confData != null && confData.Count > 0)
                    {
                        // The newest qualifying row sets the footer's bill discount rate.
                        _viewModel._footerData.BillDiscRate = confData[0].BillDiscRate;
                    }
                    else
                    {
                        // No qualifying row, for example only rows effective after the invoice
                        // date, sets the rate to 0.
                        _viewModel._footerData.BillDiscRate = 0;
                    }
                }
                else
                {
                    // A party with no bill-discount rows at all also gets 0.
                    _viewModel._footerData.BillDiscRate = 0;
                }
            }
        }

        /// <summary>
        /// Currency is replaced only when the option is on, the header has a real party and the
        /// preferences hold a real currency. In every other case the current currency stays.
        /// </summary>
        public void GetPartyWiseCurrencies(AccountPreferencesData accountPreferencesdata)
        {
            // With the option off the currency stays as it is, whatever the party's preferences
            // hold.
            if (LoginUserOptions.EnablePartyWiseCurrencies)
            {
                // The party is read through _viewModel._headerData, so this works on this header
                // only while the view model holds it.
                if (_viewModel._headerData.Party != null)
                {
                    if (_viewModel._headerData.Party.Id > 0)
                    {
                        if (accountPreferencesdata.Currency != null)
                        {
                            if (accountPreferencesdata.Currency.Id > 0)
                            {
                                // Goes through the Currency setter, which refetches the exchange
                                // rate and the labels. Called from the Party branch, this runs
                                // nested inside the party cascade, before the due date is
                                // computed.
                                _viewModel._headerData.Currency = accountPreferencesdata.Currency;
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
