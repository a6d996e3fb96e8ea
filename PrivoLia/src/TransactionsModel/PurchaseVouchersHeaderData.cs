/*
 * Holds a purchase voucher's header as notifying properties and keeps dependent header fields and
 * the voucher's rows in step when key selections change. Each setter stores its value and calls
 * FirePropertyChanges. That method raises PropertyChanged, then reacts to chosen names: it swaps
 * null for an empty object, copies master address data, recomputes the due date or exchange rate,
 * and refreshes balances, rates and taxes across the owning view model's collections. Those
 * reactions set more properties, so one change can cascade. The constructor writes fields
 * directly, so no reaction runs until a property is first set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// Implements INotifyPropertyChanged so bound views see each change. Each setter must pass
    /// FirePropertyChanges the exact string that its matching branch there tests. If a property is
    /// renamed and only one of the two is updated, the notice still fires but the reaction silently
    /// stops running.
    /// </summary>
    public class PurchaseVouchersHeaderData : INotifyPropertyChanged
    {
        #region Member Variables

        /// <summary>
        /// Starts with an empty handler, so FirePropertyChanges can raise the event and run its
        /// reactions before any subscriber attaches. A subscriber removing its own handler cannot
        /// remove this one.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// The owning view model. FirePropertyChanges and the balance helper reach into its body,
        /// charges-and-deductions, payments and other-costs collections and call its summary and
        /// row methods. It must be non-null whenever a reacting property is set.
        /// </summary>
        private PurchaseVouchersViewModel _viewModel;

        /// <summary>
        /// Master lookup helper. It supplies address, delivery address, registration info, account
        /// preferences, item preferences and account balance for a given master id.
        /// </summary>
        private MasterPropertiesHelper _mph;

        /// <summary>
        /// Backs both LocalVoucherSeriesNo and VoucherSeriesNo. Writing either changes the value
        /// read by both, but each raises only its own name.
        /// </summary>
        private string localVoucherSeriesNo       = string.Empty;
        private string agentAddress1              = string.Empty;
        private string agentAddress2              = string.Empty;
        private string agentAddress3              = string.Empty;
        private string agentCity                  = string.Empty;
        private string agentState                 = string.Empty;
        private string agentCountry               = string.Empty;
        private string agentPIN                   = string.Empty;
        private string agentMobileNo              = string.Empty;
        private string agentAltMobileNo           = string.Empty;
        private string agentOfficeNo              = string.Empty;
        private string agentResidenceNo           = string.Empty;
        private string agentContactPerson         = string.Empty;
        private string agentEmail                 = string.Empty;
        private string agentAltEmail              = string.Empty;
        private string agentPAN                   = string.Empty;
        private string agentTIN                   = string.Empty;
        private string agentGST                   = string.Empty;
        private string agentCST                   = string.Empty;
        private string agentLicenceNo             = string.Empty;
        private string agentCENo                  = string.Empty;
        private string agentCEDivision            = string.Empty;
        private string agentName                  = string.Empty;
        private string agentGroup                 = string.Empty;
        private string agentCode                  = string.Empty;
        private string agentDescription           = string.Empty;
        private bool   negativeStock              = false;
        private bool   qtyPopUp                   = false;
        private bool   fIFO                       = false;
        private bool   fQWDA                      = false;
        private int    partyActualCreditDays      = 0;
        /// <summary>
        /// Starts at the session's default date rather than the current time, unlike most dates
        /// here. Nothing in this class reacts to ExpiryDate.
        /// </summary>
        private DateTime expiryDate               = LoginUserSession._defaultDate;
        private int    dNPS                       = 0;
        private bool   sMarkUp                    = false;
        private int    rc                         = 0;
        private bool   amltsr                     = false;
        private decimal discAmount                = 0;
        private decimal marginPercentage          = 0;
        private decimal salesDiscPercentage       = 0;
        private string  styleNo                   = string.Empty;
        /// <summary>
        /// Starts at 1, matching exchangeRate. The Date, Currency and ExchangeRateType branches
        /// overwrite it with each fresh rate. Setting CostingExchangeRate directly triggers no
        /// reaction.
        /// </summary>
        private decimal costingExchangeRate       = 1;
        private CommonMstData rack                  = new CommonMstData();
        private int    isTBDisable                = 0;
        private int    isBSD                      = 0;
        private string consignmentNo              = string.Empty;
        private decimal ratioWithVAT              = 0;
        private decimal ratioWithoutVAT           = 0;
        private string info4                      = string.Empty;
        private string info3                      = string.Empty;
        private string info2                      = string.Empty;
        private string info1                      = string.Empty;
        private int    fcForm                     = 0;
        /// <summary>
        /// Public field, so setting it raises no notice. The Date branch reads it and skips the
        /// price-list refresh of rows while it is true; the tax refresh and exchange-rate lookup
        /// still run.
        /// </summary>
        public bool    IsImportPrinting           = false;
        private bool   notAllowLTIContent         = false;
        private int    cotq                       = 0;
        private int    cotqForConfiguration       = 0;
        private int    nonInventoryForConfiguration = 0;
        private int    nonInventory               = 0;
        private bool   afqzbv                     = false;
        /// <summary>
        /// Compared with StorageBin.Id when return balances are computed. When the two are equal,
        /// each row's pending raised quantity is added back into its return balance.
        /// </summary>
        private long   editBinId                  = 0;
        private decimal  validPendingSetoffValue  = 0;
        private int    dNIP                       = 0;
        private string orderVNo                   = string.Empty;
        private string deliveryVNo                = string.Empty;
        private string transactedUser             = string.Empty;
        private decimal  discRate                 = 0;
        private decimal  addlDiscRate             = 0;
        private bool   againstInvNo               = false;
        private string invRefBillNo               = string.Empty;
        private string invRefBillDate             = string.Empty;
        private string invDate                    = string.Empty;
        private string invNo                      = string.Empty;
        private string mrVNo                      = string.Empty;
        private CommonMstData costCentre            = new CommonMstData();
        private CommonMstData product               = new CommonMstData();
        private string serialNo                   = string.Empty;
        private BarcodePolicyMstData barcodePolicyData = new BarcodePolicyMstData();
        private int    import                     = 0;
        private CommonMstData partyAlias            = new CommonMstData();
        private CommonMstData partyAliasCode        = new CommonMstData();
        private int    manualVoucher              = 0;
        private decimal partyBalance                = 0;
        private string partyGroup                 = string.Empty;
        private decimal partyCreditLimit            = 0;
        private int    partyCreditDays            = 0;
        private int    partyLeadDays              = 0;
        private CommonMstData proCategory           = new CommonMstData();
        private CommonMstData transitBin            = new CommonMstData();
        private CommonMstData rejectedBin           = new CommonMstData();
        private CommonMstData acceptedBin           = new CommonMstData();
        private CommonMstData storageBin            = new CommonMstData();
        private int    salesDays                  = 0;
        private int    stockDays                  = 0;
        private int    leadTime                   = 0;
        private CommonMstData productCategory       = new CommonMstData();
        private CommonMstData zone                  = new CommonMstData();
        private CommonMstData toBranch              = new CommonMstData();
        private CommonMstData toLocation            = new CommonMstData();
        private CommonMstData fromBranch            = new CommonMstData();
        private CommonMstData transitLocation       = new CommonMstData();
        private decimal lCPercentage                = 0;
        /// <summary>
        /// Starts at 1, not 0. The ExchangeRate branch only refreshes rows when the rate is above
        /// zero, so this default already counts as a usable rate.
        /// </summary>
        private decimal exchangeRate                = 1;
        private CommonMstData currency              = new CommonMstData();
        private CommonMstData exchangeRateType      = new CommonMstData();
        private string lastVNo                    = string.Empty;
        private bool   inclusive                  = false;
        private CommonMstData agent                 = new CommonMstData();
        private CommonMstData transporter           = new CommonMstData();
        private string broker                     = string.Empty;
        private string waybill                    = string.Empty;
        private string vehicle                    = string.Empty;
        private string driver                     = string.Empty;
        private string description                = string.Empty;
        private string lrNo                       = string.Empty;
        /// <summary>
        /// Initialised to the client clock. The voucher date in the constructor comes from the
        /// server instead, so the two can differ until LRDate is set.
        /// </summary>
        private DateTime lrDate                     = DateTime.Now;
        private string voucherSeries              = string.Empty;
        private int    voucherNo                  = 0;
        /// <summary>
        /// Overwritten in the constructor with the server date. The due date, exchange rate and row
        /// rates are all derived from this field.
        /// </summary>
        private DateTime date                       = DateTime.Now;
        /// <summary>
        /// Derived from date plus credit days by the Party and PartyCreditDays branches. It is not
        /// recomputed when Date alone changes.
        /// </summary>
        private DateTime dueDate                    = DateTime.Now;
        private DateTime effectiveFrom              = DateTime.Now;
        private CommonMstData branch                = new CommonMstData();
        private string branchAddress1             = string.Empty;
        private string branchAddress2             = string.Empty;
        private string branchAddress3             = string.Empty;
        private string branchCity                 = string.Empty;
        private string branchState                = string.Empty;
        private string branchCountry              = string.Empty;
        private string branchPIN                  = string.Empty;
        private string branchMobileNo             = string.Empty;
        private string branchAltMobileNo          = string.Empty;
        private string branchOfficeNo             = string.Empty;
        private string branchResidenceNo          = string.Empty;
        private string branchContactPerson        = string.Empty;
        private string branchEmail                = string.Empty;
        private string branchAltEmail             = string.Empty;
        private string branchPAN                  = string.Empty;
        private string branchTIN                  = string.Empty;
        private string branchGST                  = string.Empty;
        private string branchCST                  = string.Empty;
        private string branchLicenceNo            = string.Empty;
        private string branchCENo                 = string.Empty;
        private string branchCEDivision           = string.Empty;
        private CommonMstData location               = new CommonMstData();
        private CommonMstData party                  = new CommonMstData();
        private CommonMstData partyForConfiguration  = new CommonMstData();
        private string partyName                   = string.Empty;
        private string partyCode                   = string.Empty;
        private string partyAddress1               = string.Empty;
        private string partyAddress2               = string.Empty;
        private string partyAddress3               = string.Empty;
        private string partyCity                   = string.Empty;
        private string partyState                  = string.Empty;
        private string partyCountry                = string.Empty;
        private string partyPIN                    = string.Empty;
        private string partyMobileNo               = string.Empty;
        private string partyAltMobileNo            = string.Empty;
        private string partyOfficeNo               = string.Empty;
        private string partyResidenceNo            = string.Empty;
        private string partyContactPerson          = string.Empty;
        private string partyEmail                  = string.Empty;
        private string partyAltEmail               = string.Empty;
        private string partySecAddress1            = string.Empty;
        private string partySecAddress2            = string.Empty;
        private string partySecAddress3            = string.Empty;
        private string partySecCity                = string.Empty;
        private string partySecState               = string.Empty;
        private string partySecCountry             = string.Empty;
        private string partySecPIN                 = string.Empty;
        private string partySecMobileNo            = string.Empty;
        private string partySecAltMobileNo         = string.Empty;
        private string partySecOfficeNo            = string.Empty;
        private string partySecResidenceNo         = string.Empty;
        private string partySecContactPerson       = string.Empty;
        private string partySecEmail               = string.Empty;
        private string partySecAltEmail            = string.Empty;
        private string partyPAN                    = string.Empty;
        private string partyTIN                    = string.Empty;
        private string partyGST                    = string.Empty;
        private string partyCST                    = string.Empty;
        private string partyLicenceNo              = string.Empty;
        private string partyCENo                   = string.Empty;
        private string partyCEDivision             = string.Empty;
        private CommonMstData contraAccount         = new CommonMstData();
        private CommonMstData contraAccountForConfiguration = new CommonMstData();
        private CommonMstData stAccount             = new CommonMstData();
        private CommonMstData vatAccount            = new CommonMstData();
        private CommonMstData cstAccount            = new CommonMstData();
        private CommonMstData roundoffAccount       = new CommonMstData();
        private CommonMstData taxClass              = new CommonMstData();
        private CommonMstData taxType               = new CommonMstData();
        private CommonMstData priceList             = new CommonMstData();
        private CommonMstData rrpPriceList          = new CommonMstData();
        private CommonMstData voucherType           = new CommonMstData();
        private CommonMstData tCSAccount            = new CommonMstData();
        private string copyVNo                    = string.Empty;
        private CommonMstData executive             = new CommonMstData();
        private CommonMstData unit                  = new CommonMstData();
        private string refBillNo                  = string.Empty;
        private DateTime refBillDate                = DateTime.Now;
        private string remarks                    = string.Empty;
        private DateTime udc1                       = DateTime.Now;
        private DateTime udc2                       = DateTime.Now;
        private decimal  udc3                       = 0;
        private decimal  udc4                       = 0;
        private decimal  udc5                       = 0;
        private string udc6                       = string.Empty;
        private string udc7                       = string.Empty;
        private string udc8                       = string.Empty;
        private string udc9                       = string.Empty;
        private string udc10                      = string.Empty;
        private int    manualTaxes                = 0;
        private decimal lICPercentage               = 0;
        private CommonMstData taxClassForConfiguration = new CommonMstData();
        private int    isEInvoice                 = 0;
        private int    isEWaybill                 = 0;
        private string eInvIRN                    = string.Empty;
        private string eInvAckNo                  = string.Empty;
        private string eInvAckDate                = string.Empty;
        private string eInvQRCode                 = string.Empty;
        private string eInvCategory               = string.Empty;
        private string eInvRegRev                 = string.Empty;
        private string eInvDocType                = string.Empty;
        private string eInvDocNo                  = string.Empty;
        private string eInvDocDate                = string.Empty;
        private string eInvIGSTOnINTRA            = string.Empty;
        /// <summary>
        /// Starts as "N", while every other EInv string starts empty.
        /// </summary>
        private string eInvEComGSTIN              = "N";

        /// <summary>
        /// The EWb fields below are plain notifying properties. No branch in FirePropertyChanges
        /// reacts to them, and their state-code objects are not replaced when set to null.
        /// </summary>
        private bool   isEwaybillEntered          = false;
        private string eWbNo                      = string.Empty;
        private string eWbDt                      = string.Empty;
        private string eWbValidTill                 = string.Empty;
        private string eWbDispName                = string.Empty;
        private string eWbDispAddress1            = string.Empty;
        private string eWbDispAddress2            = string.Empty;
        private string eWbDispLocation            = string.Empty;
        private int    eWbDispPin                 = 0;
        private CommonMstData eWbDispStatecode      = new CommonMstData();
        private string eWbShipGSTIN               = string.Empty;
        private string eWbShipLegalName           = string.Empty;
        private string eWbShipTradeName           = string.Empty;
        private string eWbShipAddress1            = string.Empty;
        private string eWbShipAddress2            = string.Empty;
        private string eWbShipLocation            = string.Empty;
        private int    eWbShipPin                 = 0;
        private CommonMstData eWbShipStatecode      = new CommonMstData();
        private string eWbTrpDocNo                = string.Empty;
        private DateTime eWbTrpDocDate              = DateTime.Now;
        private string eWbTrpId                   = string.Empty;
        private string eWbTrpName                 = string.Empty;
        private int    eWbDistance                = 0;
        private CommonMstData eWbModeOfTrp          = new CommonMstData();
        private CommonMstData eWbVehicleType        = new CommonMstData();
        private string eWbVehicleNo               = string.Empty;
        #endregion

        #region Constructor 

        /// <summary>
        /// Shared list helper. It gives the server date at construction, exchange-rate lookups, and
        /// the master record used for the agent's group name.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// Takes the owning view model and prepares defaults. Fields are written directly rather
        /// than through properties, so no notices fire and no row or lookup work runs during
        /// construction.
        /// </summary>
        public PurchaseVouchersHeaderData(PurchaseVouchersViewModel viewModel)
        {
            // Created before date is assigned below, because the server date comes from this
            // helper.
            lh = new ListHelper();

            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();

            // These reassignments repeat the field initialisers, leaving each listed reference as
            // a fresh empty object once construction ends.
            branch                = new CommonMstData();
            location              = new CommonMstData();
            party                 = new CommonMstData();
            contraAccount         = new CommonMstData();
            vatAccount            = new CommonMstData();
            roundoffAccount       = new CommonMstData();
            taxType               = new CommonMstData();
            priceList             = new CommonMstData();
            rrpPriceList          = new CommonMstData();
            voucherType           = new CommonMstData();
            executive             = new CommonMstData();
            unit                  = new CommonMstData();

            toBranch              = new CommonMstData();
            fromBranch            = new CommonMstData();
            toLocation            = new CommonMstData();
            transitLocation       = new CommonMstData();
            zone                  = new CommonMstData();
            productCategory       = new CommonMstData();

            // The voucher date starts from the server's date, not the local clock. Because the
            // field is written directly, DueDate and ExchangeRate are not derived from it here.
            date                  = lh.GetServerDate();
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Shares its backing field with VoucherSeriesNo but notifies under its own name.
        /// </summary>
        public string LocalVoucherSeriesNo
        {
            get { return localVoucherSeriesNo; }
            set { localVoucherSeriesNo = value; FirePropertyChanges("LocalVoucherSeriesNo"); }
        }
        /// <summary>
        /// The Agent address and registration properties are normally filled by SetAgentAddressData
        /// and SetAgentRegistrationInfoData when Agent changes. Setting one directly just stores it
        /// and notifies.
        /// </summary>
        public string AgentAddress1
        {
            get { return agentAddress1; }
            set { agentAddress1 = value; FirePropertyChanges("AgentAddress1"); }
        }

        public string AgentAddress2
        {
            get { return agentAddress2; }
            set { agentAddress2 = value; FirePropertyChanges("AgentAddress2"); }
        }

        public string AgentAddress3
        {
            get { return agentAddress3; }
            set { agentAddress3 = value; FirePropertyChanges("AgentAddress3"); }
        }

        public string AgentCity
        {
            get { return agentCity; }
            set { agentCity = value; FirePropertyChanges("AgentCity"); }
        }

        public string AgentState
        {
            get { return agentState; }
            set { agentState = value; FirePropertyChanges("AgentState"); }
        }

        public string AgentCountry
        {
            get { return agentCountry; }
            set { agentCountry = value; FirePropertyChanges("AgentCountry"); }
        }

        public string AgentMobileNo
        {
            get { return agentMobileNo; }
            set { agentMobileNo = value; FirePropertyChanges("AgentMobileNo"); }
        }

        public string AgentAltMobileNo
        {
            get { return agentAltMobileNo; }
            set { agentAltMobileNo = value; FirePropertyChanges("AgentAltMobileNo"); }
        }

        public string AgentPIN
        {
            get { return agentPIN; }
            set { agentPIN = value; FirePropertyChanges("AgentPIN"); }
        }

        public string AgentOfficeNo
        {
            get { return agentOfficeNo; }
            set { agentOfficeNo = value; FirePropertyChanges("AgentOfficeNo"); }
        }

        public string AgentResidenceNo
        {
            get { return agentResidenceNo; }
            set { agentResidenceNo = value; FirePropertyChanges("AgentResidenceNo"); }
        }

        public string AgentContactPerson
        {
            get { return agentContactPerson; }
            set { agentContactPerson = value; FirePropertyChanges("AgentContactPerson"); }
        }

        public string AgentEmail
        {
            get { return agentEmail; }
            set { agentEmail = value; FirePropertyChanges("AgentEmail"); }
        }

        public string AgentAltEmail
        {
            get { return agentAltEmail; }
            set { agentAltEmail = value; FirePropertyChanges("AgentAltEmail"); }
        }

        public string AgentPAN
        {
            get { return agentPAN; }
            set { agentPAN = value; FirePropertyChanges("AgentPAN"); }
        }

        public string AgentTIN
        {
            get { return agentTIN; }
            set { agentTIN = value; FirePropertyChanges("AgentTIN"); }
        }

        public string AgentGST
        {
            get { return agentGST; }
            set { agentGST = value; FirePropertyChanges("AgentGST"); }
        }

        public string AgentCST
        {
            get { return agentCST; }
            set { agentCST = value; FirePropertyChanges("AgentCST"); }
        }

        public string AgentLicenceNo
        {
            get { return agentLicenceNo; }
            set { agentLicenceNo = value; FirePropertyChanges("AgentLicenceNo"); }
        }
        public string AgentCENo
        {
            get { return agentCENo; }
            set { agentCENo = value; FirePropertyChanges("AgentCENo"); }
        }
        public string AgentCEDivision
        {
            get { return agentCEDivision; }
            set { agentCEDivision = value; FirePropertyChanges("AgentCEDivision"); }
        }
        /// <summary>
        /// Overwritten from Agent.Name each time Agent is set, so a manual edit lasts only until
        /// the next Agent change.
        /// </summary>
        public string AgentName
        {
            get { return agentName; }
            set { agentName = value; FirePropertyChanges("AgentName"); }
        }
        /// <summary>
        /// Filled from the name of the master record found through Agent.ParentId when Agent
        /// changes.
        /// </summary>
        public string AgentGroup
        {
            get { return agentGroup; }
            set { agentGroup = value; FirePropertyChanges("AgentGroup"); }
        }
        public string AgentCode
        {
            get { return agentCode; }
            set { agentCode = value; FirePropertyChanges("AgentCode"); }
        }
        public string AgentDescription
        {
            get { return agentDescription; }
            set { agentDescription = value; FirePropertyChanges("AgentDescription"); }
        }

        public bool NegativeStock
        {
            get { return negativeStock; }
            set { negativeStock = value; FirePropertyChanges("NegativeStock"); }
        }
        public bool QtyPopUp
        {
            get { return qtyPopUp; }
            set { qtyPopUp = value; FirePropertyChanges("QtyPopUp"); }
        }
        public bool FIFO
        {
            get { return fIFO; }
            set { fIFO = value; FirePropertyChanges("FIFO"); }
        }
        public bool FQWDA
        {
            get { return fQWDA; }
            set { fQWDA = value; FirePropertyChanges("FQWDA"); }
        }
        /// <summary>
        /// Set to the account's due days alongside PartyCreditDays when a party is chosen. Unlike
        /// PartyCreditDays, changing it does not move DueDate.
        /// </summary>
        public int PartyActualCreditDays
        {
            get { return partyActualCreditDays; }
            set { partyActualCreditDays = value; FirePropertyChanges("PartyActualCreditDays"); }
        }
        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; FirePropertyChanges("ExpiryDate"); }
        }
        public int DNPS
        {
            get { return dNPS; }
            set { dNPS = value; FirePropertyChanges("DNPS"); }
        }
        public bool SMarkUp
        {
            get { return sMarkUp; }
            set { sMarkUp = value; FirePropertyChanges("SMarkUp"); }
        }
        public int RC
        {
            get { return rc; }
            set { rc = value; FirePropertyChanges("RC"); }
        }
        public bool AMLTSR
        {
            get { return amltsr; }
            set { amltsr = value; FirePropertyChanges("AMLTSR"); }
        }
        public decimal DiscAmount
        {
            get { return discAmount; }
            set { discAmount = value; FirePropertyChanges("DiscAmount"); }
        }
        public decimal MarginPercentage
        {
            get { return marginPercentage; }
            set { marginPercentage = value; FirePropertyChanges("MarginPercentage"); }
        }
        public decimal SalesDiscPercentage
        {
            get { return salesDiscPercentage; }
            set { salesDiscPercentage = value; FirePropertyChanges("SalesDiscPercentage"); }
        }

        public string StyleNo
        {
            get { return styleNo; }
            set { styleNo = value; FirePropertyChanges("StyleNo"); }
        }

        /// <summary>
        /// Plain notifying property. The rate-lookup branches keep it equal to ExchangeRate after
        /// each lookup, but a direct change here does not reprice rows.
        /// </summary>
        public decimal CostingExchangeRate
        {
            get { return costingExchangeRate; }
            set { costingExchangeRate = value; FirePropertyChanges("CostingExchangeRate"); }
        }

        /// <summary>
        /// Setting null is turned into a fresh empty object by FirePropertyChanges, which raises
        /// the notice a second time.
        /// </summary>
        public CommonMstData Rack
        {
            get { return rack; }
            set { rack = value; FirePropertyChanges("Rack"); }
        }

        public int IsTBDisable
        {
            get { return isTBDisable; }
            set { isTBDisable = value; FirePropertyChanges("IsTBDisable"); }
        }
        public int IsBSD
        {
            get { return isBSD; }
            set { isBSD = value; FirePropertyChanges("IsBSD"); }
        }
        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set { consignmentNo = value; FirePropertyChanges("ConsignmentNo"); }
        }
        public decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set { ratioWithVAT = value; FirePropertyChanges("RatioWithVAT"); }
        }

        public decimal RatioWithoutVAT
        {
            get { return ratioWithoutVAT; }
            set { ratioWithoutVAT = value; FirePropertyChanges("RatioWithoutVAT"); }
        }
        public string Info4
        {
            get { return info4; }
            set { info4 = value; FirePropertyChanges("Info4"); }
        }

        public string Info3
        {
            get { return info3; }
            set { info3 = value; FirePropertyChanges("Info3"); }
        }
        public string Info2
        {
            get { return info2; }
            set { info2 = value; FirePropertyChanges("Info2"); }
        }

        public string Info1
        {
            get { return info1; }
            set { info1 = value; FirePropertyChanges("Info1"); }
        }
        public int FCForm
        {
            get { return fcForm; }
            set { fcForm = value; FirePropertyChanges("FCForm"); }
        }

        public bool NotAllowLTIContent
        {
            get { return notAllowLTIContent; }
            set { notAllowLTIContent = value; FirePropertyChanges("NotAllowLTIContent"); }
        }
        public int COTQ
        {
            get { return cotq; }
            set { cotq = value; FirePropertyChanges("COTQ"); }
        }
        public int COTQForConfiguration
        {
            get { return cotqForConfiguration; }
            set { cotqForConfiguration = value; FirePropertyChanges("COTQForConfiguration"); }
        }
        public int NonInventoryForConfiguration
        {
            get { return nonInventoryForConfiguration; }
            set { nonInventoryForConfiguration = value; FirePropertyChanges("NonInventoryForConfiguration"); }
        }
        public int NonInventory
        {
            get { return nonInventory; }
            set { nonInventory = value; FirePropertyChanges("NonInventory"); }
        }
        public bool AFQZBV
        {
            get { return afqzbv; }
            set { afqzbv = value; FirePropertyChanges("AFQZBV"); }
        }
        /// <summary>
        /// See editBinId. No reaction runs when it changes.
        /// </summary>
        public long EditBinId
        {
            get { return editBinId; }
            set { editBinId = value; FirePropertyChanges("EditBinId"); }
        }

        public decimal ValidPendingSetoffValue
        {
            get { return validPendingSetoffValue; }
            set { validPendingSetoffValue = value; FirePropertyChanges("ValidPendingSetoffValue"); }
        }
        public int DNIP
        {
            get { return dNIP; }
            set { dNIP = value; FirePropertyChanges("DNIP"); }
        }
        public string TransactedUser
        {
            get { return transactedUser; }
            set { transactedUser = value; FirePropertyChanges("TransactedUser"); }
        }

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
        /// Null is replaced with an empty object, and the notice fires again.
        /// </summary>
        public CommonMstData CostCentre
        {
            get { return costCentre; }
            set { costCentre = value; FirePropertyChanges("CostCentre"); }
        }
        /// <summary>
        /// Null becomes an empty object. Row balances and rates use each row's own Product, not
        /// this one.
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
        public int Import
        {
            get { return import; }
            set { import = value; FirePropertyChanges("Import"); }
        }
        /// <summary>
        /// Unlike PartyAliasCode, a null assigned here is stored as is.
        /// </summary>
        public CommonMstData PartyAlias
        {
            get { return partyAlias; }
            set { partyAlias = value; FirePropertyChanges("PartyAlias"); }
        }
        public CommonMstData PartyAliasCode
        {
            get { return partyAliasCode; }
            set { partyAliasCode = value; FirePropertyChanges("PartyAliasCode"); }
        }
        public int ManualVoucher
        {
            get { return manualVoucher; }
            set { manualVoucher = value; FirePropertyChanges("ManualVoucher"); }
        }
        /// <summary>
        /// Filled from the master balance lookup when a party with an id above zero is chosen. A
        /// party reset leaves the previous balance in place.
        /// </summary>
        public decimal PartyBalance
        {
            get { return partyBalance; }
            set { partyBalance = value; FirePropertyChanges("PartyBalance"); }
        }
        public string PartyGroup
        {
            get { return partyGroup; }
            set { partyGroup = value; FirePropertyChanges("PartyGroup"); }
        }
        public decimal PartyCreditLimit
        {
            get { return partyCreditLimit; }
            set { partyCreditLimit = value; FirePropertyChanges("PartyCreditLimit"); }
        }
        /// <summary>
        /// Setting it moves DueDate: for example, 30 gives Date plus 30 days, while 0 or a negative
        /// value gives DueDate equal to Date.
        /// </summary>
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
        /// A separate field from ProductCategory. Null is stored as is here, while ProductCategory
        /// replaces null.
        /// </summary>
        public CommonMstData ProCategory
        {
            get { return proCategory; }
            set { proCategory = value; FirePropertyChanges("ProCategory"); }
        }
        /// <summary>
        /// Null is replaced with an empty object. No balance work is tied to it.
        /// </summary>
        public CommonMstData TransitBin
        {
            get { return transitBin; }
            set { transitBin = value; FirePropertyChanges("TransitBin"); }
        }
        public int SalesDays
        {
            get { return salesDays; }
            set { salesDays = value; FirePropertyChanges("SalesDays"); }
        }
        /// <summary>
        /// Each change makes every row whose product id is above zero recompute its reorder level.
        /// </summary>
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
        /// <summary>
        /// Null becomes an empty object, and the notice is raised again.
        /// </summary>
        public CommonMstData ProductCategory
        {
            get { return productCategory; }
            set { productCategory = value; FirePropertyChanges("ProductCategory"); }
        }
        /// <summary>
        /// Plain notifying property with no null replacement or reaction.
        /// </summary>
        public CommonMstData Zone
        {
            get { return zone; }
            set { zone = value; FirePropertyChanges("Zone"); }
        }
        /// <summary>
        /// Null is replaced with an empty object. ToLocation behaves the same way, but neither
        /// triggers balance work.
        /// </summary>
        public CommonMstData ToBranch
        {
            get{ return toBranch;}
            set { toBranch = value; FirePropertyChanges("ToBranch");}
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
        /// <summary>
        /// Plain notifying property. Null is stored as is.
        /// </summary>
        public CommonMstData TransitLocation
        {
            get { return transitLocation; }
            set { transitLocation = value; FirePropertyChanges("TransitLocation"); }
        }
        public decimal LCPercentage
        {
            get { return lCPercentage; }
            set { lCPercentage = value; FirePropertyChanges("LCPercentage"); }
        }

        /// <summary>
        /// A value above zero re-raises notices on active rows, charges, payments and other costs,
        /// then refreshes the footer and charge summary. Zero or below changes nothing else.
        /// </summary>
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanges("ExchangeRate"); }
        }
        /// <summary>
        /// Setting it looks up a new ExchangeRate for the currency, rate type and Date, which
        /// cascades into the row refresh.
        /// </summary>
        public CommonMstData Currency
        {
            get { return currency; }
            set { currency = value; FirePropertyChanges("Currency"); }
        }

        /// <summary>
        /// Null becomes an empty object. Balances are not recomputed for this bin.
        /// </summary>
        public CommonMstData RejectedBin
        {
            get { return rejectedBin; }
            set { rejectedBin = value; FirePropertyChanges("RejectedBin"); }
        }
        /// <summary>
        /// Each change recomputes every row's Balance for Branch, Location and this bin.
        /// </summary>
        public CommonMstData AcceptedBin
        {
            get { return acceptedBin;}
            set { acceptedBin = value; FirePropertyChanges("AcceptedBin"); }
        }
        /// <summary>
        /// Like Currency, each change looks up a fresh ExchangeRate and copies it into
        /// CostingExchangeRate.
        /// </summary>
        public CommonMstData ExchangeRateType
        {
            get { return exchangeRateType; }
            set { exchangeRateType = value; FirePropertyChanges("ExchangeRateType"); }
        }
        /// <summary>
        /// Null becomes an empty object. A bin is cleared when Location has no id, and row balances
        /// are refreshed.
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
        /// Toggling it recomputes taxes and inclusive fields on rows with a product, then
        /// other-costs totals, but only when the body has rows.
        /// </summary>
        public bool Inclusive
        {
            get { return inclusive; }
            set { inclusive = value; FirePropertyChanges("Inclusive"); }
        }
        /// <summary>
        /// Setting it copies name, group, code, description, address and registration details into
        /// the Agent fields.
        /// </summary>
        public CommonMstData Agent
        {
            get { return agent; }
            set { agent = value; FirePropertyChanges("Agent"); }
        }
        /// <summary>
        /// Null becomes an empty object. No other reaction runs.
        /// </summary>
        public CommonMstData Transporter
        {
            get { return transporter; }
            set { transporter = value; FirePropertyChanges("Transporter"); }
        }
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
        /// This and the next two give read-only text views of lrDate in fixed patterns. They raise
        /// no notices of their own, so bindings refresh only when something raises LRDate or their
        /// own name.
        /// </summary>
        public string LRDateAsString
        {
            get { return lrDate.ToString("yyyy-MM-dd"); }
        }

        public string LRDateAsddMMyyyy
        {
            get { return lrDate.ToString("dd-MM-yyyy"); }
        }

        public string LRDateAsMMddyyyy
        {
            get { return lrDate.ToString("MM-dd-yyyy"); }
        }
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set { voucherSeries = value; FirePropertyChanges("VoucherSeries"); }
        }
        /// <summary>
        /// Plain notifying property. No reaction runs and it is not tied to VoucherSeries.
        /// </summary>
        public int VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; FirePropertyChanges("VoucherNo"); }
        }

        /// <summary>
        /// Alias of LocalVoucherSeriesNo that reads and writes the same field.
        /// </summary>
        public string VoucherSeriesNo
        {
            get { return localVoucherSeriesNo; }
            set { localVoucherSeriesNo = value; FirePropertyChanges("VoucherSeriesNo"); }
        }
        /// <summary>
        /// Setting it reprices rows from the price list, recomputes row taxes, looks up a new
        /// exchange rate and restamps charges with the new date. It does not move DueDate.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanges("Date"); }
        }
        /// <summary>
        /// Returns the same text as DateAsyyyyMMdd. Both format date in the same year-month-day
        /// pattern.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }

        public string DateAsMMddyyyy
        {
            get { return date.ToString("MM-dd-yyyy"); }
        }
        /// <summary>
        /// Usually derived from Date and the party's credit days, but a direct set is kept until
        /// the next Party or PartyCreditDays change.
        /// </summary>
        public DateTime DueDate
        {
            get { return dueDate; }
            set { dueDate = value; FirePropertyChanges("DueDate"); }
        }
        public string DueDateAsString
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

        public string DueDateAsyyyyMMdd
        {
            get { return dueDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Plain date with fixed-format text views below. No reaction runs.
        /// </summary>
        public DateTime EffectiveFrom
        {
            get { return effectiveFrom; }
            set { effectiveFrom = value; FirePropertyChanges("EffectiveFrom"); }
        }
        public string EffectiveFromAsString
        {
            get { return effectiveFrom.ToString("yyyy-MM-dd"); }
        }

        public string EffectiveFromAsddMMyyyy
        {
            get { return effectiveFrom.ToString("dd-MM-yyyy"); }
        }

        public string EffectiveFromAsMMddyyyy
        {
            get { return effectiveFrom.ToString("MM-dd-yyyy"); }
        }

        public string EffectiveFromAsyyyyMMdd
        {
            get { return effectiveFrom.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Changing it refreshes row balances and copies the branch address and registration
        /// details. For imported vouchers with branch-wise accounts enabled, it also resets the
        /// body rows.
        /// </summary>
        public CommonMstData Branch
        {
            get{ return branch;}
            set { branch = value; FirePropertyChanges("Branch"); }
        }

        /// <summary>
        /// The Branch address and registration properties are filled from master data whenever
        /// Branch is set, overwriting manual edits.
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
        /// A location with an id is cleared when Branch has no id. Otherwise row balances are
        /// refreshed for the new branch and location pair.
        /// </summary>
        public CommonMstData Location
        {
            get { return location; }
            set { location = value; FirePropertyChanges("Location"); }
        }

        /// <summary>
        /// The main reaction point. It pulls credit terms, balance, group, currencies, price list,
        /// executive and address data for the chosen account, and recomputes DueDate.
        /// </summary>
        public CommonMstData Party
        {
            get { return party; }
            set { party = value; FirePropertyChanges("Party"); }
        }
        /// <summary>
        /// Null becomes an empty object. No lookups run, unlike Party.
        /// </summary>
        public CommonMstData PartyForConfiguration
        {
            get { return partyForConfiguration; }
            set { partyForConfiguration = value; FirePropertyChanges("PartyForConfiguration"); }
        }
        /// <summary>
        /// Overwritten from Party.Name and Party.Code by SetPartyAddressData on every Party change.
        /// </summary>
        public string PartyName
        {
            get { return partyName; }
            set { partyName = value; FirePropertyChanges("PartyName"); }
        }

        public string PartyCode
        {
            get { return partyCode; }
            set { partyCode = value; FirePropertyChanges("PartyCode"); }
        }

        /// <summary>
        /// Primary Party address fields, copied from the account's main address each time Party is
        /// set.
        /// </summary>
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
        /// The PartySec fields are copied from the account's delivery address lookup, not its main
        /// address.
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
        /// Party registration fields, copied from the registration lookup for the party id on each
        /// Party change.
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
        /// Null becomes an empty object. When product-wise purchase accounts are enabled and rows
        /// exist, each row with a product resets its purchase account.
        /// </summary>
        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; FirePropertyChanges("ContraAccount"); }
        }
        public CommonMstData ContraAccountForConfiguration
        {
            get { return contraAccountForConfiguration; }
            set { contraAccountForConfiguration = value; FirePropertyChanges("ContraAccountForConfiguration"); }
        }
        /// <summary>
        /// Plain notifying property. Null is stored as is.
        /// </summary>
        public CommonMstData STAccount
        {
            get { return stAccount; }
            set { stAccount = value; FirePropertyChanges("STAccount"); ; }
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
        /// Each change clears OnMRP on rows with a product, recomputes their taxes, and pushes this
        /// tax class onto every charge or deduction line.
        /// </summary>
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set { taxClass = value ;FirePropertyChanges("TaxClass"); }
        }
        public CommonMstData TaxType
        {
            get { return taxType; }
            set { taxType = value; FirePropertyChanges("TaxType"); }
        }

        /// <summary>
        /// Null becomes an empty object. Each change reprices rows with a product from their price
        /// list.
        /// </summary>
        public CommonMstData PriceList
        {
            get { return priceList; }
            set { priceList = value; FirePropertyChanges("PriceList"); }
        }
        /// <summary>
        /// Each change recomputes the RRP field on rows with a product id above zero.
        /// </summary>
        public CommonMstData RRPPriceList
        {
            get { return rrpPriceList; }
            set { rrpPriceList = value; FirePropertyChanges("RRPPriceList"); }
        }
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; FirePropertyChanges("VoucherType"); }
        }
        public CommonMstData TCSAccount
        {
            get { return tCSAccount; }
            set { tCSAccount = value; FirePropertyChanges("TCSAccount"); }
        }
        /// <summary>
        /// Null becomes an empty object. The party branch may overwrite it with the party's
        /// executive.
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
        /// Default is the client clock, and the text views below format it in fixed patterns. No
        /// reaction runs.
        /// </summary>
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; FirePropertyChanges("RefBillDate"); }
        }

        public string RefBillDateAsString
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

        public string RefBillDateAsddMMyyyy
        {
            get { return refBillDate.ToString("dd-MM-yyyy"); }
        }

        public string RefBillDateAsMMddyyyy
        {
            get { return refBillDate.ToString("MM-dd-yyyy"); }
        }

        public string RefBillDateAsyyyyMMdd
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanges("Remarks"); }
        }
        /// <summary>
        /// The UDC properties are plain notifying values: two dates, three decimals and five
        /// strings.
        /// </summary>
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
        /// Null is replaced with an empty BarcodePolicyMstData.
        /// </summary>
        public BarcodePolicyMstData BarcodePolicyData
        {
            get { return barcodePolicyData; }
            set { barcodePolicyData = value; FirePropertyChanges("BarcodePolicyData"); }
        }
        public CommonMstData TaxClassForConfiguration
        {
            get { return taxClassForConfiguration; }
            set { taxClassForConfiguration = value; FirePropertyChanges("TaxClassForConfiguration"); }
        }

        /// <summary>
        /// A value of 1 zeroes CST on every row. Any other value makes each row re-raise CSTRate so
        /// it recomputes from its own rate.
        /// </summary>
        public int ManualTaxes
        {
            get { return manualTaxes; }
            set { manualTaxes = value; FirePropertyChanges("ManualTaxes"); }
        }
        public decimal LICPercentage
        {
            get { return lICPercentage; }
            set { lICPercentage = value; FirePropertyChanges("LICPercentage"); }
        }
        /// <summary>
        /// Read-only alias of Party. Changing Party raises no notice under this name.
        /// </summary>
        public CommonMstData Account
        {
            get { return party; }
        }

        /// <summary>
        /// The EInv properties are plain notifying values with no reactions.
        /// </summary>
        public int IsEInvoice
        {
            get { return isEInvoice; }
            set { isEInvoice = value; FirePropertyChanges("IsEInvoice"); }
        }
        public int IsEWaybill
        {
            get { return isEWaybill; }
            set { isEWaybill = value; FirePropertyChanges("IsEWaybill"); }
        }
        public string EInvIRN
        {
            get { return eInvIRN; }
            set { eInvIRN = value; FirePropertyChanges("EInvIRN"); }
        }
        public string EInvAckNo
        {
            get { return eInvAckNo; }
            set { eInvAckNo = value; FirePropertyChanges("EInvAckNo"); }
        }
        public string EInvAckDate
        {
            get { return eInvAckDate; }
            set { eInvAckDate = value; FirePropertyChanges("EInvAckDate"); }
        }
        public string EInvQRCode
        {
            get { return eInvQRCode; }
            set { eInvQRCode = value; FirePropertyChanges("EInvQRCode"); }
        }
        public string EInvCategory
        {
            get { return eInvCategory; }
            set { eInvCategory = value; FirePropertyChanges("EInvCategory"); }
        }
        public string EInvRegRev
        {
            get { return eInvRegRev; }
            set { eInvRegRev = value; FirePropertyChanges("EInvRegRev"); }
        }
        public string EInvDocType
        {
            get { return eInvDocType; }
            set { eInvDocType = value; FirePropertyChanges("EInvDocType"); }
        }
        public string EInvDocNo
        {
            get { return eInvDocNo; }
            set { eInvDocNo = value; FirePropertyChanges("EInvDocNo"); }
        }
        public string EInvDocDate
        {
            get { return eInvDocDate; }
            set { eInvDocDate = value; FirePropertyChanges("EInvDocDate"); }
        }
        public string EInvIGSTOnINTRA
        {
            get { return eInvIGSTOnINTRA; }
            set { eInvIGSTOnINTRA = value; FirePropertyChanges("EInvIGSTOnINTRA"); }
        }
        public string EInvEComGSTIN
        {
            get { return eInvEComGSTIN; }
            set { eInvEComGSTIN = value; FirePropertyChanges("EInvEComGSTIN"); }
        }


        /// <summary>
        /// Plain flag. Nothing here reads it.
        /// </summary>
        public bool IsEwaybillEntered
        {
            get { return isEwaybillEntered; }
            set { isEwaybillEntered = value; FirePropertyChanges("IsEwaybillEntered"); }
        }
        public string EWbNo
        {
            get { return eWbNo; }
            set { eWbNo = value; FirePropertyChanges("EWbNo"); }
        }
        public string EWbDt
        {
            get { return eWbDt; }
            set { eWbDt = value; FirePropertyChanges("EWbDt"); }
        }
        public string EWbValidTill
        {
            get { return eWbValidTill; }
            set { eWbValidTill = value; FirePropertyChanges("EWbValidTill"); }
        }
        public string EWbDispName
        {
            get { return eWbDispName; }
            set { eWbDispName = value; FirePropertyChanges("EWbDispName"); }
        }
        public string EWbDispAddress1
        {
            get { return eWbDispAddress1; }
            set { eWbDispAddress1 = value; FirePropertyChanges("EWbDispAddress1"); }
        }
        public string EWbDispAddress2
        {
            get { return eWbDispAddress2; }
            set { eWbDispAddress2 = value; FirePropertyChanges("EWbDispAddress2"); }
        }
        public string EWbDispLocation
        {
            get { return eWbDispLocation; }
            set { eWbDispLocation = value; FirePropertyChanges("EWbDispLocation"); }
        }
        public int EWbDispPin
        {
            get { return eWbDispPin; }
            set { eWbDispPin = value; FirePropertyChanges("EWbDispPin"); }
        }
        /// <summary>
        /// Plain notifying property. Null is stored as is, as with EWbShipStatecode.
        /// </summary>
        public CommonMstData EWbDispStatecode
        {
            get { return eWbDispStatecode; }
            set { eWbDispStatecode = value; FirePropertyChanges("EWbDispStatecode"); }
        }
        public string EWbShipGSTIN
        {
            get { return eWbShipGSTIN; }
            set { eWbShipGSTIN = value; FirePropertyChanges("EWbShipGSTIN"); }
        }
        public string EWbShipLegalName
        {
            get { return eWbShipLegalName; }
            set { eWbShipLegalName = value; FirePropertyChanges("EWbShipLegalName"); }
        }
        public string EWbShipTradeName
        {
            get { return eWbShipTradeName; }
            set { eWbShipTradeName = value; FirePropertyChanges("EWbShipTradeName"); }
        }
        public string EWbShipAddress1
        {
            get { return eWbShipAddress1; }
            set { eWbShipAddress1 = value; FirePropertyChanges("EWbShipAddress1"); }
        }
        public string EWbShipAddress2
        {
            get { return eWbShipAddress2; }
            set { eWbShipAddress2 = value; FirePropertyChanges("EWbShipAddress2"); }
        }
        public string EWbShipLocation
        {
            get { return eWbShipLocation; }
            set { eWbShipLocation = value; FirePropertyChanges("EWbShipLocation"); }
        }
        public int EWbShipPin
        {
            get { return eWbShipPin; }
            set { eWbShipPin = value; FirePropertyChanges("EWbShipPin"); }
        }
        public CommonMstData EWbShipStatecode
        {
            get { return eWbShipStatecode; }
            set { eWbShipStatecode = value; FirePropertyChanges("EWbShipStatecode"); }
        }
        public string EWbTrpDocNo
        {
            get { return eWbTrpDocNo; }
            set { eWbTrpDocNo = value; FirePropertyChanges("EWbTrpDocNo"); }
        }
        /// <summary>
        /// Defaults to the client clock at construction.
        /// </summary>
        public DateTime EWbTrpDocDate
        {
            get { return eWbTrpDocDate; }
            set { eWbTrpDocDate = value; FirePropertyChanges("EWbTrpDocDate"); }
        }
        public string EWbTrpId
        {
            get { return eWbTrpId; }
            set { eWbTrpId = value; FirePropertyChanges("EWbTrpId"); }
        }
        public string EWbTrpName
        {
            get { return eWbTrpName; }
            set { eWbTrpName = value; FirePropertyChanges("EWbTrpName"); }
        }
        public int EWbDistance
        {
            get { return eWbDistance; }
            set { eWbDistance = value; FirePropertyChanges("EWbDistance"); }
        }
        public CommonMstData EWbModeOfTrp
        {
            get { return eWbModeOfTrp; }
            set { eWbModeOfTrp = value; FirePropertyChanges("EWbModeOfTrp"); }
        }
        public CommonMstData EWbVehicleType
        {
            get { return eWbVehicleType; }
            set { eWbVehicleType = value; FirePropertyChanges("EWbVehicleType"); }
        }
        public string EWbVehicleNo
        {
            get { return eWbVehicleNo; }
            set { eWbVehicleNo = value; FirePropertyChanges("EWbVehicleNo"); }
        }
        #endregion

        #region Private Helper Methods

        /// <summary>
        /// Raises PropertyChanged for the name, then runs the matching reaction. Reactions that
        /// assign properties call back into this method, so one change can run several branches.
        /// For example, setting Location to null stores null, the Location branch replaces it with
        /// an empty object, that nested call runs the Location reaction, and then the outer call
        /// finishes the same branch.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // PropertyChanged starts with an empty handler, so this passes unless the event field
            // is cleared within the class. Every reaction sits inside this check.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and runs no reaction.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before the reaction runs, so they first see the new
                    // value with its dependent fields still unchanged.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // The comparisons are exact and case-sensitive, and each must match the
                    // literal passed by its setter.
                    if (propertyName == "Branch")
                    {
                        // Assigning here re-enters this method and runs this whole branch once for
                        // the empty object. The outer call then runs it again.
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }
                        if (Branch != null)
                        {
                            // Recomputes row balances or return balances for the branch and
                            // location fields as they now stand.
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                        }
                        // Address, registration and bank data are fetched by branch id. Only the
                        // first two are copied into header fields below.
                        AccountAddressData branchAddress = _mph.GetMstAddressDataByGivenId(Branch.Id);
                        AccountRegistrationInfoData branchRegInfo = _mph.GetMstRegistrationInfoDataByGivenId(Branch.Id);
                        AccountBankInfoData branchBankInfo = _mph.GetMstBankInfoDataByGivenId(Branch.Id);

                        SetBranchAddressData(branchAddress);
                        SetBranchRegistrationInfoData(branchRegInfo);

                        // With branch-wise accounts enabled, an imported voucher's rows are
                        // discarded and one new row is seeded from the header masters. Any rows
                        // entered so far are lost on a branch change.
                        if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
                        {
                            if (Import == 1)
                            {
                                // Clearing must come first so the seeded row is the only row left.
                                _viewModel._bodyDataSource.Clear();
                                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                            }
                        }
                    }
                    else if (propertyName == "FromBranch")
                    {
                        if (FromBranch == null)
                        {
                            FromBranch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "BarcodePolicyData")
                    {
                        if (BarcodePolicyData == null)
                        {
                            BarcodePolicyData = new BarcodePolicyMstData();
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }
                        // A location with an id requires a branch with an id. Example: Branch.Id 0
                        // and Location.Id 5 leads to Location being set to null.
                        if (Branch.Id == 0)
                        {
                            if (Location.Id > 0)
                            {
                                // The null re-enters the Location branch, which replaces it with
                                // an empty object before control returns here.
                                Location = null;
                            }
                        }
                        // By this point Location holds the replacement object, so balances are
                        // recomputed with its id.
                        if (Location != null)
                        {
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                        }
                    }
                    else if (propertyName == "Product")
                    {
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }
                    else if (propertyName == "StorageBin")
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }
                        // Same rule one level down: a bin with an id is cleared when Location has
                        // no id, then replaced through the nested call.
                        if (Location.Id == 0)
                        {
                            if (StorageBin.Id > 0)
                            {
                                StorageBin = null;
                            }
                        }
                        if (StorageBin != null)
                        {
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                        }
                    }
                    else if (propertyName == "AcceptedBin")
                    {
                        if (AcceptedBin == null)
                        {
                            AcceptedBin = new CommonMstData();
                        }
                        // Every row is updated, including rows without a product, using the
                        // current Branch, Location and this bin.
                        foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                        {
                            item.Balance = item.GetBalanceByBranchAndLocation(Branch.Id, Location.Id, AcceptedBin.Id, item.Product);
                        }
                    }
                    else if (propertyName == "RejectedBin")
                    {
                        if (RejectedBin == null)
                        {
                            RejectedBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        // After this replacement Party is non-null, so the lookups below always
                        // receive an id.
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }

                        // Preferences are fetched even for a party without an id. Their DueDays,
                        // PriceList and Executive are still used below.
                        AccountPreferencesData accountPreferencesdata = _mph.GetMstAccountPreferencesDataByGivenId(Party.Id);

                        if (Party != null)
                        {
                            // Credit terms, group and balance are taken only for a real party. An
                            // empty party leaves the previous values in place.
                            if (Party.Id > 0)
                            {
                                // Overwrites any description typed by the user with the party's
                                // master description.
                                Description = party.Description;
                                PartyCreditLimit = accountPreferencesdata.CreditLimit;
                                // This set re-enters the PartyCreditDays branch and moves DueDate.
                                // The same date is set again below from the preferences.
                                PartyCreditDays = accountPreferencesdata.DueDays;
                                // Keeps an unmodified copy of the preference days, separate from
                                // PartyCreditDays, which the user may edit.
                                PartyActualCreditDays = accountPreferencesdata.DueDays;
                                PartyLeadDays = accountPreferencesdata.LeadDays;
                                PartyGroup = party.Group.Name;
                                // The balance comes from the master helper at the time of
                                // selection. It is not recalculated as rows change.
                                PartyBalance = _mph.GetAccountBalanceData(Party.Id);

                                // May set Currency, which cascades into a new exchange rate and a
                                // row refresh.
                                GetPartyWiseCurrencies(accountPreferencesdata);
                            }
                        }
                        // Example: DueDays 45 gives DueDate as date plus 45 days. Zero or a
                        // negative value gives DueDate equal to date.
                        if (accountPreferencesdata.DueDays > 0)
                        {
                            DueDate = date.AddDays(accountPreferencesdata.DueDays);
                        }
                        else
                        {
                            DueDate = date;
                        }

                        // With party-wise price lists enabled, the party's price list is looked up
                        // in the view model's list by id.
                        if (TalleTor.Constants.LoginUserOptions.EnablePartyWisePriceListInPurchase)
                        {
                            // Matches on id only. Duplicate ids in the list resolve to the first
                            // match.
                            List<CommonMstData> data = _viewModel.PriceListList.Where(x => x.Id.Equals(accountPreferencesdata.PriceList.Id)).ToList();
                            if ((data != null) && (data.Count > 0))
                            {
                                PriceList = data[0];
                            }
                            else
                            {
                                // With no match, null re-enters the PriceList branch, which
                                // substitutes an empty object and reprices rows.
                                PriceList = null;
                            }
                        }

                        // The executive is chosen the same way, from the view model's
                        // ExecutiveList. With no match it is replaced with an empty object.
                        if (TalleTor.Constants.LoginUserOptions.EnablePartyWiseExecutivesInPurchase)
                        {
                            List<CommonMstData> data = _viewModel.ExecutiveList.Where(x => x.Id.Equals(accountPreferencesdata.Executive.Id)).ToList();
                            if ((data != null) && (data.Count > 0))
                            {
                                Executive = data[0];
                            }
                            else
                            {
                                Executive = null;
                            }
                        }
                        // These lookups run for every Party change, including a reset, and the
                        // copy methods overwrite all party address and registration fields.
                        AccountAddressData partyAddress = _mph.GetMstAddressDataByGivenId(Party.Id);
                        AccountAddressData partyDeliveryAddress = _mph.GetMstDeliveryAddressDataByGivenId(Party.Id);
                        AccountRegistrationInfoData partyRegInfo = _mph.GetMstRegistrationInfoDataByGivenId(Party.Id);

                        SetPartyAddressData(partyAddress);
                        SetPartyDeliveryAddressData(partyDeliveryAddress);
                        SetPartyRegistrationInfoData(partyRegInfo);

                    }
                    else if (propertyName == "PartyForConfiguration")
                    {
                        if (PartyForConfiguration == null)
                        {
                            PartyForConfiguration = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PartyCreditDays")
                    {
                        // Only positive days move the due date forward. Zero or a negative value
                        // keeps it on the voucher date.
                        if (PartyCreditDays > 0)
                        {
                            DueDate = date.AddDays(PartyCreditDays);
                        }
                        else
                        {
                            DueDate = date;
                        }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (ContraAccount == null)
                        {
                            ContraAccount = new CommonMstData();
                        }

                        // Nothing happens when the body is empty, or when product-wise purchase
                        // accounts are disabled.
                        if (_viewModel._bodyDataSource.Count > 0)
                        {
                            if (ContraAccount != null)
                            {
                                // With the option on, each row's purchase account follows its
                                // product's preferences rather than this header account.
                                if (LoginUserOptions.EnableProductWisePurchaseAccounts)
                                {
                                    foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                                    {
                                        if ((item.Product != null) && (item.Product.Id > 0))
                                        {
                                            // The preference lookup runs once per row, so rows
                                            // sharing a product repeat the same call.
                                            ItemPreferencesData itemPreferenceData = _mph.GetMstPreferencesDataByGivenId(item.Product.Id);
                                            item.SetPurchaseAccountWhenProductChanged(itemPreferenceData);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName == "ContraAccountForConfiguration")
                    {
                        if (ContraAccountForConfiguration == null)
                        {
                            ContraAccountForConfiguration = new CommonMstData();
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
                    else if (propertyName == "TransitBin")
                    {
                        if (TransitBin == null)
                        {
                            TransitBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ProductCategory")
                    {
                        if (ProductCategory == null)
                        {
                            ProductCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ToBranch")
                    {
                        if (ToBranch == null)
                        {
                            ToBranch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ToLocation")
                    {
                        if (ToLocation == null)
                        {
                            ToLocation = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("StockDays"))
                    {
                        // Only rows whose product id is above zero recompute their reorder level.
                        // Each row's Product must be non-null here.
                        foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                        {
                            if (item.Product.Id > 0)
                            {
                                item.SetComputerReOrderLevel();
                            }
                        }
                    }
                    else if (propertyName == "ManualTaxes")
                    {
                        // Value 1 zeroes CST on all rows. Any other value, including 0 and 2,
                        // takes the else path.
                        if (ManualTaxes == 1)
                        {
                            if ((_viewModel._bodyDataSource != null) && (_viewModel._bodyDataSource.Count > 0))
                            {
                                foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                                {
                                    item.CST = 0;
                                }
                            }
                        }
                        else
                        {
                            // Re-raising CSTRate lets each row run its own CST rate reaction
                            // rather than this method setting a value.
                            if ((_viewModel._bodyDataSource != null) && (_viewModel._bodyDataSource.Count > 0))
                            {
                                foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                                {
                                    item.FirePropertyChanged("CSTRate");
                                }
                            }
                        }
                    }
                    else if (propertyName == "Date")
                    {
                        // Rows are repriced only when a price list with an id is selected and
                        // IsImportPrinting is false.
                        if ((PriceList != null) && (PriceList.Id > 0) && (_viewModel._bodyDataSource != null)
                           && (IsImportPrinting == false))
                        {
                            foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                            {
                                if (item.Product.Id > 0)
                                {
                                    item.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                    item.SetRRPByChangeOfProductOrUnit();
                                }
                            }
                        }

                        // Taxes are recomputed on date change only when a tax class with an id is
                        // set. The three calls run in the same order as in the TaxClass and
                        // Inclusive branches.
                        if ((TaxClass != null) && (TaxClass.Id > 0) && (_viewModel._bodyDataSource != null))
                        {
                            foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                            {
                                if ((item.Product != null) && (item.Product.Id > 0))
                                {
                                    item.SetTaxRates();
                                    item.SetInclFields();
                                    item.OtherCostsTaxesCalculation();
                                }
                            }
                        }

                        // Setting ExchangeRate here runs the ExchangeRate branch before the
                        // costing rate is copied on the next line.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                        CostingExchangeRate = ExchangeRate;

                        if (_viewModel._chargesDeductionDataSource != null)
                        {
                            // ToList forces the deferred Select to run its lambdas. Without it, no
                            // charge line would receive the new date before the summary refresh.
                            List<ChargesDeductionData> updatedCharges = _viewModel._chargesDeductionDataSource.Select(x => { x.Date = Date; return x; }).ToList();
                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        // Null becomes an empty object. The nested call reprices rows once, and
                        // the outer call reprices them again.
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                        if ((PriceList != null) && (_viewModel._bodyDataSource != null))
                        {
                            foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                            {
                                if (item.Product.Id > 0)
                                {
                                    item.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                }
                            }
                        }
                    }
                    else if (propertyName == "RRPPriceList")
                    {
                        if (RRPPriceList == null)
                        {
                            RRPPriceList = new CommonMstData();
                        }
                        // Same pattern as PriceList, but only the RRP field of rows with a product
                        // is recomputed.
                        if ((RRPPriceList != null) && (_viewModel._bodyDataSource != null))
                        {
                            foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                            {
                                if (item.Product.Id > 0)
                                {
                                    item.SetRRPByChangeOfProductOrUnit();
                                }
                            }
                        }
                    }
                    else if (propertyName == "TCSAccount")
                    {
                        if (TCSAccount == null)
                            TCSAccount = new CommonMstData();
                    }
                    else if (propertyName == "TaxClass")
                    {
                        // Unlike the Date branch, this runs even when the tax class has no id, so
                        // clearing the class recomputes taxes too.
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }
                        if ((TaxClass != null) && (_viewModel._bodyDataSource != null))
                        {
                            foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                            {
                                if ((item.Product != null) && (item.Product.Id > 0))
                                {
                                    // OnMRP is cleared before tax rates are reloaded for the new
                                    // class.
                                    item.OnMRP = false;
                                    item.SetTaxRates();
                                    item.SetInclFields();
                                    item.OtherCostsTaxesCalculation();
                                }
                            }
                        }

                        if ((TaxClass != null) && (_viewModel._chargesDeductionDataSource != null))
                        {
                            // Stamps the tax class onto every charge and deduction line through
                            // the forced Select, then refreshes their summary.
                            List<ChargesDeductionData> updatedCharges = _viewModel._chargesDeductionDataSource.Select(x => { x.TaxClass = TaxClass; return x; }).ToList();
                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PartyAliasCode")
                    {
                        if (PartyAliasCode == null)
                        {
                            PartyAliasCode = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CostCentre")
                    {
                        if (CostCentre == null)
                        {
                            CostCentre = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Inclusive")
                    {
                        // An empty or null body skips both the row work and the totals refresh.
                        if ((_viewModel._bodyDataSource != null) && (_viewModel._bodyDataSource.Count > 0))
                        {
                            foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                            {
                                if ((item.Product != null) && (item.Product.Id > 0))
                                {
                                    item.SetTaxRates();
                                    item.SetInclFields();
                                    item.OtherCostsTaxesCalculation();
                                }
                            }

                            // Totals are recalculated once, after all rows have recomputed their
                            // inclusive fields.
                            _viewModel.GetTotalValuesOfOtherCostsAndLandedCostPerUnit();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }

                        // Looks up the rate for currency, rate type and voucher date. The
                        // ExchangeRate branch runs before the costing copy.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                        CostingExchangeRate = ExchangeRate;

                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        if (ExchangeRateType == null)
                        {
                            ExchangeRateType = new CommonMstData();
                        }

                        // Same lookup as in the Currency branch, so either selection can be
                        // changed first.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                        CostingExchangeRate = ExchangeRate;
                    }
                    else if (propertyName == "ExchangeRate")
                    {
                        // A non-positive rate leaves rows, charges, payments and other costs as
                        // they are.
                        if (ExchangeRate > 0)
                        {
                            // Each Select runs only because of its ToList. The lambdas re-raise
                            // notices so every line recalculates with the new rate. Only rows with
                            // a product and positive quantity, and only lines with positive
                            // amounts, are touched.
                            List<PurchaseVouchersBodyData> updatedBody = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.Qty > 0).Select(y => { y.FirePropertyChanged("Rate"); return y; }).ToList();
                            // Charges get the new rate before their Charges and Deductions notices
                            // are re-raised on the next lines, so they recalculate with it.
                            List<ChargesDeductionData> updatedCharges = _viewModel._chargesDeductionDataSource.Select(x => { x.ExchangeRate = ExchangeRate; return x; }).ToList();
                            List<ChargesDeductionData> updatedChargesCharges = _viewModel._chargesDeductionDataSource.Where(x => x.Charges > 0).Select(y => { y.FirePropertyChanged("Charges"); return y; }).ToList();
                            List<ChargesDeductionData> updatedChargesDeductions = _viewModel._chargesDeductionDataSource.Where(x => x.Deductions > 0).Select(y => { y.FirePropertyChanged("Deductions"); return y; }).ToList();
                            List<PaymentsData> updatedPayments = _viewModel._paymentsDataSource.Where(x => x.Amount > 0).Select(y => { y.FirePropertyChanged("Amount"); return y; }).ToList();
                            List<OtherCostsData> updatedOtherCosts = _viewModel._otherCostsDataSource.Where(x => x.Amount > 0).Select(y => { y.FirePropertyChanged("Amount"); return y; }).ToList();
                            // The footer and charge summary are refreshed after all lines have
                            // recalculated.
                            _viewModel.UpdateFooterData();
                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }

                        // Copies name, code and description from the chosen agent, including an
                        // empty agent after a reset.
                        AgentName = Agent.Name;
                        // The group name is read from the master record with the agent's parent
                        // id.
                        AgentGroup = lh.GetCommonMstData(Agent.ParentId).Name;
                        AgentCode = Agent.Code;
                        AgentDescription = Agent.Description;
                        AccountAddressData agentAddress = _mph.GetMstAddressDataByGivenId(Agent.Id);
                        AccountRegistrationInfoData agentRegInfo = _mph.GetMstRegistrationInfoDataByGivenId(Agent.Id);

                        SetAgentAddressData(agentAddress);
                        SetAgentRegistrationInfoData(agentRegInfo);
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            Transporter = new CommonMstData();
                        }
                    }

                    else if (propertyName == "TaxClassForConfiguration")
                    {
                        if (TaxClassForConfiguration == null)
                        {
                            TaxClassForConfiguration = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Rack")
                    {
                        if (Rack == null)
                        {
                            Rack = new CommonMstData();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// For purchase returns, sets each product row's ReturnBalance from its barcode balance.
        /// Otherwise it sets Balance, trying the storage bin and then the accepted bin. It reads
        /// ids from the properties and the view model's header rather than from its arguments.
        /// </summary>
        private void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            // A null body is skipped. An empty body simply loops over nothing.
            if (_viewModel._bodyDataSource != null)
            {
                // The view model's menu id picks return handling over ordinary purchase handling.
                if (_viewModel._menuItemId == Convert.ToInt32(MenuItemId.PURCHASE_RETURN))
                {
                    // Example: barcode balance 10 and PendingRaisedQty 3 with the bin equal to
                    // EditBinId gives ReturnBalance 13; any other bin gives 10.
                    if ((StorageBin != null) && (StorageBin.Id == EditBinId))
                        _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x => { x.ReturnBalance = x.GetBarcodeProductBalanceByBranchAndLocation(Branch.Id, Location.Id, StorageBin.Id, x.Product) + x.PendingRaisedQty; return x; }).ToList();
                    else
                        _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x => { x.ReturnBalance = x.GetBarcodeProductBalanceByBranchAndLocation(Branch.Id, Location.Id, StorageBin.Id, x.Product); return x; }).ToList();
                }
                else
                {
                    // Each row with a product id above zero is updated. Rows without a product
                    // keep their old Balance.
                    foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                    {
                        if (item.Product.Id > 0)
                        {
                            // Storage bin balance is used when that bin has an id.
                            if ((_viewModel._headerData.StorageBin != null) && (_viewModel._headerData.StorageBin.Id > 0))
                            {
                                item.Balance = item.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, Location.Id, _viewModel._headerData.StorageBin.Id, item.Product);
                            }
                            // If an accepted bin also has an id, this overwrites the storage bin
                            // balance, so the accepted bin wins when both are set.
                            if ((_viewModel._headerData.AcceptedBin != null) && (_viewModel._headerData.AcceptedBin.Id > 0))
                            {
                                item.Balance = item.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, Location.Id, _viewModel._headerData.AcceptedBin.Id, item.Product);
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// When party-wise currencies are enabled, copies the preference's currency onto the view
        /// model's header. This is done only if that header has a party with an id and the currency
        /// has an id; otherwise Currency is left unchanged.
        /// </summary>
        public void GetPartyWiseCurrencies(AccountPreferencesData accountPreferencesdata)
        {
            if (LoginUserOptions.EnablePartyWiseCurrencies)
            {
                if (_viewModel._headerData.Party != null)
                {
                    if (_viewModel._headerData.Party.Id > 0)
                    {
                        if (accountPreferencesdata.Currency != null)
                        {
                            if (accountPreferencesdata.Currency.Id > 0)
                            {
                                // Assigning Currency triggers the exchange-rate lookup and the row
                                // refresh that follows it.
                                _viewModel._headerData.Currency = accountPreferencesdata.Currency;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies name and code from Party and the main address fields from the lookup. Each
        /// assignment raises its own notice. An address object missing from the lookup would stop
        /// the copy here.
        /// </summary>
        private void SetPartyAddressData(AccountAddressData addressData)
        {
            PartyName = Party.Name;
            PartyCode = Party.Code;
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
        /// Fills the PartySec fields from the delivery address, field by field, mirroring the main
        /// address copy.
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
        /// Copies the seven registration fields from the lookup result onto the party properties.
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
        /// Branch counterpart of the party address copy. The branch name and code are not copied.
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
        /// Copies the seven registration fields onto the branch properties.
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
        /// Agent counterpart of the address copy, called from the Agent branch after name and code
        /// are set.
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
        /// Copies the seven registration fields onto the agent properties, completing the Agent
        /// reaction.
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



        #endregion
    }
}
