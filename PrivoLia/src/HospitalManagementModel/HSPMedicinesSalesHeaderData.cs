/*
 * Holds the header of a sales voucher and pushes changes in its selections out to the sales view
 * model's line rows, charges, payments and footer. The header covers party, branch, location, bin,
 * dates, currency, tax class, price list and discount structure, plus many print-ready text
 * fields. Every notifying setter stores its field and calls FirePropertyChanges. That method
 * raises PropertyChanged and then, for chosen names, swaps a null for an empty CommonMstData
 * record and runs the dependent work. The dependent work sets further properties, so one change
 * can cascade through the same method several times. Master lookups go through ListHelper and
 * MasterPropertiesHelper, discount structures come from the session-wide list, and login options
 * decide which party-wise defaults apply. The constructor takes the view model because the
 * handlers read its body, charge, payment, footer and selection lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using PrivoLia.MastersModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia.HospitalManagementModel
{
    /// <summary>
    /// Extends HSPPatientBasicInfoData with the voucher header; every notifying property declared
    /// here raises this class's PropertyChanged through FirePropertyChanges, so bindings and
    /// dependent updates share one path.
    /// </summary>
    public class HSPMedicinesSalesHeaderData : HSPPatientBasicInfoData, INotifyPropertyChanged
    {
        /// <summary>
        /// Print-ready party snapshot; it has no dependency handling of its own, unlike the Party
        /// selection below.
        /// </summary>
        private PartyDataForPrint partydata = new PartyDataForPrint();
        /// <summary>
        /// Read by the line rows when SetInclFields runs; changing it through the Inclusive
        /// property re-runs tax and inclusive fields on every row.
        /// </summary>
        private bool inclusive = false;
        /// <summary>
        /// Backing text for LastVNo; setting it only raises a notification, and no dependent update
        /// is tied to it.
        /// </summary>
        private String lastVNo = string.Empty;
        /// <summary>
        /// Overwritten in the constructor with the server date; the local-clock value here is only
        /// the default before that.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Starts at the local clock; it only follows Date when a Party is set, using the party's
        /// due days.
        /// </summary>
        private DateTime dueDate = DateTime.Now;
        /// <summary>
        /// Starts at the local clock; nothing here moves it when Date changes, and
        /// RefBillDateAsString renders it in a fixed year-month-day pattern.
        /// </summary>
        private DateTime refBillDate = DateTime.Now;
        /// <summary>
        /// Kept as plain text rather than a DateTime, so no parsing, formatting or culture handling
        /// happens in this class.
        /// </summary>
        private String invDate = string.Empty;
        /// <summary>
        /// Text companion to RefBillDate; the two are independent, so setting one never updates the
        /// other.
        /// </summary>
        private String invRefBillDate = string.Empty;
        /// <summary>
        /// Plain text with notification only; the against-invoice discount pass reads AgainstInvNo
        /// and line quantities, not this number.
        /// </summary>
        private String invRefBillNo = string.Empty;

        /// <summary>
        /// Read as a field by the balance refresh calls, so it must already hold the new record
        /// when those calls run; the Branch handler keeps it non-null by swapping null for an empty
        /// record.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        /// <summary>
        /// The branch address text fields are filled by SetBranchAddressData on every Branch
        /// change, so a value typed in by hand lasts only until the next branch selection.
        /// </summary>
        private String branchAddress1 = string.Empty;
        private String branchAddress2 = string.Empty;
        private String branchAddress3 = string.Empty;
        private String branchCity = string.Empty;
        private String branchState = string.Empty;
        private String branchCountry = string.Empty;
        private String branchPIN = string.Empty;
        private String branchMobileNo = string.Empty;
        private String branchAltMobileNo = string.Empty;
        private String branchOfficeNo = string.Empty;
        private String branchResidenceNo = string.Empty;
        private String branchContactPerson = string.Empty;
        private String branchEmail = string.Empty;
        private String branchAltEmail = string.Empty;
        /// <summary>
        /// Registration fields filled by SetBranchRegistrationInfoData from the lookup keyed by
        /// Branch.Id; an empty branch gets whatever that lookup returns for Id 0.
        /// </summary>
        private String branchPAN = string.Empty;
        private String branchTIN = string.Empty;
        private String branchGST = string.Empty;
        private String branchCST = string.Empty;
        private String branchLicenceNo = string.Empty;
        private String branchCENo = string.Empty;
        private String branchCEDivision = string.Empty;
        /// <summary>
        /// Three account, bank and branch-detail slots, each filled from the matching numbered
        /// field of the bank lookup on every Branch change.
        /// </summary>
        private String branchAccountNo1 = string.Empty;
        private String branchBankName1 = string.Empty;
        private String branchDetails1 = string.Empty;
        private String branchAccountNo2 = string.Empty;
        private String branchBankName2 = string.Empty;
        private String branchDetails2 = string.Empty;
        private String branchAccountNo3 = string.Empty;
        private String branchBankName3 = string.Empty;
        private String branchDetails3 = string.Empty;

        /// <summary>
        /// Its Id gates the balance refresh, which needs both branch and location above 0, and the
        /// StorageBin handler drops any real bin while this Id is 0.
        /// </summary>
        private CommonMstData location = new CommonMstData();
        /// <summary>
        /// Its Id is compared with EditBinId during the balance refresh and passed to every balance
        /// and reserved-quantity lookup.
        /// </summary>
        private CommonMstData storageBin = new CommonMstData();
        /// <summary>
        /// The party handler reads this field directly for Description, Group, Code and the
        /// bill-discount check, so it is already the new record by the time those reads happen.
        /// </summary>
        private CommonMstData party = new CommonMstData();
        /// <summary>
        /// Notification only; the alias never triggers the party chain, and a null stays null
        /// because no branch handles PartyAlias.
        /// </summary>
        private CommonMstData partyAlias = new CommonMstData();
        /// <summary>
        /// PartyForConfiguration and the branch, location and bin configuration records below only
        /// get a null swapped for an empty record; CurrencyForConfiguration has no branch at all,
        /// so a null stays.
        /// </summary>
        private CommonMstData partyForConfiguration = new CommonMstData();
        private CommonMstData branchForConfiguration = new CommonMstData();
        private CommonMstData currencyForConfiguration = new CommonMstData();
        private CommonMstData locationForConfiguration = new CommonMstData();
        private CommonMstData storageBinForConfiguration = new CommonMstData();
        /// <summary>
        /// Doctor and ReferenceDoctor only have the null swap; neither reaches the line rows or the
        /// footer.
        /// </summary>
        private CommonMstData doctor = new CommonMstData();
        private CommonMstData referenceDoctor = new CommonMstData();
        /// <summary>
        /// Taken from Party.Name, not from the address lookup, when the party's address is loaded.
        /// </summary>
        private String partyName = string.Empty;
        /// <summary>
        /// Main party address text; SetPartyAddressData overwrites all of it on every Party change,
        /// including with the Id 0 lookup result when the party is cleared.
        /// </summary>
        private String partyAddress1 = string.Empty;
        private String partyAddress2 = string.Empty;
        private String partyAddress3 = string.Empty;
        private String partyCity = string.Empty;
        private String partyState = string.Empty;
        private String partyCountry = string.Empty;
        private String partyPIN = string.Empty;
        private String partyMobileNo = string.Empty;
        private String partyAltMobileNo = string.Empty;
        private String partyOfficeNo = string.Empty;
        private String partyResidenceNo = string.Empty;
        private String partyContactPerson = string.Empty;
        private String partyEmail = string.Empty;
        private String partyAltEmail = string.Empty;
        /// <summary>
        /// Delivery address text, filled from the separate delivery address lookup and kept apart
        /// from the main party address.
        /// </summary>
        private String partySecAddress1 = string.Empty;
        private String partySecAddress2 = string.Empty;
        private String partySecAddress3 = string.Empty;
        private String partySecCity = string.Empty;
        private String partySecState = string.Empty;
        private String partySecCountry = string.Empty;
        private String partySecPIN = string.Empty;
        private String partySecMobileNo = string.Empty;
        private String partySecAltMobileNo = string.Empty;
        private String partySecOfficeNo = string.Empty;
        private String partySecResidenceNo = string.Empty;
        private String partySecContactPerson = string.Empty;
        private String partySecEmail = string.Empty;
        private String partySecAltEmail = string.Empty;
        /// <summary>
        /// Party registration text filled by SetPartyRegistrationInfoData on each Party change.
        /// </summary>
        private String partyPAN = string.Empty;
        private String partyTIN = string.Empty;
        private String partyGST = string.Empty;
        private String partyCST = string.Empty;
        private String partyLicenceNo = string.Empty;
        private String partyCENo = string.Empty;
        private String partyCEDivision = string.Empty;
        /// <summary>
        /// Set from the party's Group.Name during the party chain, so it reflects the group carried
        /// on the selected record itself.
        /// </summary>
        private String partyGroup = string.Empty;

        /// <summary>
        /// Public field next to the ContraAccount property; writing the field directly skips the
        /// ContraAccount handler, so the rows and the credit limit are not updated.
        /// </summary>
        public CommonMstData contraAccount = new CommonMstData();
        /// <summary>
        /// Only gets the null swap; no line row is touched when it changes.
        /// </summary>
        private CommonMstData exSalesAccount = new CommonMstData();
        /// <summary>
        /// The TaxClass handler recomputes rows for any value, but the Date handler only does so
        /// when this Id is above 0.
        /// </summary>
        private CommonMstData taxClass = new CommonMstData();
        /// <summary>
        /// The Date handler re-prices lines only while this Id is above 0, whereas the PriceList
        /// handler re-prices on any assignment.
        /// </summary>
        private CommonMstData priceList = new CommonMstData();
        /// <summary>
        /// Setting Agent fills the agent name, code, group, description, address and registration
        /// text fields.
        /// </summary>
        private CommonMstData agent = new CommonMstData();
        /// <summary>
        /// VoucherType only gets the null swap here; it has no dependent work.
        /// </summary>
        private CommonMstData voucherType = new CommonMstData();
        /// <summary>
        /// An Id above 0 is copied to every row, while Id 0 clears each row's executive to null.
        /// </summary>
        private CommonMstData executive = new CommonMstData();
        /// <summary>
        /// Division only gets the null swap; it affects nothing else in this class.
        /// </summary>
        private CommonMstData division = new CommonMstData();
        /// <summary>
        /// Gates the whole against-invoice discount pass; while false, only the general discount
        /// pass runs when DiscStructure changes.
        /// </summary>
        private bool againstInvNo = false;
        /// <summary>
        /// Invoice, copy, reference and LR text fields carry notification only; no handler branches
        /// on them.
        /// </summary>
        private String invNo = string.Empty;
        private String copyVNo = string.Empty;
        private String refBillNo = string.Empty;
        private String remarks = string.Empty;
        private String lrNo = string.Empty;
        /// <summary>
        /// Starts at the local clock; LRDateAsString renders it as year-month-day.
        /// </summary>
        private DateTime lrDate = DateTime.Now;
        private String description = string.Empty;
        /// <summary>
        /// Refreshed from contraAccount.Description in the ContraAccount handler, but only when the
        /// account was null or the body has rows.
        /// </summary>
        private String contraAccountDescription = string.Empty;
        /// <summary>
        /// No handler here sets this; it changes only through its own property.
        /// </summary>
        private Decimal contraAccountBalance = 0;
        /// <summary>
        /// Taken from the account preferences looked up by ContraAccount.Id on every ContraAccount
        /// change.
        /// </summary>
        private Decimal contraAccountCreditLimit = 0;
        /// <summary>
        /// Broker, waybill, vehicle and driver are free text with notification only.
        /// </summary>
        private String broker = string.Empty;
        private String waybill = string.Empty;
        private String vehicle = string.Empty;
        private String driver = string.Empty;
        /// <summary>
        /// Credit limit, due days and lead days are all copied from the party's preference record
        /// in the party chain, so they reset whenever Party is set again.
        /// </summary>
        private Decimal partyCreditLimit = 0;
        private int partyCreditDays = 0;
        private int partyLeadDays = 0;
        /// <summary>
        /// Comes from a separate balance lookup keyed by Party.Id rather than from the preferences
        /// record.
        /// </summary>
        private Decimal partyBalance = 0;
        /// <summary>
        /// Currency.Id is one of the three inputs to every exchange rate lookup, together with
        /// ExchangeRateType.Id and Date.
        /// </summary>
        private CommonMstData currency = new CommonMstData();
        /// <summary>
        /// Symbol and country are refreshed by GetCurrencyProperties only for a currency Id above
        /// 0, so clearing the currency keeps the old text.
        /// </summary>
        private String currencySymbol = string.Empty;
        private String currencyCountry = string.Empty;
        /// <summary>
        /// Second input to the exchange rate lookup; setting it alone re-runs that lookup.
        /// </summary>
        private CommonMstData exchangeRateType = new CommonMstData();
        /// <summary>
        /// Starts at one so that amounts convert one to one until a rate is looked up for the
        /// currency, rate type and date.
        /// </summary>
        private Decimal exchangeRate = Decimal.One;
        /// <summary>
        /// May be replaced by the party's preferred transporter when that option is on; otherwise
        /// only the null swap applies.
        /// </summary>
        private CommonMstData transporter = new CommonMstData();
        private CommonMstData transitBin = new CommonMstData();
        private CommonMstData damagedBin = new CommonMstData();
        private CommonMstData returnBin = new CommonMstData();


        /// <summary>
        /// Product and MProduct are header-level picks that only get the null swap; neither changes
        /// any line row.
        /// </summary>
        private CommonMstData product = new CommonMstData();

        private CommonMstData mProduct = new CommonMstData();

        /// <summary>
        /// ManualVoucher, Import and DeliveriesMultiple are int flags with notification only.
        /// </summary>
        private int manualVoucher = 0;
        /// <summary>
        /// MR number text with notification only.
        /// </summary>
        private String mrVNo = string.Empty;
        private int import = 0;
        private int deliveriesMultiple = 0;
        /// <summary>
        /// Pending order and pending voucher references are stored as text, including their dates,
        /// so no date conversion happens here.
        /// </summary>
        private String pendingOrderVNo = string.Empty;
        private String pendingOrderDate = string.Empty;
        private String pendingVNo = string.Empty;
        private String pendingDate = string.Empty;
        /// <summary>
        /// Free text with notification only.
        /// </summary>
        private String serialNo = string.Empty;
        /// <summary>
        /// Id 0 means no structure, which sends every line back to its own disc-rate logic; an Id
        /// above 0 is matched against the session list by MstId.
        /// </summary>
        private CommonMstData discStructure = new CommonMstData();
        /// <summary>
        /// CostCentre only gets the null swap.
        /// </summary>
        private CommonMstData costCentre = new CommonMstData();
        /// <summary>
        /// Header-level rates with notification only; the line discount logic in this class writes
        /// row DiscRate and Disc, not these.
        /// </summary>
        private decimal addlDiscRate = 0;
        private decimal discRate = 0;
        /// <summary>
        /// Text with notification only.
        /// </summary>
        private String transactedUser = string.Empty;
        /// <summary>
        /// FromDate and ToDate start at the local clock and are rendered by their AsString
        /// properties in year-month-day form.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        /// <summary>
        /// Only the value 1 turns on reserved-quantity lookups; 0 and every other value zero each
        /// line's reserved quantity when CRS is set.
        /// </summary>
        private int crs = 0;
        /// <summary>
        /// Plain int flags with notification only; the configuration copy is kept separately from
        /// the working value.
        /// </summary>
        private int nonInventory = 0;
        private int nonInventoryForConfiguration = 0;
        /// <summary>
        /// Compared with StorageBin.Id during the balance refresh; when they match, each line's
        /// PendingRaisedQty is added to its fetched balance.
        /// </summary>
        private long editBinId = 0;
        /// <summary>
        /// Int64 transaction Id with notification only.
        /// </summary>
        private long copyVNoTransId = 0;
        /// <summary>
        /// PSUser, Customer and MobileNo are text with notification only.
        /// </summary>
        private String psUser = string.Empty;
        private String customer = string.Empty;
        private String mobileNo = string.Empty;
        /// <summary>
        /// COTQ and its configuration copy are ints with notification only.
        /// </summary>
        private int cotq = 0;
        private int cotqForConfiguration = 0;
        /// <summary>
        /// Boolean flag with notification only; no handler branches on it.
        /// </summary>
        private bool notAllowLTIContent = false;
        /// <summary>
        /// Raises a notification when set; nothing in this class reads it.
        /// </summary>
        private bool afqzbv = false;
        /// <summary>
        /// Plain field with no notification; while true, a Date change does not re-price the lines
        /// from the price list.
        /// </summary>
        public bool IsImportPrinting = false;
        /// <summary>
        /// FPH and its configuration copy are set without any notification, so bindings do not see
        /// changes made through those setters.
        /// </summary>
        private int fph = 0;
        private int fphForConfiguration = 0;
        /// <summary>
        /// Agent address text filled by SetAgentAddressData from the lookup keyed by Agent.Id on
        /// every Agent change.
        /// </summary>
        private String agentAddress1 = string.Empty;
        private String agentAddress2 = string.Empty;
        private String agentAddress3 = string.Empty;
        private String agentCity = string.Empty;
        private String agentState = string.Empty;
        private String agentCountry = string.Empty;
        private String agentPIN = string.Empty;
        private String agentMobileNo = string.Empty;
        private String agentAltMobileNo = string.Empty;
        private String agentOfficeNo = string.Empty;
        private String agentResidenceNo = string.Empty;
        private String agentContactPerson = string.Empty;
        private String agentEmail = string.Empty;
        private String agentAltEmail = string.Empty;
        /// <summary>
        /// Agent registration text filled by SetAgentRegistrationInfoData on every Agent change.
        /// </summary>
        private String agentPAN = string.Empty;
        private String agentTIN = string.Empty;
        private String agentGST = string.Empty;
        private String agentCST = string.Empty;
        private String agentLicenceNo = string.Empty;
        private String agentCENo = string.Empty;
        private String agentCEDivision = string.Empty;
        /// <summary>
        /// Name, code and description come straight from the Agent record, while the group is the
        /// name of the record found by Agent.ParentId.
        /// </summary>
        private String agentName = string.Empty;
        private String agentGroup = string.Empty;
        private String agentCode = string.Empty;
        private String agentDescription = string.Empty;
        /// <summary>
        /// IsCashBill and its configuration copy are int flags with notification only.
        /// </summary>
        private int isCashBill = 0;
        private int isCashBillForConfiguration = 0;
        /// <summary>
        /// Both cash bill account records get the null swap but have no other dependent work.
        /// </summary>
        private CommonMstData cashBillAccount = new CommonMstData();
        private CommonMstData cashBillAccForConfig = new CommonMstData();
        /// <summary>
        /// Old and new sale rates carry notification only; nothing here compares or applies them.
        /// </summary>
        private Decimal oldSaleRate = 0;
        private Decimal newSaleRate = 0;
        /// <summary>
        /// OTP, user name and product name hold values with notification only.
        /// </summary>
        private int otp = 0;
        private string userName = String.Empty;
        private string productName = String.Empty;
        /// <summary>
        /// Only gets the null swap; the working TaxClass is a separate record.
        /// </summary>
        private CommonMstData taxClassForConfiguration = new CommonMstData();
        private CommonMstData agentForConfiguration = new CommonMstData();
        /// <summary>
        /// Int flags with notification only; no handler branches on them.
        /// </summary>
        private int vMSR = 0;
        private int fBRCVNo = 0;
        private int fmir = 0;
        /// <summary>
        /// Copied from party.Code during the party chain.
        /// </summary>
        private String partyCode = String.Empty;
        /// <summary>
        /// The party chain writes this field directly, so no PartyBillDiscRate notification comes
        /// from that path.
        /// </summary>
        private decimal partyBillDiscRate = 0;
        /// <summary>
        /// Int flag with notification only.
        /// </summary>
        private int isBCDBCV = 0;
        /// <summary>
        /// Boolean flag with notification only.
        /// </summary>
        private bool fIFO = false;
        /// <summary>
        /// Int flag with notification only.
        /// </summary>
        private int isZRA = 0;
        /// <summary>
        /// Starts at the local clock; DeliveryDateAsyyyyMMdd renders it as year-month-day.
        /// </summary>
        private DateTime deliveryDate = DateTime.Now;
        /// <summary>
        /// Only gets the null swap, so readers see an empty record rather than null.
        /// </summary>
        private CommonMstData patient = new CommonMstData();
        /// <summary>
        /// Cash and card accounts have no branch in FirePropertyChanges, so a null assigned to
        /// either stays null.
        /// </summary>
        private CommonMstData cashAccount = new CommonMstData();
        private CommonMstData cardAccount = new CommonMstData();
        /// <summary>
        /// Int64 with notification only.
        /// </summary>
        private long holdedAgainstTransId = 0;
        /// <summary>
        /// TotalPay and CardChecked are ints with notification only.
        /// </summary>
        private int totalPay = 0;
        private int cardChecked = 0;
        /// <summary>
        /// Boolean with notification only.
        /// </summary>
        private bool isCreditBill = false;
        /// <summary>
        /// Ends the FromDate and ToDate pair; nothing here checks that ToDate is on or after
        /// FromDate.
        /// </summary>
        private DateTime toDate = DateTime.Now;
        /// <summary>
        /// Voucher series and number carry notification only; VoucherSeriesNo is a separate
        /// auto-property with none.
        /// </summary>
        private string voucherSeries = String.Empty;
        private int voucherNo = 0;

        /// <summary>
        /// Starting with an empty delegate means the handler list is never null here, so the
        /// dependency logic below runs even when no view has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Used for the server date, the exchange rate lookups and the agent parent lookup; it must
        /// exist before the constructor reads the date.
        /// </summary>
        ListHelper lh = null;
        /// <summary>
        /// Gives the handlers access to the body, charge and payment rows, the footer and the
        /// selection lists; every dependent update goes through it.
        /// </summary>
        HSPMedicinesSalesViewModel _viewModel = null;
        /// <summary>
        /// Serves every master lookup used here: address, delivery address, registration, bank,
        /// account preferences, product preferences and account balance.
        /// </summary>
        MasterPropertiesHelper _mph = null;

        #region Constructor
        /// <summary>
        /// Holds the sales view model for the dependency handlers, which read its body, charge,
        /// payment and footer data, so the view model passed in is expected to be non-null.
        /// </summary>
        public HSPMedicinesSalesHeaderData(HSPMedicinesSalesViewModel viewModel)
        {
            // Created first because the server-date read at the end of the constructor uses it.
            lh = new ListHelper();
            _viewModel = viewModel;
            // Must be set before any handler runs, since the Party, Branch, Agent and
            // ContraAccount branches call it for their lookups.
            _mph = new MasterPropertiesHelper();
            // Writes the field rather than the Date property, so the Date handler, which touches
            // the view model's rows, does not run during construction.
            this.date = lh.GetServerDate();
        }
        #endregion Constructor

        #region Private Helper Functions
        /// <summary>
        /// Raises PropertyChanged for the given name, then runs the dependent updates for that
        /// property. Listeners see the new value before the dependents change. Several branches
        /// replace a null with an empty CommonMstData through the property setter; that re-enters
        /// this method for the same name, so the rest of that branch runs once for the replacement
        /// and again when control returns to the outer call.
        /// </summary>
        private void FirePropertyChanges(String propertyName)
        {
            // No setter compares the old and new value, so assigning the same record or number
            // again still runs the whole dependent branch, lookups included.
            if (PropertyChanged != null)
            {
                // Empty or null names raise nothing and trigger no dependent work.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // A branch change refreshes line stock balances first, then loads the branch
                    // address, registration and bank details for printing.
                    if (propertyName == "Branch")
                    {
                        // Changing Branch keeps the current Location, even one picked under
                        // another branch, and the balance refresh pairs the new branch Id with it;
                        // a branch of Id 0 leaves balances as they were.
                        if (Branch == null)
                        {
                            // Going through the setter re-enters this method with the empty
                            // record, so the balance refresh and master lookups also run for Id 0.
                            Branch = new CommonMstData();
                        }

                        // Branch is non-null by this point because of the replacement above.
                        if (Branch != null)
                        {
                            //dependency
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                        }

                        // All three lookups use the branch Id; with Id 0 the returned records
                        // decide what the branch fields show.
                        AccountAddressData accountAddressData = _mph.GetMstAddressDataByGivenId(Branch.Id);
                        // Registration and bank details are looked up by the same branch Id as the
                        // address, so all three describe the same record.
                        AccountRegistrationInfoData accountRegistrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Branch.Id);
                        AccountBankInfoData accountBankInfoData = _mph.GetMstBankInfoDataByGivenId(Branch.Id);

                        // Each helper below sets print fields whose names have no branch here, so
                        // they only raise notifications.
                        SetBranchAddressData(accountAddressData);
                        SetBranchRegistrationInfoData(accountRegistrationInfoData);
                        SetBranchBankInfoData(accountBankInfoData);
                    }
                    else if (propertyName == "Location")
                    {
                        // A location is only kept when a branch is chosen; the stock balance
                        // refresh runs after that check.
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }

                        // A location with no branch is dropped: setting null re-enters this method
                        // and replaces it with an empty record, so Location ends with Id 0
                        // whenever Branch.Id is 0.
                        if (Branch.Id == 0)
                        {
                            // Only a real location is dropped; an empty one needs no change and
                            // skips the re-entry.
                            if (Location.Id > 0)
                            {
                                Location = null;
                            }
                        }

                        // Non-null here because both paths above end with a record in place.
                        if (Location != null)
                        {
                            //dependency
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                        }
                    }
                    else if (propertyName == "Product")
                    {
                        // The header product does not touch the line rows; only the null swap
                        // happens.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }
                    else if (propertyName == "MProduct")
                    {
                        if (MProduct == null)
                        {
                            MProduct = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Patient")
                    {
                        if (Patient == null)
                        {
                            Patient = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        // A party change drives credit data, currencies, due date, price list,
                        // discount structure, executive, agent, transporter, bill discount and
                        // addresses, in that order. Later steps read values set by earlier ones,
                        // so keep the order.
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }

                        // Fetched for Party.Id even when the Id is 0; whatever comes back for 0
                        // still feeds the due date and the party-wise defaults below.
                        AccountPreferencesData accountPreferencesdata = _mph.GetMstAccountPreferencesDataByGivenId(Party.Id);

                        if (Party != null)
                        {
                            // credit limit & balance
                            Description = party.Description;
                            PartyCreditLimit = accountPreferencesdata.CreditLimit;
                            PartyCreditDays = accountPreferencesdata.DueDays;
                            PartyLeadDays = accountPreferencesdata.LeadDays;
                            // Reads Group from the party record itself; the lookup by Id is used
                            // for other values, not for the group.
                            PartyGroup = party.Group.Name;
                            // Balance comes from a separate lookup, not from the preferences
                            // record.
                            PartyBalance = _mph.GetAccountBalanceData(Party.Id);
                            // party wise currencies
                            GetPartyWiseCurrencies(accountPreferencesdata);
                            // party wise disc rates
                            PartyCode = party.Code;
                            // Written to the field, so no PartyBillDiscRate notification is
                            // raised; the view model call below runs with the new value already in
                            // place.
                            partyBillDiscRate = accountPreferencesdata.BillDiscRate;
                            // Runs after partyBillDiscRate holds the new value, so the view
                            // model's party discount logic reads the current party's rate.
                            _viewModel.PartyDiscRateWithProductType();
                        }
                        // Due date counts from the bill date. Example: with 30 due days the due
                        // date lands 30 days after Date; 0 or fewer due days keeps DueDate equal
                        // to Date.
                        if (accountPreferencesdata.DueDays > 0)
                        {
                            DueDate = this.date.AddDays(accountPreferencesdata.DueDays);
                        }
                        else
                        {
                            DueDate = this.date;
                        }

                        // party wise price list
                        if (LoginUserOptions.EnablePartyWisePriceListInSales)
                        {
                            // Matches by Id in the view model's list, so the header holds that
                            // list's own record; no match sets null, which the PriceList handler
                            // swaps for an empty record and still re-prices every row.
                            List<CommonMstData> commonDataList = _viewModel.PriceListList.Where(x => x.Id.Equals(accountPreferencesdata.PriceList.Id)).ToList();
                            if (commonDataList != null && commonDataList.Count > 0)
                            {
                                PriceList = commonDataList[0];
                            }
                            else
                            {
                                PriceList = null;
                            }
                        }

                        // party wise disc structures
                        if (LoginUserOptions.EnablePartyWiseDiscStructuresInSales)
                        {
                            // No match sets null, which becomes an empty structure through
                            // re-entry, so every line falls back to its own disc-rate logic.
                            List<CommonMstData> commonDataList = _viewModel.DiscStructureList.Where(x => x.Id.Equals(accountPreferencesdata.DiscStructure.Id)).ToList();
                            if (commonDataList != null && commonDataList.Count > 0)
                            {
                                DiscStructure = commonDataList[0];
                            }
                            else
                            {
                                DiscStructure = null;
                            }
                        }

                        // Runs after the price list and discount structure have settled, so each
                        // row applies the party discount on top of the rates they set.
                        if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            foreach (var row in _viewModel._bodyDataSource)
                            {
                                row.AssingPartyDiscRateWithProductType();
                            }
                        }

                        // party wise executives
                        if (LoginUserOptions.EnablePartyWiseExecutivesInSales)
                        {
                            // No match clears the executive, and the Executive handler then sets
                            // each row's executive to null.
                            List<CommonMstData> commonDataList = _viewModel.ExecutiveList.Where(x => x.Id.Equals(accountPreferencesdata.Executive.Id)).ToList();
                            if (commonDataList != null && commonDataList.Count > 0)
                            {
                                Executive = commonDataList[0];
                            }
                            else
                            {
                                Executive = null;
                            }
                        }

                        // party wise agents
                        if (LoginUserOptions.EnablePartyWiseAgentsInSales)
                        {
                            // Setting Agent reloads all agent print fields; no match gives an
                            // empty agent whose lookups use Id 0.
                            List<CommonMstData> commonDataList = _viewModel.AgentList.Where(x => x.Id.Equals(accountPreferencesdata.Agent.Id)).ToList();
                            if (commonDataList != null && commonDataList.Count > 0)
                            {
                                Agent = commonDataList[0];
                            }
                            else
                            {
                                Agent = null;
                            }
                        }

                        // party wise transporters
                        if (LoginUserOptions.EnablePartyWiseTransportersInSales)
                        {
                            // Setting Transporter only swaps a null; the transporter drives
                            // nothing else here.
                            List<CommonMstData> commonDataList = _viewModel.TransporterList.Where(x => x.Id.Equals(accountPreferencesdata.Transporter.Id)).ToList();
                            if (commonDataList != null && commonDataList.Count > 0)
                            {
                                Transporter = commonDataList[0];
                            }
                            else
                            {
                                Transporter = null;
                            }
                        }

                        // The party preference sets the footer bill discount first; with no party
                        // selected, Id 0, the configured default overrides it.
                        if (LoginUserOptions.EnablePartyWiseBillDiscounts)
                        {
                            // Writes the footer rate directly, skipping PartyBillDiscRate; the
                            // party-wise line discount above uses the separate header field.
                            if (accountPreferencesdata != null) _viewModel._footerData.BillDiscRate = accountPreferencesdata.BillDiscRate;
                            if (party.Id == 0)
                                _viewModel._footerData.BillDiscRate = _viewModel._footerData.BillDiscRateConfigDefaultValue;
                        }

                        // Addresses are loaded last, after the preference-driven updates, and
                        // always by Party.Id.
                        AccountAddressData accountAddressData = _mph.GetMstAddressDataByGivenId(Party.Id);
                        // The delivery address fills the PartySec fields, kept apart from the main
                        // address.
                        AccountAddressData accountDeliveryAddressData = _mph.GetMstDeliveryAddressDataByGivenId(Party.Id);
                        AccountRegistrationInfoData accountRegistrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Party.Id);

                        SetPartyAddressData(accountAddressData);
                        SetPartyDeliveryAddressData(accountDeliveryAddressData);
                        SetPartyRegistrationInfoData(accountRegistrationInfoData);
                    }
                    else if (propertyName == "PartyForConfiguration")
                    {
                        if (PartyForConfiguration == null)
                        {
                            PartyForConfiguration = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CashBillAccount")
                    {
                        if (CashBillAccount == null)
                        {
                            CashBillAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CashBillAccForConfig")
                    {
                        if (CashBillAccForConfig == null)
                        {
                            CashBillAccForConfig = new CommonMstData();
                        }
                    }
                    else if (propertyName == "BranchForConfiguration")
                    {
                        if (BranchForConfiguration == null)
                        {
                            BranchForConfiguration = new CommonMstData();
                        }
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
                    else if (propertyName == "Doctor")
                    {
                        if (Doctor == null)
                        {
                            Doctor = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ReferenceDoctor")
                    {
                        if (ReferenceDoctor == null)
                        {
                            ReferenceDoctor = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        // A cleared account becomes an empty record whose Id 0 still feeds the
                        // credit limit lookup at the end of this branch.
                        if (ContraAccount == null)
                        {
                            ContraAccount = new CommonMstData();
                            ContraAccountDescription = contraAccount.Description;
                        }

                        // With no rows the description refresh inside this block is skipped, so
                        // ContraAccountDescription is set only when the account was null or rows
                        // exist.
                        if (_viewModel._bodyDataSource.Count > 0)
                        {
                            // Always non-null by this point because the null swap above has run.
                            if (ContraAccount != null)
                            {
                                ContraAccountDescription = contraAccount.Description;
                                // With product-wise sales accounts each row takes the preferences
                                // looked up by its own Product.Id; otherwise every row gets
                                // the header contra account itself.
                                if (LoginUserOptions.EnableProductWiseSalesAccounts)
                                {
                                    // Select is lazy; the ToList call is what runs the lambda on
                                    // each row, so removing it would leave the rows unchanged. The
                                    // same holds for every Select(...).ToList() in this class.
                                    _viewModel._bodyDataSource.Select(x => { x.SetSalesAccountWhenProductChanged(_mph.GetMstPreferencesDataByGivenId(x.Product.Id)); return x; }).ToList();
                                }
                                else
                                {
                                    // Every row receives the header's contra account, replacing
                                    // any account a row had.
                                    _viewModel._bodyDataSource.Select(x => { x.ContraAccount = contraAccount; return x; }).ToList();
                                }
                            }
                        }

                        // Credit limit follows the account's preferences, including for the empty
                        // record when the account was cleared.
                        AccountPreferencesData accountPreferencesdata = _mph.GetMstAccountPreferencesDataByGivenId(ContraAccount.Id);
                        // Overwritten on each ContraAccount change, even when the body has no
                        // rows.
                        ContraAccountCreditLimit = accountPreferencesdata.CreditLimit;
                    }
                    else if (propertyName == "ExSalesAccount")
                    {
                        if (ExSalesAccount == null)
                        {
                            // Only the null swap applies; ExSalesAccount drives nothing else here.
                            ExSalesAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "DiscStructure")
                    {
                        // A cleared structure is replaced through the setter; the re-entry then
                        // finds Id 0 and resets each line through SetDiscRateInDiscStructure.
                        if (DiscStructure == null)
                        {
                            DiscStructure = new CommonMstData();
                        }
                        else
                        {
                            // The general pass runs before the against-invoice pass, so for lines
                            // with an invoice quantity the second pass has the last word.
                            GetDiscRateUsingDiscStructureProperties();
                            GetDiscRateUsingDiscStructurePropertiesForAgainestInVoice();
                        }
                    }
                    else if (propertyName.Equals("StorageBin"))
                    {
                        // Runs before the location check, so the check below always sees a record.
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }

                        // With no location, a chosen bin is dropped and replaced by an empty
                        // record through re-entry.
                        if (Location.Id == 0)
                        {
                            if (StorageBin.Id > 0)
                            {
                                StorageBin = null;
                            }
                        }

                        //dependency
                        SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                    }
                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }
                        // Each row recalculates its tax rates and then its inclusive fields, which
                        // use those rates, so keep that order.
                        if (TaxClass != null && _viewModel._bodyDataSource != null)
                        {
                            _viewModel._bodyDataSource.Select(x => { x.SetTaxRates(); x.SetInclFields(); return x; }).ToList();
                        }

                        // Charges and deductions take the same tax class, then the summary is
                        // rebuilt from them.
                        if (_viewModel._chargesDeductionDataSource != null)
                        {
                            _viewModel._chargesDeductionDataSource.Select(x => { x.TaxClass = TaxClass; return x; }).ToList();
                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                    else if (propertyName == "Date")
                    {
                        // Lines are re-priced only for a real price list, Id above 0, and not
                        // while IsImportPrinting is set.
                        if (PriceList != null && PriceList.Id > 0 && _viewModel._bodyDataSource != null && !IsImportPrinting)
                        {
                            _viewModel._bodyDataSource.Select(x => { x.SetRateMRPAndDiscRateByChangeOfProductOrUnit(); return x; }).ToList();
                        }
                        // Unlike the TaxClass handler, this one requires an Id above 0, so an
                        // empty tax class leaves the rows alone on a date change.
                        if (TaxClass != null && TaxClass.Id > 0 && _viewModel._bodyDataSource != null)
                        {
                            _viewModel._bodyDataSource.Select(x => { x.SetTaxRates(); x.SetInclFields(); return x; }).ToList();
                        }

                        // Setting ExchangeRate fires its own handler, so lines, charges and
                        // payments are refreshed for the new rate before the charges below receive
                        // the new date.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);

                        if (_viewModel._chargesDeductionDataSource != null)
                        {
                            // Charges take the new date, then the summary is rebuilt.
                            _viewModel._chargesDeductionDataSource.Select(x => { x.Date = Date; return x; }).ToList();
                            // Runs after every charge carries the new date, so the summary
                            // reflects all of them.
                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }

                        // Non-null here; an empty price list still re-prices every row.
                        if (PriceList != null && _viewModel._bodyDataSource != null)
                        {
                            _viewModel._bodyDataSource.Select(x => { x.SetRateMRPAndDiscRateByChangeOfProductOrUnit(); return x; }).ToList();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                        // The exchange rate is looked up before the symbol and country are
                        // refreshed; a rate above 0 then refreshes every dependent amount.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                        GetCurrencyProperties();
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        if (ExchangeRateType == null)
                        {
                            ExchangeRateType = new CommonMstData();
                        }
                        // Same lookup as for Currency and Date; all three inputs come from the
                        // header's current values.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }

                        // The agent group is the name of the agent's parent record, not a field of
                        // the agent itself.
                        AgentName = Agent.Name;
                        // A parent Id of 0 or one with no record still goes through
                        // GetCommonMstData, and its returned Name becomes the group text.
                        AgentGroup = lh.GetCommonMstData(Agent.ParentId).Name;
                        AgentCode = Agent.Code;
                        AgentDescription = Agent.Description;

                        // Address and registration are both keyed by Agent.Id, so clearing the
                        // agent loads whatever the lookups give for Id 0.
                        AccountAddressData accountAddressData = _mph.GetMstAddressDataByGivenId(Agent.Id);
                        AccountRegistrationInfoData accountRegistrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Agent.Id);

                        SetAgentAddressData(accountAddressData);
                        SetAgentRegistrationInfoData(accountRegistrationInfoData);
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

                        // Rows with a real executive get the header record itself; an empty
                        // executive, Id 0, clears the executive on every row.
                        if (Executive.Id > 0)
                        {
                            _viewModel._bodyDataSource.Select(x => { x.Executive = Executive; return x; }).ToList();
                        }
                        else
                        {
                            _viewModel._bodyDataSource.Select(x => { x.Executive = null; return x; }).ToList();
                        }
                    }
                    else if (propertyName == "Inclusive")
                    {
                        // Switching between inclusive and exclusive pricing recomputes every row's
                        // tax rates and inclusive fields.
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            // Inclusive is read inside each row's SetInclFields, so the field must
                            // hold the new value before this runs, which the setter guarantees.
                            _viewModel._bodyDataSource.Select(x => { x.SetTaxRates(); x.SetInclFields(); return x; }).ToList();
                        }
                    }
                    else if (propertyName == "Division")
                    {
                        if (Division == null)
                        {
                            // Only the null swap applies; Division drives nothing else here.
                            Division = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ExchangeRate")
                    {
                        // A rate of zero or below leaves lines, charges, payments and totals as
                        // they were.
                        if (ExchangeRate > Decimal.Zero)
                        {
                            // Only lines with a product and a quantity above 0 re-raise Rate, so
                            // whatever each line derives from its rate is refreshed with the new
                            // exchange rate.
                            _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.Qty > Decimal.Zero).Select(y => { y.FirePropertyChanged("Rate"); return y; }).ToList();
                            // Every charge row takes the new rate, then only rows with a charge or
                            // deduction above zero re-raise that amount.
                            _viewModel._chargesDeductionDataSource.Select(x => { x.ExchangeRate = ExchangeRate; return x; }).ToList();
                            // Charges and deductions are re-raised separately, so a row holding
                            // both refreshes each amount.
                            _viewModel._chargesDeductionDataSource.Where(x => x.Charges > Decimal.Zero).Select(y => { y.FirePropertyChanged("Charges"); return y; }).ToList();
                            _viewModel._chargesDeductionDataSource.Where(x => x.Deductions > Decimal.Zero).Select(y => { y.FirePropertyChanged("Deductions"); return y; }).ToList();
                            // Only payments above zero are refreshed; zero-amount payment rows
                            // keep whatever they derived before.
                            _viewModel._paymentsDataSource.Where(x => x.Amount > Decimal.Zero).Select(y => { y.FirePropertyChanged("Amount"); return y; }).ToList();
                            // Footer and charge summary are rebuilt last, after all rows carry the
                            // new rate.
                            _viewModel.UpdateFooterData();
                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                    else if (propertyName == "CRS")
                    {
                        // With CRS equal to 1 each product line gets its reserved quantity for the
                        // current branch, location and bin; any other value sets reserved quantity
                        // to zero.
                        if (_viewModel._bodyDataSource != null)
                        {
                            // Reads CRS through the view model's header object, while the branch,
                            // location and bin Ids below come from this instance.
                            if (_viewModel._headerData.CRS == 1)
                                _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                                {
                                    // Reserved quantity is fetched with the current StorageBin Id,
                                    // even when no bin is chosen and the Id is 0.
                                    x.ResQty = x.GetResQtyByBranchAndLocation(Branch.Id, Location.Id, StorageBin.Id, x.Product); return x;
                                }).ToList();
                            else
                                _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x => { x.ResQty = Decimal.Zero; return x; }).ToList();
                        }
                    }
                    else if (propertyName == "TaxClassForConfiguration")
                    {
                        if (TaxClassForConfiguration == null)
                        {
                            TaxClassForConfiguration = new CommonMstData();
                        }
                    }
                    else if (propertyName == "AgentForConfiguration")
                    {
                        if (AgentForConfiguration == null)
                        {
                            AgentForConfiguration = new CommonMstData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the selected discount structure to each line with a product and a quantity above
        /// 0. Does nothing when the option is off or the session holds no structures. The QtyBase
        /// of the structure's first entry decides the mode for the whole structure.
        /// </summary>
        public void GetDiscRateUsingDiscStructureProperties()
        {
            // Both the option and a non-empty session list are required; otherwise line discounts
            // stay exactly as they were.
            if (LoginUserOptions.EnableDiscStructureInSales)
            {
                if (LoginUserSession._discStructureMstDataList != null && LoginUserSession._discStructureMstDataList.Count > 0)
                {
                    // Id 0 means no structure: every row, whatever its product or quantity, goes
                    // back to SetDiscRateInDiscStructure.
                    if (DiscStructure.Id > 0)
                    {
                        // Collects every entry of the chosen structure by MstId; the mode and the
                        // per-line picks all come from this list.
                        var list = LoginUserSession._discStructureMstDataList.Where(x => x.MstId.Equals(DiscStructure.Id)).ToList();
                        if (list != null && list.Count > 0)
                        {
                            // QtyBase 0 means the date and item decide alone, with no quantity
                            // slab.
                            if (list[0].QtyBase == 0)
                            {
                                // Qty Base Not Required
                                foreach (var data in _viewModel._bodyDataSource)
                                {
                                    // Lines without a product or with zero quantity keep their
                                    // discount untouched in both modes.
                                    if (data.Product.Id > 0 && data.Qty > 0)
                                    {
                                        // Picks the newest entry effective on or before the bill
                                        // date whose item is the line's product or that product's
                                        // parent.
                                        var x = list.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date).Where(rd => rd.ItemId.Equals(data.Product.Id) || rd.ItemId.Equals(data.Product.ParentId));
                                        // Where returns a sequence rather than null, so the count
                                        // check after ToList is what decides whether an entry
                                        // matched.
                                        if (x != null)
                                        {
                                            var discQtyBaseList = x.ToList<DiscStructureMstData>();
                                            if (discQtyBaseList != null && discQtyBaseList.Count > 0)
                                            {
                                                // A percentage rate wins; only when it is 0 does the
                                                // per-quantity discount apply, and any existing
                                                // percentage on the line is cleared first so the two
                                                // do not stack.
                                                if (discQtyBaseList[0].DiscRate > 0)
                                                    data.DiscRate = discQtyBaseList[0].DiscRate;
                                                else
                                                {
                                                    // Only a positive line rate is cleared, so a zero
                                                    // rate is left as it is before the per-quantity
                                                    // discount is written.
                                                    if (data.DiscRate > 0)
                                                    {
                                                        data.DiscRate = 0;
                                                    }
                                                    // Example: DiscPerQty 2, Qty 5 and Rate 50 give Disc
                                                    // 10 and RateMinusDiscPerQty 48.
                                                    data.Disc = discQtyBaseList[0].DiscPerQty * data.Qty;
                                                    data.RateMinusDiscPerQty = data.Rate - discQtyBaseList[0].DiscPerQty;
                                                }
                                            }
                                            else
                                            {
                                                // No entry for this product on this date: the line
                                                // falls back to its own disc-rate logic.
                                                data.SetDiscRateInDiscStructure();
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Any QtyBase other than 0 takes this slab path here, while the
                                // against-invoice pass acts only on exactly 1.
                                foreach (var data in _viewModel._bodyDataSource)
                                {
                                    // The slab filter below needs a positive quantity, so lines
                                    // with zero quantity never reach it.
                                    if (data.Product.Id > 0 && data.Qty > 0)
                                    {
                                        // The second OrderByDescending becomes the main sort key
                                        // and, because LINQ sorting is stable, EffectiveFrom only
                                        // breaks ties. Example: slabs at 10 and 50, line quantity
                                        // 30, picks the 10 slab; between two 10 slabs, the later
                                        // effective one wins. Slabs above the line quantity never
                                        // qualify.
                                        var x = list.OrderByDescending(rd => rd.EffectiveFrom).OrderByDescending(rd => rd.Qty).Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date).Where(rd => rd.Qty <= data.Qty).Where(rd => rd.ItemId.Equals(data.Product.Id) || rd.ItemId.Equals(data.Product.ParentId));
                                        if (x != null)
                                        {
                                            var discQtyBaseList = x.ToList<DiscStructureMstData>();
                                            // Example: slabs at 10 with DiscRate 5 and at 50 with
                                            // DiscRate 8; quantity 60 gets 8, quantity 30 gets 5,
                                            // and quantity 5 matches no slab and falls back.
                                            if (discQtyBaseList != null && discQtyBaseList.Count > 0)
                                            {
                                                if (discQtyBaseList[0].DiscRate > 0)
                                                    data.DiscRate = discQtyBaseList[0].DiscRate;
                                                else
                                                {
                                                    if (data.DiscRate > 0)
                                                    {
                                                        data.DiscRate = 0;
                                                    }
                                                    // Same per-quantity arithmetic as the quantity-free
                                                    // mode, applied to the chosen slab.
                                                    data.Disc = discQtyBaseList[0].DiscPerQty * data.Qty;
                                                    data.RateMinusDiscPerQty = data.Rate - discQtyBaseList[0].DiscPerQty;
                                                }
                                            }
                                            else
                                            {
                                                // No slab at or below the line quantity, or none yet
                                                // effective, sends the line back to its own
                                                // disc-rate logic.
                                                data.SetDiscRateInDiscStructure();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        _viewModel._bodyDataSource.Select(x => { x.SetDiscRateInDiscStructure(); return x; }).ToList();
                    }
                }
            }
        }

        /// <summary>
        /// Re-applies a quantity-based structure to lines carried from an invoice, those with
        /// InvQty above 0, when the bill is against an invoice number. Only a QtyBase of exactly 1
        /// is handled. Lines with no matching slab keep whatever the general pass gave them, since
        /// this pass has no fallback.
        /// </summary>
        public void GetDiscRateUsingDiscStructurePropertiesForAgainestInVoice()
        {
            // The whole pass is skipped unless AgainstInvNo is true, whatever the options and
            // structure say.
            if (AgainstInvNo)
            {
                if (LoginUserOptions.EnableDiscStructureInSales)
                {
                    if (LoginUserSession._discStructureMstDataList != null && LoginUserSession._discStructureMstDataList.Count > 0)
                    {
                        // An empty structure does nothing here, unlike the general pass, which
                        // resets every line.
                        if (DiscStructure.Id > 0)
                        {
                            var list = LoginUserSession._discStructureMstDataList.Where(x => x.MstId.Equals(DiscStructure.Id)).ToList();
                            if (list != null && list.Count > 0)
                            {
                                // A structure without quantity slabs leaves invoice lines as the
                                // general pass set them.
                                if (list[0].QtyBase == 1)
                                {
                                    // Qty Base Required
                                    foreach (var data in _viewModel._bodyDataSource)
                                    {
                                        // InvQty above zero picks the lines carried from the
                                        // invoice; other lines are not visited.
                                        if (data.Product.Id > 0 && data.Qty > 0 && data.InvQty > Decimal.Zero)
                                        {
                                            // Same slab selection as the general pass: the largest
                                            // slab at or below the line quantity, with the later
                                            // effective entry winning ties, effective by the bill
                                            // date.
                                            var x = list.OrderByDescending(rd => rd.EffectiveFrom).OrderByDescending(rd => rd.Qty).Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date).Where(rd => rd.Qty <= data.Qty).Where(rd => rd.ItemId.Equals(data.Product.Id) || rd.ItemId.Equals(data.Product.ParentId));
                                            if (x != null)
                                            {
                                                var discQtyBaseList = x.ToList<DiscStructureMstData>();
                                                if (discQtyBaseList != null && discQtyBaseList.Count > 0)
                                                {
                                                    if (discQtyBaseList[0].DiscRate > 0)
                                                        data.DiscRate = discQtyBaseList[0].DiscRate;
                                                    else
                                                    {
                                                        if (data.DiscRate > 0)
                                                        {
                                                            data.DiscRate = 0;
                                                        }
                                                        data.Disc = discQtyBaseList[0].DiscPerQty * data.Qty;
                                                        data.RateMinusDiscPerQty = data.Rate - discQtyBaseList[0].DiscPerQty;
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
        /// Fills CurrencyCountry and CurrencySymbol from the currency row for the current
        /// Currency.Id; the Currency handler calls it after the exchange rate lookup, and other
        /// callers can use it too.
        /// </summary>
        public void GetCurrencyProperties()
        {
            // Id 0 leaves the symbol and country unchanged; a missing row from the lookup does the
            // same.
            if (Currency.Id > 0)
            {
                // This local helper hides the lh field for the rest of the method; the lookup
                // itself only needs the Id.
                ListHelper lh = new ListHelper();
                DataRow dataRow = lh.GetCurrencyProperties(Currency.Id);
                if (dataRow != null)
                {
                    // A database null in either column gives an empty string through ToString, so
                    // the text never becomes null from this path.
                    CurrencyCountry = dataRow["CurrencyCountry"].ToString();
                    CurrencySymbol = dataRow["CurrencySymbol"].ToString();
                }
            }
        }

        /// <summary>
        /// Each assignment raises its own change notification. PartyName comes from the selected
        /// record, the rest from the address lookup.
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
        /// The delivery address goes to the PartySec fields, not to the main party fields.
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
        /// Every assignment raises its own notification; none of these names has a dependent
        /// branch.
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
        /// Mirrors the party address copy but has no name field; the branch name stays on the
        /// Branch record.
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
        /// Same field set as the party registration copy, written to the branch print fields.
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
        /// Copies the three numbered slots one for one: account number, bank name and branch
        /// details for slots 1 to 3.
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

        /// <summary>
        /// Same address field set as the branch and party copies, written to the agent print
        /// fields.
        /// </summary>
        private void SetAgentAddressData(AccountAddressData addressData)
        {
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

        /// <summary>
        /// Registration copy for the agent, the last step of the Agent branch.
        /// </summary>
        private void SetAgentRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            AgentPAN = registrationInfoData.PAN;
            AgentTIN = registrationInfoData.TIN;
            AgentGST = registrationInfoData.GST;
            AgentCST = registrationInfoData.CST;
            AgentLicenceNo = registrationInfoData.LicenceNo;
            AgentCENo = registrationInfoData.CENo;
            AgentCEDivision = registrationInfoData.CEDivision;
        }

        /// <summary>
        /// Recomputes stock balance for each product line at the given branch and location and the
        /// current StorageBin. If either Id is 0 the balances are left as they were, not cleared.
        /// </summary>
        private void SetBodyProductBalanceByChangeOfBranchOrLocation(Int64 branchId, Int64 locationId)
        {
            if (_viewModel._bodyDataSource != null)
            {
                if (branchId > 0 && locationId > 0)
                {
                    // With RMA enabled the barcode-level balance is used, and reserved quantity is
                    // not touched in that path.
                    if (LoginUserOptions.EnableRMA)
                    {
                        // When the bin is the one recorded as EditBinId, each line's
                        // PendingRaisedQty is added to the fetched balance. Example: fetched 10,
                        // pending 3, balance 13. Both start at 0, so with no bin chosen the
                        // pending quantity is added as well.
                        if (StorageBin.Id == EditBinId)
                            _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x => { x.Balance = x.GetBarcodeProductBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product) + x.PendingRaisedQty; return x; }).ToList();
                        else
                            _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x => { x.Balance = x.GetBarcodeProductBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product); return x; }).ToList();
                    }
                    else
                    {
                        // Same bin test as the RMA path, using the plain balance lookup instead of
                        // the barcode one.
                        if (StorageBin.Id == EditBinId)
                            _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x => { x.Balance = x.GetBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product) + x.PendingRaisedQty; return x; }).ToList();
                        else
                            _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x => { x.Balance = x.GetBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product); return x; }).ToList();

                        // Reserved quantity is only refreshed on the non-RMA path and only while
                        // CRS equals 1.
                        if (_viewModel._headerData.CRS == 1)
                        _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x => { x.ResQty = x.GetResQtyByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product); return x; }).ToList();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the footer bill discount from the party's newest discount entry effective on or
        /// before the bill date. A party with entries but none yet effective gets 0, as does a
        /// party with no entries; a null party or Id 0 leaves the footer untouched.
        /// </summary>
        private void SetPartyWiseBillDiscounts(PartyMstData partyData)
        {
            // Reads the party record's own discount list rather than the account preferences used
            // by the party chain.
            if (partyData != null && partyData.BaseData.Id > 0)
            {
                if (partyData.PartyBillDiscountsData.Count > 0)
                {
                    // Compares the full DateTime, time included, unlike the discount structures,
                    // which compare dates only; example: entries effective on day 1 and day 10
                    // with a bill on day 5 pick the day 1 entry.
                    var y = partyData.PartyBillDiscountsData.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= this.date).Where(vd => vd.MstId.Equals(partyData.BaseData.Id));
                    List<PartyDiscountsData> partyDiscountsDataList = y.ToList<PartyDiscountsData>();
                    if (partyDiscountsDataList != null && partyDiscountsDataList.Count > 0)
                    {
                        _viewModel._footerData.BillDiscRate = partyDiscountsDataList[0].BillDiscRate;
                    }
                    else
                    {
                        _viewModel._footerData.BillDiscRate = 0;
                    }
                }
                else
                {
                    _viewModel._footerData.BillDiscRate = 0;
                }
            }
        }
        /// <summary>
        /// Only overrides the currency when the option is on, a party with an Id above 0 is
        /// selected and its preferred currency has an Id above 0; otherwise the current currency
        /// stays. Setting it triggers the exchange rate lookup.
        /// </summary>
        public void GetPartyWiseCurrencies(AccountPreferencesData accountPreferencesdata)
        {
            if (LoginUserOptions.EnablePartyWiseCurrencies)
            {
                // Reads Party through the view model's header rather than through this instance.
                if (_viewModel._headerData.Party != null)
                {
                    if (_viewModel._headerData.Party.Id > 0)
                    {
                        if (accountPreferencesdata.Currency != null)
                        {
                            if (accountPreferencesdata.Currency.Id > 0)
                            {
                                // Setting Currency runs its handler: exchange rate lookup, refresh
                                // of dependent amounts when the rate is above 0, then symbol and
                                // country.
                                _viewModel._headerData.Currency = accountPreferencesdata.Currency;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Public Pops
        /// <summary>
        /// Boolean with notification only; nothing in this class reads it.
        /// </summary>
        public bool IsCreditBill
        {
            get
            {
                return isCreditBill;
            }

            set
            {
                isCreditBill = value;
                FirePropertyChanges("IsCreditBill");
            }
        }

        /// <summary>
        /// Int64 with notification only; no handler branches on it.
        /// </summary>
        public Int64 HoldedAgainstTransId
        {
            get
            {
                return holdedAgainstTransId;
            }

            set
            {
                holdedAgainstTransId = value;
                FirePropertyChanges("HoldedAgainstTransId");
            }
        }

        /// <summary>
        /// Unlike most CommonMstData properties here, a null is kept, since FirePropertyChanges has
        /// no branch for CashAccount or CardAccount.
        /// </summary>
        public CommonMstData CashAccount
        {
            get
            {
                return cashAccount;
            }

            set
            {
                cashAccount = value;
                FirePropertyChanges("CashAccount");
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
                FirePropertyChanges("CardAccount");
            }
        }

        /// <summary>
        /// A null assignment is swapped for an empty record through re-entry, so readers see Id 0
        /// rather than null.
        /// </summary>
        public CommonMstData Patient
        {
            get
            {
                return patient;
            }

            set
            {
                patient = value;
                FirePropertyChanges("Patient");
            }
        }

        /// <summary>
        /// Setting it only raises a notification; DueDate is separate and is not touched.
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
        /// Date part only, in a fixed year-month-day order joined by hyphens, whatever the
        /// culture's date pattern.
        /// </summary>
        public string DeliveryDateAsyyyyMMdd
        {
            get
            {
                return deliveryDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Int flag with notification only.
        /// </summary>
        public int IsZRA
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
        /// Boolean flag with notification only; the balance lookups here do not read it.
        /// </summary>
        public bool FIFO
        {
            get
            {
                return fIFO;
            }

            set
            {
                fIFO = value;
                FirePropertyChanges("FIFO");
            }
        }

        /// <summary>
        /// Replacing the snapshot raises one notification; edits made inside the snapshot object
        /// raise none from this class.
        /// </summary>
        public PartyDataForPrint Partydata
        {
            get
            {
                return partydata;
            }

            set
            {
                partydata = value;
                FirePropertyChanges("Partydata");
            }
        }

        /// <summary>
        /// Int flag with notification only.
        /// </summary>
        public int IsBCDBCV
        {
            get
            {
                return isBCDBCV;
            }

            set
            {
                isBCDBCV = value;
                FirePropertyChanges("IsBCDBCV");
            }
        }

        /// <summary>
        /// The party chain writes the field directly, so this setter is the only path that raises
        /// the PartyBillDiscRate notification.
        /// </summary>
        public Decimal PartyBillDiscRate
        {
            get
            {
                return partyBillDiscRate;
            }

            set
            {
                partyBillDiscRate = value;
                FirePropertyChanges("PartyBillDiscRate");
            }
        }

        //configuration filter prop.
        public CommonMstData AgentForConfiguration
        {
            get
            {
                return agentForConfiguration;
            }

            // A null is swapped for an empty record by FirePropertyChanges; the working Agent is a
            // separate record.
            set
            {
                agentForConfiguration = value;
                FirePropertyChanges("AgentForConfiguration");
            }
        }

        /// <summary>
        /// Overwritten with party.Code on every Party change.
        /// </summary>
        public String PartyCode
        {
            get
            {
                return partyCode;
            }

            set
            {
                partyCode = value;
                FirePropertyChanges("PartyCode");
            }
        }

        /// <summary>
        /// Int flag with notification only.
        /// </summary>
        public int FMIR
        {
            get
            {
                return fmir;
            }

            set
            {
                fmir = value;
                FirePropertyChanges("FMIR");
            }
        }

        /// <summary>
        /// Int flag with notification only.
        /// </summary>
        public int FBRCVNo
        {
            get
            {
                return fBRCVNo;
            }

            set
            {
                fBRCVNo = value;
                FirePropertyChanges("FBRCVNo");
            }
        }

        /// <summary>
        /// Int flag with notification only.
        /// </summary>
        public int VMSR
        {
            get
            {
                return vMSR;
            }

            set
            {
                vMSR = value;
                FirePropertyChanges("VMSR");
            }
        }

        /// <summary>
        /// Text with notification only; the header Product record is separate.
        /// </summary>
        public String ProductName
        {
            get
            {
                return productName;
            }

            set
            {
                productName = value;
                FirePropertyChanges("ProductName");
            }
        }

        /// <summary>
        /// Text with notification only.
        /// </summary>
        public String UserName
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
        /// Held as an int with notification only; nothing here generates or checks it.
        /// </summary>
        public int OTP
        {
            get
            {
                return otp;
            }

            set
            {
                otp = value;
                FirePropertyChanges("OTP");
            }
        }

        /// <summary>
        /// Notification only; no line rate is changed when it is set.
        /// </summary>
        public decimal NewSaleRate
        {
            get
            {
                return newSaleRate;
            }

            set
            {
                newSaleRate = value;
                FirePropertyChanges("NewSaleRate");
            }
        }

        /// <summary>
        /// Notification only; paired with NewSaleRate but never compared here.
        /// </summary>
        public Decimal OldSaleRate
        {
            get
            {
                return oldSaleRate;
            }

            set
            {
                oldSaleRate = value;
                FirePropertyChanges("OldSaleRate");
            }
        }

        /// <summary>
        /// Int flag with notification only; no handler branches on it.
        /// </summary>
        public int IsCashBill
        {
            get
            {
                return isCashBill;
            }

            set
            {
                isCashBill = value;
                FirePropertyChanges("IsCashBill");
            }
        }

        /// <summary>
        /// Configuration copy of IsCashBill, kept apart from the working value.
        /// </summary>
        public int IsCashBillForConfiguration
        {
            get
            {
                return isCashBillForConfiguration;
            }

            set
            {
                isCashBillForConfiguration = value;
                FirePropertyChanges("IsCashBillForConfiguration");
            }
        }

        /// <summary>
        /// A null is swapped for an empty record; no other dependent work runs.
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
        /// Configuration copy with the same null swap as CashBillAccount.
        /// </summary>
        public CommonMstData CashBillAccForConfig
        {
            get
            {
                return cashBillAccForConfig;
            }

            set
            {
                cashBillAccForConfig = value;
                FirePropertyChanges("CashBillAccForConfig");
            }
        }

        /// <summary>
        /// The agent address fields below are overwritten on every Agent change, so manual edits
        /// last only until the next agent selection.
        /// </summary>
        public String AgentAddress1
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

        public String AgentAddress2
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

        public String AgentAddress3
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

        public String AgentCity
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

        public String AgentState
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

        public String AgentCountry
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

        public String AgentMobileNo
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

        public String AgentAltMobileNo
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

        public String AgentPIN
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

        public String AgentOfficeNo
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

        public String AgentResidenceNo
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

        public String AgentContactPerson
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

        public String AgentEmail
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

        public String AgentAltEmail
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
        /// The agent registration fields are overwritten by SetAgentRegistrationInfoData on every
        /// Agent change.
        /// </summary>
        public String AgentPAN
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

        public String AgentTIN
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

        public String AgentGST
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

        public String AgentCST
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

        public String AgentLicenceNo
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

        public String AgentCENo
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

        public String AgentCEDivision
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
        /// Set from Agent.Name in the Agent branch.
        /// </summary>
        public String AgentName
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
        /// Holds the name of the agent's parent record, not a field of the agent itself.
        /// </summary>
        public String AgentGroup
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

        /// <summary>
        /// Set from Agent.Code in the Agent branch.
        /// </summary>
        public String AgentCode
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

        /// <summary>
        /// Set from Agent.Description in the Agent branch.
        /// </summary>
        public String AgentDescription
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
        /// Raises a notification when set; no handler branches on it.
        /// </summary>
        public bool AFQZBV
        {
            get
            {
                return afqzbv;
            }

            set
            {
                afqzbv = value;
                FirePropertyChanges("AFQZBV");
            }
        }

        /// <summary>
        /// Boolean with notification only.
        /// </summary>
        public bool NotAllowLTIContent
        {
            get
            {
                return notAllowLTIContent;
            }

            set
            {
                notAllowLTIContent = value;
                FirePropertyChanges("NotAllowLTIContent");
            }
        }

        /// <summary>
        /// Int with notification only; COTQForConfiguration is a separate copy.
        /// </summary>
        public int COTQ
        {
            get
            {
                return cotq;
            }

            set
            {
                cotq = value;
                FirePropertyChanges("COTQ");
            }
        }
        /// <summary>
        /// Free text with notification only; not tied to the Party record.
        /// </summary>
        public String Customer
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
        /// Free text with notification only, separate from the party and branch mobile numbers.
        /// </summary>
        public String MobileNo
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
        /// Text with notification only.
        /// </summary>
        public String PSUser
        {
            get
            {
                return psUser;
            }

            set
            {
                psUser = value;
                FirePropertyChanges("PSUser");
            }
        }

        /// <summary>
        /// Int64 with notification only.
        /// </summary>
        public Int64 CopyVNoTransId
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
        /// Changing it does not refresh balances by itself; the new value takes effect the next
        /// time Branch, Location or StorageBin changes.
        /// </summary>
        public Int64 EditBinId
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
        /// Setting it re-reads or zeroes reserved quantity on every product line; only the value 1
        /// enables reservation.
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
                // Refreshes reserved quantity on product lines using the current Branch, Location
                // and StorageBin Ids.
                FirePropertyChanges("CRS");
            }
        }

        /// <summary>
        /// Int flag with notification only.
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
        /// Notification only; the AsString view below reads the same field.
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
                FirePropertyChanges("FromDate");
            }
        }
        /// <summary>
        /// Fixed year-month-day pattern joined by hyphens, whatever the culture.
        /// </summary>
        public string FromDateAsString
        {
            get
            {
                return fromDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Notification only; nothing here checks it against FromDate.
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
                FirePropertyChanges("ToDate");
            }
        }
        /// <summary>
        /// Same fixed pattern as FromDateAsString.
        /// </summary>
        public String ToDateAsString
        {
            get
            {
                return toDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Text with notification only.
        /// </summary>
        public String TransactedUser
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
        /// Header-level value; setting it changes no line, unlike setting DiscStructure.
        /// </summary>
        public Decimal DiscRate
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
        /// Header-level value with notification only.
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
        /// A null is swapped for an empty record; no other dependent work runs.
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
        /// Setting it re-applies the structure to all lines, then the against-invoice pass.
        /// </summary>
        public CommonMstData DiscStructure
        {
            get
            {
                return discStructure;
            }

            set
            {
                // An Id above 0 with no session entries leaves lines untouched, because the entry
                // list comes back empty.
                discStructure = value;
                FirePropertyChanges("DiscStructure");
            }
        }

        /// <summary>
        /// Header pick with only the null swap; lines keep their own products.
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
        /// Same handling as Product: null swap only.
        /// </summary>
        public CommonMstData MProduct
        {
            get
            {
                return mProduct;
            }

            set
            {
                mProduct = value;
                FirePropertyChanges("MProduct");
            }
        }

        /// <summary>
        /// Text with notification only.
        /// </summary>
        public String SerialNo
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
        /// Text with notification only.
        /// </summary>
        public String PendingOrderVNo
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
        /// Stored as text, so no date format is enforced.
        /// </summary>
        public String PendingOrderDate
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
        /// Text with notification only.
        /// </summary>
        public String PendingVNo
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
        /// Stored as text, like PendingOrderDate.
        /// </summary>
        public String PendingDate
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
        /// The branch bank fields below are overwritten by SetBranchBankInfoData on every Branch
        /// change.
        /// </summary>
        public String BranchAccountNo1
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

        /// <summary>
        /// Unlike Party, setting the alias runs none of the party chain, and a null is kept.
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

        public String BranchBankName1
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

        public String BranchDetails1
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

        public String BranchAccountNo2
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

        public String BranchBankName2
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

        public String BranchDetails2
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

        public String BranchAccountNo3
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

        public String BranchBankName3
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

        public String BranchDetails3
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
        /// Int flag with notification only.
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
        /// Int flag with notification only.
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
        /// Text with notification only.
        /// </summary>
        public String MrVNo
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
        /// Int flag with notification only.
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
        /// Overwritten from the party's group name on every Party change.
        /// </summary>
        public String PartyGroup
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
        /// Overwritten from the party preferences on every Party change.
        /// </summary>
        public Decimal PartyCreditLimit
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
        /// Copied from the preferences' due days; the due date itself is computed from that same
        /// record, not from this property.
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
        /// Copied from the preferences' lead days; nothing here derives a date from it.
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
        /// Overwritten by the balance lookup on every Party change.
        /// </summary>
        public Decimal PartyBalance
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
        /// Setting a value above 0 refreshes line rates, charges, payments, the footer and the
        /// charge summary.
        /// </summary>
        public Decimal ExchangeRate
        {
            get
            {
                return exchangeRate;
            }

            // Set by the Currency, ExchangeRateType and Date handlers; assigning the same rate
            // again still reruns the whole refresh.
            set
            {
                exchangeRate = value;
                FirePropertyChanges("ExchangeRate");
            }
        }

        /// <summary>
        /// Setting it looks up the exchange rate and then the symbol and country; null becomes an
        /// empty record first.
        /// </summary>
        public CommonMstData Currency
        {
            get
            {
                return currency;
            }

            // Also set by GetPartyWiseCurrencies during the party chain when the party has a
            // preferred currency.
            set
            {
                currency = value;
                FirePropertyChanges("Currency");
            }
        }

        /// <summary>
        /// Set by GetCurrencyProperties from the currency row.
        /// </summary>
        public String CurrencySymbol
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
        /// Configuration record; a null is swapped for an empty one.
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
        /// Has no branch in FirePropertyChanges, so a null stays null.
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
        /// Configuration record with the null swap only; the working Branch is separate and its
        /// handler does not run.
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
        /// Configuration record with the null swap only; no location rule or balance refresh
        /// applies.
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
        /// Configuration record with the null swap only.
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
        /// A null is swapped for an empty record; nothing else runs.
        /// </summary>
        public CommonMstData Doctor
        {
            get
            {
                return doctor;
            }

            set
            {
                doctor = value;
                FirePropertyChanges("Doctor");
            }
        }

        /// <summary>
        /// Same null swap as Doctor.
        /// </summary>
        public CommonMstData ReferenceDoctor
        {
            get
            {
                return referenceDoctor;
            }

            set
            {
                referenceDoctor = value;
                FirePropertyChanges("ReferenceDoctor");
            }
        }

        /// <summary>
        /// Configuration copy with notification only.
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
        /// Configuration copy with notification only.
        /// </summary>
        public int COTQForConfiguration
        {
            get
            {
                return cotqForConfiguration;
            }

            set
            {
                cotqForConfiguration = value;
                FirePropertyChanges("COTQForConfiguration");
            }
        }

        /// <summary>
        /// Set by GetCurrencyProperties; kept unchanged when the currency Id is 0.
        /// </summary>
        public String CurrencyCountry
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
        /// A null is swapped for an empty record, and then the exchange rate is looked up again.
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
        /// A null is swapped for an empty record; also set from the party preferences when that
        /// option is on.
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
        /// Free text with notification only.
        /// </summary>
        public String Broker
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

        /// <summary>
        /// Free text with notification only.
        /// </summary>
        public String Waybill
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

        /// <summary>
        /// Free text with notification only.
        /// </summary>
        public String Vehicle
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

        /// <summary>
        /// Free text with notification only.
        /// </summary>
        public String Driver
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
        /// Overwritten with party.Description on every Party change.
        /// </summary>
        public String Description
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
        /// Set from the contra account's description by the ContraAccount handler, under the
        /// conditions described there.
        /// </summary>
        public String ContraAccountDescription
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
        /// Notification only; no handler sets it.
        /// </summary>
        public Decimal ContraAccountBalance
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
        /// Overwritten from the account preferences on every ContraAccount change.
        /// </summary>
        public Decimal ContraAccountCreditLimit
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
        /// Text with notification only.
        /// </summary>
        public String VoucherSeries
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
        /// Int with notification only; VoucherSeriesNo is not derived from it.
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
        /// Auto-property with no change notification and no dependent updates.
        /// </summary>
        public String VoucherSeriesNo { get; set; }

        /// <summary>
        /// Setting it recomputes tax and inclusive fields on every row when the body has rows.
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

        /// <summary>
        /// Text with notification only.
        /// </summary>
        public String LastVNo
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
        /// Setting it re-prices lines, refreshes tax rates, the exchange rate and charge dates, but
        /// not DueDate.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return date;
            }

            set
            {
                // A later Date change keeps the old DueDate; setting Party again, or DueDate
                // directly, moves it.
                date = value;
                FirePropertyChanges("Date");
            }
        }
        /// <summary>
        /// Stored as text with notification only.
        /// </summary>
        public String InvRefBillDate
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
        /// Stored as text with notification only; it is not derived from Date.
        /// </summary>
        public String InvDate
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
        /// Four-digit year, two-digit month, two-digit day, joined by hyphens.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Day first; example: day 5 of month 3 gives 05-03- followed by the year.
        /// </summary>
        public string DateAsddMMyyyy
        {
            get
            {
                return date.ToString("dd-MM-yyyy");
            }
        }

        /// <summary>
        /// Month first; example: day 5 of month 3 gives 03-05- followed by the year.
        /// </summary>
        public string DateAsMMddyyyy
        {
            get
            {
                return date.ToString("MM-dd-yyyy");
            }
        }

        /// <summary>
        /// Same year-month-day text as DateAsyyyyMMdd.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Set by the party chain from Date plus the party's due days, or set directly; no other
        /// handler moves it.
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
        /// Same fixed year-month-day pattern as DateAsyyyyMMdd.
        /// </summary>
        public string DueDateAsyyyyMMdd
        {
            get
            {
                return dueDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Day-first form of DueDate.
        /// </summary>
        public string DueDateAsddMMyyyy
        {
            get
            {
                return dueDate.ToString("dd-MM-yyyy");
            }
        }

        /// <summary>
        /// Month-first form of DueDate.
        /// </summary>
        public string DueDateAsMMddyyyy
        {
            get
            {
                return dueDate.ToString("MM-dd-yyyy");
            }
        }

        /// <summary>
        /// Setting it refreshes line balances and reloads branch address, registration and bank
        /// details; null becomes an empty record.
        /// </summary>
        public CommonMstData Branch
        {
            get
            {
                return branch;
            }

            set
            {
                // Set the branch before the location and bin, because the Location and StorageBin
                // rules read the branch and location Ids already in place.
                branch = value;
                FirePropertyChanges("Branch");
            }
        }

        /// <summary>
        /// The branch address fields below are overwritten on every Branch change.
        /// </summary>
        public String BranchAddress1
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

        public String BranchAddress2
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

        public String BranchAddress3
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

        public String BranchCity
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

        public String BranchState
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

        public String BranchCountry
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

        public String BranchMobileNo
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

        public String BranchAltMobileNo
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

        public String BranchPIN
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

        public String BranchOfficeNo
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

        public String BranchResidenceNo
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

        public String BranchContactPerson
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

        public String BranchEmail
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

        public String BranchAltEmail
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
        /// The branch registration fields below are overwritten on every Branch change.
        /// </summary>
        public String BranchPAN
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

        public String BranchTIN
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

        public String BranchGST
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

        public String BranchCST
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

        public String BranchLicenceNo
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

        public String BranchCENo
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

        /// <summary>
        /// The setter raises no change notification and triggers no dependent updates, unlike most
        /// properties here.
        /// </summary>
        public int FPH
        {
            get
            {
                return fph;
            }

            set
            {
                fph = value;
            }
        }

        /// <summary>
        /// The setter raises no change notification either.
        /// </summary>
        public int FPHForConfiguration
        {
            get
            {
                return fphForConfiguration;
            }

            set
            {
                fphForConfiguration = value;
            }
        }

        /// <summary>
        /// Last of the branch registration fields, filled by SetBranchRegistrationInfoData.
        /// </summary>
        public String BranchCEDivision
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
        /// Setting it refreshes line balances; with no branch chosen, any real location is dropped
        /// back to an empty record.
        /// </summary>
        public CommonMstData Location
        {
            get
            {
                return location;
            }

            set
            {
                // Pick the branch first: a real location set while Branch.Id is 0 ends up as an
                // empty record.
                location = value;
                FirePropertyChanges("Location");
            }
        }

        /// <summary>
        /// With no location chosen, a real bin is dropped back to an empty record; balances are
        /// refreshed either way.
        /// </summary>
        public CommonMstData StorageBin
        {
            get
            {
                return storageBin;
            }

            set
            {
                // Pick the location first: a real bin set while Location.Id is 0 ends up as an
                // empty record.
                storageBin = value;
                FirePropertyChanges("StorageBin");
            }
        }

        /// <summary>
        /// Setting it runs the whole party dependency chain in FirePropertyChanges; null becomes an
        /// empty record first.
        /// </summary>
        public CommonMstData Party
        {
            get
            {
                return party;
            }

            set
            {
                // Reassigning the same party reruns every lookup and overwrites party-wise
                // defaults chosen by hand since then.
                party = value;
                FirePropertyChanges("Party");
            }
        }

        /// <summary>
        /// Overwritten from Party.Name on every Party change.
        /// </summary>
        public String PartyName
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
        /// The party address fields below are overwritten on every Party change.
        /// </summary>
        public String PartyAddress1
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
        public String PartyAddress2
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
        public String PartyAddress3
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
        public String PartyCity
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
        public String PartyState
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
        public String PartyCountry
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
        public String PartyMobileNo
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

        public String PartyAltMobileNo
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
        public String PartyPIN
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
        public String PartyOfficeNo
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
        public String PartyResidenceNo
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
        public String PartyContactPerson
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
        public String PartyEmail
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
        public String PartyAltEmail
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
        /// The delivery address fields below come from the delivery address lookup on every Party
        /// change.
        /// </summary>
        public String PartySecAddress1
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
        public String PartySecAddress2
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
        public String PartySecAddress3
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
        public String PartySecCity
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
        public String PartySecState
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
        public String PartySecCountry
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
        public String PartySecMobileNo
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

        public String PartySecAltMobileNo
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
        public String PartySecPIN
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
        public String PartySecOfficeNo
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
        public String PartySecResidenceNo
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
        public String PartySecContactPerson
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
        public String PartySecEmail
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
        public String PartySecAltEmail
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
        /// The party registration fields below are overwritten on every Party change.
        /// </summary>
        public String PartyPAN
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
        public String PartyTIN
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

        public String PartyGST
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
        public String PartyCST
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
        public String PartyLicenceNo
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
        public String PartyCENo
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
        public String PartyCEDivision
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

        public CommonMstData ContraAccount
        {
            get
            {
                return contraAccount;
            }

            set
            {
                // Use this setter rather than the public field, so that the rows and the credit
                // limit follow the new account.
                contraAccount = value;
                FirePropertyChanges("ContraAccount");
            }
        }

        /// <summary>
        /// A null is swapped for an empty record; nothing else runs.
        /// </summary>
        public CommonMstData ExSalesAccount
        {
            get
            {
                return exSalesAccount;
            }

            set
            {
                exSalesAccount = value;
                FirePropertyChanges("ExSalesAccount");
            }
        }

        /// <summary>
        /// Setting it recomputes every row's tax and inclusive fields and passes the class to
        /// charges and deductions.
        /// </summary>
        public CommonMstData TaxClass
        {
            get
            {
                return taxClass;
            }

            // Assigning any value, the same one included, recomputes every row and passes the
            // class to each charge and deduction.
            set
            {
                taxClass = value;
                FirePropertyChanges("TaxClass");
            }
        }

        /// <summary>
        /// Setting it re-prices every row; null becomes an empty record first.
        /// </summary>
        public CommonMstData PriceList
        {
            get
            {
                return priceList;
            }

            // Also set by the party chain when party-wise price lists are on; each assignment
            // re-prices every row.
            set
            {
                priceList = value;
                FirePropertyChanges("PriceList");
            }
        }

        /// <summary>
        /// Also set by the party chain when party-wise agents are on; each assignment reloads the
        /// agent print fields.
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
        /// A null is swapped for an empty record; nothing else runs.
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
        /// Also set by the party chain when party-wise executives are on; each assignment rewrites
        /// every row's executive.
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
        /// A null is swapped for an empty record; nothing else runs.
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
        /// Read by the against-invoice discount pass; changing it does not re-run the discount
        /// calculation by itself.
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
        /// Text with notification only; the against-invoice pass reads AgainstInvNo, not this
        /// value.
        /// </summary>
        public String InvNo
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
        /// Text with notification only; CopyVNoTransId is kept separately.
        /// </summary>
        public String CopyVNo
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
        /// Text with notification only.
        /// </summary>
        public String RefBillNo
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
        /// <summary>
        /// Text with notification only.
        /// </summary>
        public String InvRefBillNo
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
        /// Notification only; RefBillDateAsString reads the same field.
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
        /// Fixed year-month-day pattern, whatever the culture.
        /// </summary>
        public String RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Text with notification only.
        /// </summary>
        public String LRNo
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
        /// Notification only; LRDateAsString reads the same field.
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
        /// Fixed year-month-day pattern, whatever the culture.
        /// </summary>
        public String LRDateAsString
        {
            get
            {
                return lrDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Free text with notification only.
        /// </summary>
        public String Remarks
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
        /// Configuration record; a null is swapped for an empty one, and the working TaxClass is
        /// not affected.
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

        #region Temprary

        /// <summary>
        /// Int with notification only.
        /// </summary>
        public int TotalPay
        {
            get
            {
                return totalPay;
            }

            set
            {
                totalPay = value;
                FirePropertyChanges("TotalPay");
            }
        }

        /// <summary>
        /// Int with notification only; nothing here reads it.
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
                FirePropertyChanges("CardChecked");
            }
        }

        #endregion
        #endregion Public Pops
    }
}
