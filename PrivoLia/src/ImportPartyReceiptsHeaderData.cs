/*
 * Holds the header of a voucher (date, branch, party, currency, transport, numbering and related
 * master data) as bindable properties, and reacts to some of their changes. Every setter stores
 * its value and then calls FirePropertyChanges, which raises PropertyChanged and afterwards,
 * chosen by property name, swaps null master objects for empty ones, copies the chosen branch's
 * and party's address and registration details into flat string properties, picks a customer group
 * for the branch, and fetches an exchange rate through ListHelper. A changed rate is pushed into
 * every body row of the owning view model, which is then asked to refresh its footer. Because
 * these reactions assign other properties, one assignment can cascade through nested calls of the
 * same method.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PrivoLia
{
    /// <summary>
    /// The follow-up reactions to property changes run only while at least one handler is attached
    /// to PropertyChanged. With no subscriber, the setters only store values, so a null Branch or
    /// Party stays null, no exchange rate is looked up, and the body rows are not touched.
    /// </summary>
    public class ImportPartyReceiptsHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// One helper per header, created in the constructor. It supplies the exchange-rate lookup
        /// and the customer-group lookups used by FirePropertyChanges and
        /// SetCustomerGroupofSelectedBranch.
        /// </summary>
        ListHelper lh;

        /// <summary>
        /// Owning view model. The ExchangeRate reaction reads its _bodyDataSource rows and calls
        /// UpdateFooterData, and the customer-group selection reads its CustomerGroupList, so it
        /// has to be non-null before either path runs.
        /// </summary>
        ImportPartyReceiptsViewModel _viewModel;
        /// <summary>
        /// Only wires up the helper and the view model; no setter runs here. The field initialisers
        /// below therefore raise no notifications, and the Branch* and Party* string fields stay
        /// empty until Branch or Party is assigned.
        /// </summary>
        public ImportPartyReceiptsHeaderData(ImportPartyReceiptsViewModel viewModel)
        {
            lh = new ListHelper();
            _viewModel = viewModel;
        }

        #region HeaderData getter setter
        /// <summary>
        /// Voucher date, initialised to the local date and time at which the header object is
        /// created. It is passed to the exchange-rate lookup, but assigning a new Date does not by
        /// itself fetch a new rate.
        /// </summary>
        private DateTime date = DateTime.Now;

        /// <summary>
        /// Branch and party start as empty objects rather than null. The reactions read their
        /// nested BaseData, AddressData and RegistrationInfoData, so there is always an instance to
        /// read; the flat copies below stay empty until a setter triggers the copy.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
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

        /// <summary>
        /// Party fields without "Sec" are filled from the party's AddressData and
        /// RegistrationInfoData. The partySec fields are filled from its DeliveryAddressData, all
        /// by SetPartyAddressAndRegistrationInfo.
        /// </summary>
        private PartyMstData party = new PartyMstData();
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

        /// <summary>
        /// Master-data references start as empty instances instead of null. This matches the
        /// null-to-empty swap the change reactions apply later, so code reading Id or BaseData
        /// finds an object from the start.
        /// </summary>
        private CommonMstData executive = new CommonMstData();
        private string remarks = string.Empty;
        private string description = string.Empty;
        private string refBillNo = string.Empty;
        private DateTime refBillDate = DateTime.Now;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private bool calculateTDS = false;
        private CommonMstData currency = new CommonMstData();
        private CommonMstData exchangeRateType = new CommonMstData();
        /// <summary>
        /// Starts at 1, the same value the ExchangeRate reaction substitutes when a rate of 0 is
        /// assigned.
        /// </summary>
        private decimal exchangeRate = 1;
        private string partyGroup = string.Empty;
        /// <summary>
        /// The credit limit, credit days and lead days are copied from the party's PreferencesData
        /// by the Party reaction. The balance is set only in one place, where it is reset to 0 when
        /// a null party is replaced.
        /// </summary>
        private decimal partyCreditLimit = 0;
        private int partyCreditDays = 0;
        private int partyLeadDays = 0;
        private decimal partyBalance = 0;
        private int manualVoucher = 0;
        private int import = 0;
        private string lastVNo = string.Empty;
        private CommonMstData division = new CommonMstData();
        private string transactedUser = string.Empty;
        private PartyMstData iBAccount = new PartyMstData();
        private CommonMstData voucherType = new CommonMstData();
        private string lrNo = string.Empty;
        private DateTime lrDate = DateTime.Now;
        private CommonMstData agent = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        private CommonMstData reason = new CommonMstData();
        private PartyMstData financerAccount = new PartyMstData();
        private bool mvs = false;
        private bool rlp = false;
        /// <summary>
        /// Current header customer group, chosen by SetCustomerGroupofSelectedBranch from the view
        /// model's CustomerGroupList.
        /// </summary>
        private MstType customerGroup = new MstType();
        /// <summary>
        /// Fallback customer-group id, used only when the selected branch has none of its own. A
        /// value of 0 or less means there is no fallback, and the header group is then reset to an
        /// empty MstType.
        /// </summary>
        private long configCustGroupId = 0;
        private string voucherSeries = string.Empty;
        private int voucherNo = 0;
        private string voucherSeriesNo = string.Empty;
        private CommonMstData costCentre = new CommonMstData();

        /// <summary>
        /// When a subscriber is attached, assigning null makes the reaction replace it with an
        /// empty MstType. Readers therefore normally see a non-null group, although subscribers get
        /// one notification carrying null first.
        /// </summary>
        public MstType CustomerGroup
        {
            get { return customerGroup; }
            set
            {
                customerGroup = value;
                FirePropertyChanges("CustomerGroup");
            }
        }
        /// <summary>
        /// Changing this value does not re-run the branch-based group selection. It takes effect
        /// only the next time Branch is assigned or SetCustomerGroupofSelectedBranch is called.
        /// </summary>
        public long ConfigCustGroupId
        {
            get { return configCustGroupId; }
            set
            {
                configCustGroupId = value;
                FirePropertyChanges("ConfigCustGroupId");
            }
        }
        /// <summary>
        /// Stored with a notification and no follow-up reaction; nothing else in this class reads
        /// it.
        /// </summary>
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
        /// Stored with a notification and no follow-up reaction, like MVS.
        /// </summary>
        public bool RLP
        {
            get { return rlp; }
            set
            {
                rlp = value;
                FirePropertyChanges("RLP");
            }
        }
        /// <summary>
        /// A null value is replaced by an empty PartyMstData. Unlike Party, no address or
        /// registration fields are copied from it.
        /// </summary>
        public PartyMstData FinancerAccount
        {
            get { return financerAccount; }
            set
            {
                financerAccount = value;
                FirePropertyChanges("FinancerAccount");
            }
        }
        /// <summary>
        /// A null value is replaced by an empty CommonMstData; no other property depends on it.
        /// </summary>
        public CommonMstData Reason
        {
            get { return reason; }
            set
            {
                reason = value;
                FirePropertyChanges("Reason");
            }
        }
        /// <summary>
        /// A null value is replaced by an empty CommonMstData; no other property depends on it.
        /// </summary>
        public CommonMstData Agent
        {
            get { return agent; }
            set
            {
                agent = value;
                FirePropertyChanges("Agent");
            }
        }
        /// <summary>
        /// A null value is replaced by an empty CommonMstData; no other property depends on it.
        /// </summary>
        public CommonMstData Transporter
        {
            get { return transporter; }
            set
            {
                transporter = value;
                FirePropertyChanges("Transporter");
            }
        }
        /// <summary>
        /// The two string views below are computed on each read and raise no notification of their
        /// own. A binding to them is not refreshed when LRDate changes unless something re-reads
        /// them.
        /// </summary>
        public DateTime LRDate
        {
            get { return lrDate; }
            set
            {
                lrDate = value;
                FirePropertyChanges("LRDate");
            }
        }
        /// <summary>
        /// Year first: four-digit year, two-digit month and two-digit day joined by hyphens, with
        /// single-digit months and days zero-padded.
        /// </summary>
        public string LRDateAsString
        {
            get
            {
                return lrDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Day first: the same zero-padded parts as LRDateAsString in reverse order.
        /// </summary>
        public string LRDateAsddMMyyyy
        {
            get
            {
                return lrDate.ToString("dd-MM-yyyy");
            }
        }
        public string LRNo
        {
            get { return lrNo; }
            set
            {
                lrNo = value;
                FirePropertyChanges("LRNo");
            }
        }
        /// <summary>
        /// A null value is replaced by an empty CommonMstData; no other property depends on it.
        /// </summary>
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }
        /// <summary>
        /// A null value is replaced by an empty PartyMstData. No address fields are copied from it,
        /// unlike Branch and Party.
        /// </summary>
        public PartyMstData IBAccount
        {
            get { return iBAccount; }
            set
            {
                iBAccount = value;
                FirePropertyChanges("IBAccount");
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
        /// <summary>
        /// A null value is replaced by an empty CommonMstData; no other property depends on it.
        /// </summary>
        public CommonMstData Division
        {
            get { return division; }
            set
            {
                division = value;
                FirePropertyChanges("Division");
            }
        }
        /// <summary>
        /// Plain integer with a notification only; no reaction depends on it.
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
        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanges("LastVNo");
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
        /// <summary>
        /// Filled from party.BaseData.Group.Name by the Party reaction, both when a null party is
        /// replaced and when the party has a positive id.
        /// </summary>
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
        /// Copied from party.PreferencesData.CreditLimit under the same conditions as PartyGroup.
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
        /// Copied from party.PreferencesData.DueDays, so this holds the party's due days under a
        /// different name.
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
        /// Copied from party.PreferencesData.LeadDays by the Party reaction.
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
        /// Reset to 0 only when a null Party is replaced. Choosing a real party leaves the previous
        /// balance in place.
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
        /// With a subscriber attached, every assignment runs the ExchangeRate reaction, which
        /// rewrites the rate on every body row and refreshes the footer. Assigning the same value
        /// again repeats that work, since the setter does not compare the old and new values.
        /// </summary>
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                FirePropertyChanges("ExchangeRate");
            }
        }
        /// <summary>
        /// Assigning a currency fetches a fresh rate for the current ExchangeRateType and Date.
        /// Through the ExchangeRate setter, that rate then reaches every body row.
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
        /// Works like Currency: assigning a rate type fetches a fresh rate for the current Currency
        /// and Date.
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
        /// Broker, Waybill, Vehicle and Driver are free-text fields with a notification and no
        /// follow-up reaction.
        /// </summary>
        public String Broker
        {
            get { return broker; }
            set
            {
                broker = value;
                FirePropertyChanges("Broker");
            }
        }
        public String Waybill
        {
            get { return waybill; }
            set
            {
                waybill = value;
                FirePropertyChanges("Waybill");
            }
        }
        public String Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }

        public String Driver
        {
            get { return driver; }
            set
            {
                driver = value;
                FirePropertyChanges("Driver");
            }
        }
        /// <summary>
        /// Overwritten from party.BaseData.Description by the Party reaction. Text entered here is
        /// replaced once a party with a positive id is chosen.
        /// </summary>
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanges("Description");
            }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }

        /// <summary>
        /// Assigning a branch re-selects the customer group and overwrites every Branch* string
        /// from the new branch. Assigning null first notifies subscribers with null, then swaps in
        /// an empty PartyMstData.
        /// </summary>
        public PartyMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }

        /// <summary>
        /// The Branch* strings are snapshots made by SetBranchAddressAndRegistrationInfo. Editing
        /// one does not change the Branch object, and the next Branch assignment overwrites it.
        /// </summary>
        public String BranchAddress1
        {
            get { return branchAddress1; }
            set
            {
                branchAddress1 = value;
                FirePropertyChanges("BranchAddress1");
            }
        }
        public String BranchAddress2
        {
            get { return branchAddress2; }
            set
            {
                branchAddress2 = value;
                FirePropertyChanges("BranchAddress2");
            }
        }
        public String BranchAddress3
        {
            get { return branchAddress3; }
            set
            {
                branchAddress3 = value;
                FirePropertyChanges("BranchAddress3");
            }
        }
        public String BranchCity
        {
            get { return branchCity; }
            set
            {
                branchCity = value;
                FirePropertyChanges("BranchCity");
            }
        }
        public String BranchState
        {
            get { return branchState; }
            set
            {
                branchState = value;
                FirePropertyChanges("BranchState");
            }
        }
        public String BranchCountry
        {
            get { return branchCountry; }
            set
            {
                branchCountry = value;
                FirePropertyChanges("BranchCountry");
            }
        }
        public String BranchMobileNo
        {
            get { return branchMobileNo; }
            set
            {
                branchMobileNo = value;
                FirePropertyChanges("BranchMobileNo");
            }
        }
        public String BranchAltMobileNo
        {
            get { return branchAltMobileNo; }
            set
            {
                branchAltMobileNo = value;
                FirePropertyChanges("BranchAltMobileNo");
            }
        }
        public String BranchPIN
        {
            get { return branchPIN; }
            set
            {
                branchPIN = value;
                FirePropertyChanges("BranchPIN");
            }
        }
        public String BranchOfficeNo
        {
            get { return branchOfficeNo; }
            set
            {
                branchOfficeNo = value;
                FirePropertyChanges("BranchOfficeNo");
            }
        }
        public String BranchResidenceNo
        {
            get { return branchResidenceNo; }
            set
            {
                branchResidenceNo = value;
                FirePropertyChanges("BranchResidenceNo");
            }
        }
        public String BranchContactPerson
        {
            get { return branchContactPerson; }
            set
            {
                branchContactPerson = value;
                FirePropertyChanges("BranchContactPerson");
            }
        }
        public String BranchEmail
        {
            get { return branchEmail; }
            set
            {
                branchEmail = value;
                FirePropertyChanges("BranchEmail");
            }
        }
        public String BranchAltEmail
        {
            get { return branchAltEmail; }
            set
            {
                branchAltEmail = value;
                FirePropertyChanges("BranchAltEmail");
            }
        }
        public String BranchPAN
        {
            get { return branchPAN; }
            set
            {
                branchPAN = value;
                FirePropertyChanges("BranchPAN");
            }
        }
        public String BranchTIN
        {
            get { return branchTIN; }
            set
            {
                branchTIN = value;
                FirePropertyChanges("BranchTIN");
            }
        }
        public String BranchGST
        {
            get { return branchGST; }
            set
            {
                branchGST = value;
                FirePropertyChanges("BranchGST");
            }
        }
        public String BranchCST
        {
            get { return branchCST; }
            set
            {
                branchCST = value;
                FirePropertyChanges("BranchCST");
            }
        }
        public String BranchLicenceNo
        {
            get { return branchLicenceNo; }
            set
            {
                branchLicenceNo = value;
                FirePropertyChanges("BranchLicenceNo");
            }
        }
        public String BranchCENo
        {
            get { return branchCENo; }
            set
            {
                branchCENo = value;
                FirePropertyChanges("BranchCENo");
            }
        }
        public String BranchCEDivision
        {
            get { return branchCEDivision; }
            set
            {
                branchCEDivision = value;
                FirePropertyChanges("BranchCEDivision");
            }
        }

        /// <summary>
        /// Copied from party.BaseData.Name together with the other Party* strings, and it shares
        /// their snapshot behaviour: it changes only when Party is reassigned or edited directly.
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

        public String PartyAddress1
        {
            get { return partyAddress1; }
            set
            {
                partyAddress1 = value;
                FirePropertyChanges("PartyAddress1");
            }
        }
        public String PartyAddress2
        {
            get { return partyAddress2; }
            set
            {
                partyAddress2 = value;
                FirePropertyChanges("PartyAddress2");
            }
        }
        public String PartyAddress3
        {
            get { return partyAddress3; }
            set
            {
                partyAddress3 = value;
                FirePropertyChanges("PartyAddress3");
            }
        }
        public String PartyCity
        {
            get { return partyCity; }
            set
            {
                partyCity = value;
                FirePropertyChanges("PartyCity");
            }
        }
        public String PartyState
        {
            get { return partyState; }
            set
            {
                partyState = value;
                FirePropertyChanges("PartyState");
            }
        }
        public String PartyCountry
        {
            get { return partyCountry; }
            set
            {
                partyCountry = value;
                FirePropertyChanges("PartyCountry");
            }
        }
        public String PartyMobileNo
        {
            get { return partyMobileNo; }
            set
            {
                partyMobileNo = value;
                FirePropertyChanges("PartyMobileNo");
            }
        }
        public String PartyAltMobileNo
        {
            get { return partyAltMobileNo; }
            set
            {
                partyAltMobileNo = value;
                FirePropertyChanges("PartyAltMobileNo");
            }
        }
        public String PartyPIN
        {
            get { return partyPIN; }
            set
            {
                partyPIN = value;
                FirePropertyChanges("PartyPIN");
            }
        }
        public String PartyOfficeNo
        {
            get { return partyOfficeNo; }
            set
            {
                partyOfficeNo = value;
                FirePropertyChanges("PartyOfficeNo");
            }
        }
        public String PartyResidenceNo
        {
            get { return partyResidenceNo; }
            set
            {
                partyResidenceNo = value;
                FirePropertyChanges("PartyResidenceNo");
            }
        }
        public String PartyContactPerson
        {
            get { return partyContactPerson; }
            set
            {
                partyContactPerson = value;
                FirePropertyChanges("PartyContactPerson");
            }
        }
        public String PartyEmail
        {
            get { return partyEmail; }
            set
            {
                partyEmail = value;
                FirePropertyChanges("PartyEmail");
            }
        }
        public String PartyAltEmail
        {
            get { return partyAltEmail; }
            set
            {
                partyAltEmail = value;
                FirePropertyChanges("PartyAltEmail");
            }
        }
        /// <summary>
        /// The PartySec* strings come from the party's DeliveryAddressData, not from its main
        /// AddressData.
        /// </summary>
        public String PartySecAddress1
        {
            get { return partySecAddress1; }
            set
            {
                partySecAddress1 = value;
                FirePropertyChanges("PartySecAddress1");
            }
        }
        public String PartySecAddress2
        {
            get { return partySecAddress2; }
            set
            {
                partySecAddress2 = value;
                FirePropertyChanges("PartySecAddress2");
            }
        }
        public String PartySecAddress3
        {
            get { return partySecAddress3; }
            set
            {
                partySecAddress3 = value;
                FirePropertyChanges("PartySecAddress3");
            }
        }
        public String PartySecCity
        {
            get { return partySecCity; }
            set
            {
                partySecCity = value;
                FirePropertyChanges("PartySecCity");
            }
        }
        public String PartySecState
        {
            get { return partySecState; }
            set
            {
                partySecState = value;
                FirePropertyChanges("PartySecState");
            }
        }
        public String PartySecCountry
        {
            get { return partySecCountry; }
            set
            {
                partySecCountry = value;
                FirePropertyChanges("PartySecCountry");
            }
        }
        public String PartySecMobileNo
        {
            get { return partySecMobileNo; }
            set
            {
                partySecMobileNo = value;
                FirePropertyChanges("PartySecMobileNo");
            }
        }
        public String PartySecAltMobileNo
        {
            get { return partySecAltMobileNo; }
            set
            {
                partySecAltMobileNo = value;
                FirePropertyChanges("PartySecAltMobileNo");
            }
        }
        public String PartySecPIN
        {
            get { return partySecPIN; }
            set
            {
                partySecPIN = value;
                FirePropertyChanges("PartySecPIN");
            }
        }
        public String PartySecOfficeNo
        {
            get { return partySecOfficeNo; }
            set
            {
                partySecOfficeNo = value;
                FirePropertyChanges("PartySecOfficeNo");
            }
        }
        public String PartySecResidenceNo
        {
            get { return partySecResidenceNo; }
            set
            {
                partySecResidenceNo = value;
                FirePropertyChanges("PartySecResidenceNo");
            }
        }
        public String PartySecContactPerson
        {
            get { return partySecContactPerson; }
            set
            {
                partySecContactPerson = value;
                FirePropertyChanges("PartySecContactPerson");
            }
        }
        public String PartySecEmail
        {
            get { return partySecEmail; }
            set
            {
                partySecEmail = value;
                FirePropertyChanges("PartySecEmail");
            }
        }
        public String PartySecAltEmail
        {
            get { return partySecAltEmail; }
            set
            {
                partySecAltEmail = value;
                FirePropertyChanges("PartySecAltEmail");
            }
        }
        /// <summary>
        /// PartyPAN through PartyCEDivision come from the party's RegistrationInfoData.
        /// </summary>
        public String PartyPAN
        {
            get { return partyPAN; }
            set
            {
                partyPAN = value;
                FirePropertyChanges("PartyPAN");
            }
        }
        public String PartyTIN
        {
            get { return partyTIN; }
            set
            {
                partyTIN = value;
                FirePropertyChanges("PartyTIN");
            }
        }
        public String PartyGST
        {
            get { return partyGST; }
            set
            {
                partyGST = value;
                FirePropertyChanges("PartyGST");
            }
        }
        public String PartyCST
        {
            get { return partyCST; }
            set
            {
                partyCST = value;
                FirePropertyChanges("PartyCST");
            }
        }
        public String PartyLicenceNo
        {
            get { return partyLicenceNo; }
            set
            {
                partyLicenceNo = value;
                FirePropertyChanges("PartyLicenceNo");
            }
        }
        public String PartyCENo
        {
            get { return partyCENo; }
            set
            {
                partyCENo = value;
                FirePropertyChanges("PartyCENo");
            }
        }
        public String PartyCEDivision
        {
            get { return partyCEDivision; }
            set
            {
                partyCEDivision = value;
                FirePropertyChanges("PartyCEDivision");
            }
        }
        /// <summary>
        /// Defaults to the creation time of the header. Like LRDate, the derived string views below
        /// raise no notification when this changes.
        /// </summary>
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanges("RefBillDate");
            }
        }
        /// <summary>
        /// Returns the same yyyy-MM-dd text as RefBillDateAsyyyyMMdd.
        /// </summary>
        public string RefBillDateAsString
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
        /// <summary>
        /// Month first: zero-padded month, then day, then four-digit year.
        /// </summary>
        public string RefBillDateAsMMddyyyy
        {
            get
            {
                return refBillDate.ToString("MM-dd-yyyy");
            }
        }
        public string RefBillDateAsyyyyMMdd
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }


        /// <summary>
        /// VoucherSeries, VoucherNo and VoucherSeriesNo are stored independently; none of them is
        /// built from the others in this class.
        /// </summary>
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set
            {
                voucherSeries = value;
                FirePropertyChanges("VoucherSeries");
            }
        }

        public int VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanges("VoucherNo");
            }
        }

        public string VoucherSeriesNo
        {
            get { return voucherSeriesNo; }
            set
            {
                voucherSeriesNo = value;
                FirePropertyChanges("VoucherSeriesNo");
            }
        }


        /// <summary>
        /// Used as the date argument of every exchange-rate lookup made when Currency or
        /// ExchangeRateType changes. Setting it alone triggers no lookup.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }

        /// <summary>
        /// Returns the same yyyy-MM-dd text as DateAsyyyyMMdd.
        /// </summary>
        public string DateAsString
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
        /// <summary>
        /// Month first: zero-padded month, then day, then four-digit year.
        /// </summary>
        public string DateAsMMddyyyy
        {
            get
            {
                return date.ToString("MM-dd-yyyy");
            }
        }
        public string DateAsyyyyMMdd
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Assigning a party copies its name, both addresses and its registration fields into the
        /// Party* strings. Its description, group and credit values are copied too, but only when
        /// its id is positive or it was null.
        /// </summary>
        public PartyMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanges("Party");
            }
        }
        /// <summary>
        /// A null value is replaced by an empty CommonMstData; no other property depends on it.
        /// </summary>
        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }
        /// <summary>
        /// A null value is replaced by an empty CommonMstData; no other property depends on it.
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

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }
        public Boolean CalculateTDS
        {
            get { return calculateTDS; }
            set
            {
                calculateTDS = value;
                FirePropertyChanges("CalculateTDS");
            }
        }

        #endregion

        #region propertychange Event code and method
        /// <summary>
        /// Raised by every setter through FirePropertyChanges. Attaching a handler also switches on
        /// the dependent reactions in that method.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Central change hook for all setters. It notifies subscribers first, then runs at most
        /// one reaction chosen by the property name. Reactions assign properties through their
        /// setters, so this method is re-entered. For example, assigning null to Branch runs the
        /// Branch reaction for null, which assigns an empty branch, and that nested call runs the
        /// whole Branch reaction again before the outer call continues.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // Without a subscriber the method returns at once, so the null replacement, address
            // copying, rate lookup and body-row updates below are all skipped.
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // Subscribers are told before any dependent property is adjusted. A null
                    // assigned to a master property therefore reaches them before the replacement
                    // raises a second notification.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    #region Voucher Header Data
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            // This assignment re-enters FirePropertyChanges for Branch. The
                            // customer-group selection and the address copy run in that nested
                            // call, then run once more below for the same empty object.
                            Branch = new PartyMstData();                            
                        }

                        if (Branch != null)
                        {
                            SetCustomerGroupofSelectedBranch();                         
                        }

                        // Passes the field rather than the property; both refer to the same object
                        // at this point.
                        SetBranchAddressAndRegistrationInfo(branch);
                    }
                    else if (propertyName == "Party")
                    {
                        if (Party == null)
                        {
                            // Re-enters this method for the new empty party, which already copies
                            // its address fields. The lines after it then read description, group
                            // and preferences from that empty object and reset the balance to 0.
                            Party = new PartyMstData();
                            Description = party.BaseData.Description;
                            PartyGroup = party.BaseData.Group.Name;
                            PartyCreditLimit = party.PreferencesData.CreditLimit;
                            PartyCreditDays = party.PreferencesData.DueDays;
                            PartyLeadDays = party.PreferencesData.LeadDays;
                            PartyBalance = 0;
                        }

                        if (Party != null)
                        {
                            // A non-null party whose id is 0 or less keeps Description, PartyGroup
                            // and the credit values from the previous party. Its address and
                            // registration fields are still copied below.
                            if (Party.BaseData.Id > 0)
                            {
                                Description = party.BaseData.Description;
                                PartyCreditLimit = party.PreferencesData.CreditLimit;
                                PartyCreditDays = party.PreferencesData.DueDays;
                                PartyLeadDays = party.PreferencesData.LeadDays;
                                PartyGroup = party.BaseData.Group.Name;
                            }
                        }

                        SetPartyAddressAndRegistrationInfo(party);
                    }
                    else if (propertyName == "Executive")
                    {
                        // This reaction and the similar ones below only swap null for an empty
                        // instance. The swap re-enters this method once with a non-null value, and
                        // the chain stops there.
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CostCentre")
                    {
                        if (CostCentre == null)
                        {
                            CostCentre = new CommonMstData();
                        }
                    }
                    else if (propertyName == "IBAccount")
                    {
                        if (IBAccount == null)
                        {
                            IBAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }

                        // The lookup uses the Id of Currency, the Id of ExchangeRateType and the
                        // header Date. Both objects are non-null here because each reaction swaps
                        // null for an empty object. The result goes through the ExchangeRate
                        // setter, so the body rows are updated within this step. After a null
                        // currency, the nested call has already fetched a rate, so the lookup runs
                        // twice.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        if (ExchangeRateType == null)
                        {
                            ExchangeRateType = new CommonMstData();
                        }

                        // Same lookup as for Currency, run with the new rate type.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName == "Division")
                    {
                        if (Division == null)
                        {
                            Division = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CustomerGroup")
                    {
                        if (CustomerGroup == null)
                        {
                            CustomerGroup = new MstType();
                        }
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            Transporter = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Reason")
                    {
                        if (Reason == null)
                        {
                            Reason = new CommonMstData();
                        }
                    }
                    else if (propertyName == "FinancerAccount")
                    {
                        if (FinancerAccount == null)
                        {
                            FinancerAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "ExchangeRate")
                    {
                        // A rate of 0 becomes 1. The nested call for the new value pushes 1 to the
                        // rows, and this call then pushes it again because ExchangeRate now reads
                        // 1. Negative rates are stored but never reach the rows or the footer.
                        if (ExchangeRate == 0)
                        {
                            ExchangeRate = 1;
                        }

                        if (ExchangeRate > 0)
                        {
                            // A Select with a side-effecting lambda does nothing until it is
                            // enumerated. ToList forces every body row to receive the new rate;
                            // the list it builds is discarded.
                            _viewModel._bodyDataSource.Select(x => { x.ExchangeRate = ExchangeRate; return x; }).ToList();
                            // This second pass runs after every rate has been set. It raises
                            // Amount on each row so that bindings on row amounts pick up the new
                            // rate.
                            _viewModel._bodyDataSource.Select(y => { y.FirePropertyChanged("Amount"); return y; }).ToList();

                            // The footer is refreshed last, once every row carries the new rate.
                            _viewModel.UpdateFooterData();
                        }
                    }
                    #endregion

                }
            }
        }
        #endregion

        #region Some Methods ~ CustomerGroup selection and address info when branch or party changed
        /// <summary>
        /// Chooses the header customer group from the selected branch, falling back to
        /// ConfigCustGroupId when the branch has none, and resets it to an empty MstType when
        /// neither supplies an id. It reads Branch.BaseData without a null check, so Branch must
        /// already be set; the Branch reaction ensures this before calling. If an id is found but
        /// the lookup in CustomerGroupList returns null or an id of 0 or less, CustomerGroup keeps
        /// its previous value. Example: branch group id 0 and ConfigCustGroupId 7 means group 7 is
        /// looked up in the list.
        /// </summary>
        public void SetCustomerGroupofSelectedBranch()
        {
            if (Branch.BaseData.Id > 0)
            {
                // A result of 0 or less means the branch has no customer group of its own.
                long branchCustomerGroupId = lh.GetCustomerGroupIdAccordingtoBranchId(Branch.BaseData.Id);

                if (branchCustomerGroupId > 0)
                {
                    MstType custGroupOfBranch = lh.GetMstTypeDataByGivenList(branchCustomerGroupId, _viewModel.CustomerGroupList);

                    if (custGroupOfBranch != null && custGroupOfBranch.Id > 0)
                    {
                        // The group found in the list is passed through ValidateWithGivenIdAndList
                        // against the same list before it is assigned.
                        CustomerGroup = lh.ValidateWithGivenIdAndList(custGroupOfBranch, _viewModel.CustomerGroupList);
                    }
                }
                else
                {
                    /*If selected branch has no customer group, then the Header Customer Group will be based on the POS Config Customer Group.*/
                    if (ConfigCustGroupId > 0)
                    {
                        // The fallback id is resolved against the same CustomerGroupList as a
                        // branch group would be.
                        MstType posConfigCustGrp = lh.GetMstTypeDataByGivenList(ConfigCustGroupId, _viewModel.CustomerGroupList);
                        if (posConfigCustGrp != null && posConfigCustGrp.Id > 0)
                        {
                            CustomerGroup = lh.ValidateWithGivenIdAndList(posConfigCustGrp, _viewModel.CustomerGroupList);
                        }
                    }
                    else
                    {
                        /*Customer Group is cleared if neither the branch nor the config has one.*/
                        CustomerGroup = null;
                        // With a subscriber attached, the null assignment above already swaps in
                        // an empty MstType. This second assignment still guarantees a non-null
                        // group when no subscriber is attached.
                        CustomerGroup = new MstType();
                    }
                }
            }
            else
            {
                /*Customer Group is cleared if no branch is selected.*/
                CustomerGroup = null;
                // Same null-then-empty sequence as above, used when the branch id is 0 or less.
                CustomerGroup = new MstType();
            }
        }

        /// <summary>
        /// Copies 14 address fields and 7 registration fields from branchMst into the Branch*
        /// properties, and each assignment raises its own notification. It dereferences AddressData
        /// and RegistrationInfoData directly, so both must be non-null on the object passed in.
        /// </summary>
        private void SetBranchAddressAndRegistrationInfo(PartyMstData branchMst)
        {
            BranchAddress1 = branchMst.AddressData.Address1;
            BranchAddress2 = branchMst.AddressData.Address2;
            BranchAddress3 = branchMst.AddressData.Address3;
            BranchCity = branchMst.AddressData.City;
            BranchState = branchMst.AddressData.State;
            BranchCountry = branchMst.AddressData.Country;
            BranchMobileNo = branchMst.AddressData.MobileNo;
            BranchAltMobileNo = branchMst.AddressData.AltMobileNo;
            BranchPIN = branchMst.AddressData.PIN;
            BranchOfficeNo = branchMst.AddressData.OfficeNo;
            BranchResidenceNo = branchMst.AddressData.ResidenceNo;
            BranchContactPerson = branchMst.AddressData.ContactPerson;
            BranchEmail = branchMst.AddressData.Email;
            BranchAltEmail = branchMst.AddressData.AltEmail;
            BranchPAN = branchMst.RegistrationInfoData.PAN;
            BranchTIN = branchMst.RegistrationInfoData.TIN;
            BranchGST = branchMst.RegistrationInfoData.GST;
            BranchCST = branchMst.RegistrationInfoData.CST;
            BranchLicenceNo = branchMst.RegistrationInfoData.LicenceNo;
            BranchCENo = branchMst.RegistrationInfoData.CENo;
            BranchCEDivision = branchMst.RegistrationInfoData.CEDivision;
        }

        /// <summary>
        /// Copies the name, 14 main-address fields, 14 delivery-address fields and 7 registration
        /// fields, 36 assignments in all, each raising its own notification. AddressData,
        /// DeliveryAddressData and RegistrationInfoData must all be non-null on the object passed
        /// in.
        /// </summary>
        private void SetPartyAddressAndRegistrationInfo(PartyMstData partyMst)
        {
            PartyName = partyMst.BaseData.Name;
            PartyAddress1 = partyMst.AddressData.Address1;
            PartyAddress2 = partyMst.AddressData.Address2;
            PartyAddress3 = partyMst.AddressData.Address3;
            PartyCity = partyMst.AddressData.City;
            PartyState = partyMst.AddressData.State;
            PartyCountry = partyMst.AddressData.Country;
            PartyMobileNo = partyMst.AddressData.MobileNo;
            PartyAltMobileNo = partyMst.AddressData.AltMobileNo;
            PartyPIN = partyMst.AddressData.PIN;
            PartyOfficeNo = partyMst.AddressData.OfficeNo;
            PartyResidenceNo = partyMst.AddressData.ResidenceNo;
            PartyContactPerson = partyMst.AddressData.ContactPerson;
            PartyEmail = partyMst.AddressData.Email;
            PartyAltEmail = partyMst.AddressData.AltEmail;
            PartySecAddress1 = partyMst.DeliveryAddressData.Address1;
            PartySecAddress2 = partyMst.DeliveryAddressData.Address2;
            PartySecAddress3 = partyMst.DeliveryAddressData.Address3;
            PartySecCity = partyMst.DeliveryAddressData.City;
            PartySecState = partyMst.DeliveryAddressData.State;
            PartySecCountry = partyMst.DeliveryAddressData.Country;
            PartySecMobileNo = partyMst.DeliveryAddressData.MobileNo;
            PartySecAltMobileNo = partyMst.DeliveryAddressData.AltMobileNo;
            PartySecPIN = partyMst.DeliveryAddressData.PIN;
            PartySecOfficeNo = partyMst.DeliveryAddressData.OfficeNo;
            PartySecResidenceNo = partyMst.DeliveryAddressData.ResidenceNo;
            PartySecContactPerson = partyMst.DeliveryAddressData.ContactPerson;
            PartySecEmail = partyMst.DeliveryAddressData.Email;
            PartySecAltEmail = partyMst.DeliveryAddressData.AltEmail;
            PartyPAN = partyMst.RegistrationInfoData.PAN;
            PartyTIN = partyMst.RegistrationInfoData.TIN;
            PartyGST = partyMst.RegistrationInfoData.GST;
            PartyCST = partyMst.RegistrationInfoData.CST;
            PartyLicenceNo = partyMst.RegistrationInfoData.LicenceNo;
            PartyCENo = partyMst.RegistrationInfoData.CENo;
            PartyCEDivision = partyMst.RegistrationInfoData.CEDivision;
        }


        #endregion

    }
}
