/*
 * Holds the header of a jewellery stock transfer as bindable properties: source and destination
 * branch, location, storage bin, voucher, currency, transport and reference fields. Every setter
 * stores its value and then calls FirePropertyChanges. That method raises PropertyChanged and then
 * runs follow-up work for that name. The follow-ups load address, registration and bank data for a
 * chosen branch through MasterPropertiesHelper, clear a location or bin whose parent is not
 * chosen, fetch exchange rates through ListHelper, and push rate, cost-centre and balance changes
 * into the owning view model's body rows and footer. Those follow-ups assign other properties
 * through their setters, so one assignment can set off a chain of nested notifications, and none
 * of it runs until something subscribes to PropertyChanged.
 */
using TalleTor.Constants;
using System;
using System.Linq;

namespace PrivoLia.JewelleryModel
{
    /// <summary>
    /// Almost every settable property below stores into its backing field and then calls
    /// FirePropertyChanges with its own name. Any side effect for that name therefore runs with the
    /// new value already in place. The exceptions are VoucherSeriesNo, which is an auto-property,
    /// and the two read-only AsString properties; none of these three raises a notification.
    /// </summary>
    public class JewelleryStockTransfersHeaderData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Server-side helper. The constructor uses it to get the server date, and the Currency and
        /// ExchangeRateType handlers use it to fetch the exchange rate for the current currency,
        /// rate type and Date.
        /// </summary>
        TalleTor.Helpers.ListHelper lh;
        /// <summary>
        /// Owning view model, set once in the constructor. The Date, PriceList, CostCentre,
        /// StorageBin and ExchangeRate handlers reach into its _bodyDataSource rows, and the
        /// ExchangeRate handler also calls its UpdateFooterData.
        /// </summary>
        private JewelleryStockTransfersViewModel _viewModel;
        /// <summary>
        /// Initialised from the local clock. The constructor then overwrites it with the server
        /// date, writing the field directly so that no Date notification is attempted.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Initialised from the local clock at construction. Unlike date, the constructor does not
        /// replace it with the server date.
        /// </summary>
        private DateTime refBillDate = DateTime.Now;
        /// <summary>
        /// Source-branch selection. Each CommonMstData selection field starts as an empty object,
        /// so handlers can read .Id without a null check unless something assigns null while no
        /// listener is attached.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        /// <summary>
        /// Source-branch address, contact, registration and bank fields all start empty. The
        /// SetBranch* methods overwrite them together whenever Branch is assigned while a listener
        /// exists.
        /// </summary>
        private string fromBranchAddress1 = string.Empty;
        private string fromBranchAddress2 = string.Empty;
        private string fromBranchAddress3 = string.Empty;
        private string fromBranchCity = string.Empty;
        private string fromBranchState = string.Empty;
        private string fromBranchCountry = string.Empty;
        private string fromBranchPIN = string.Empty;
        private string fromBranchMobileNo = string.Empty;
        private string fromBranchAltMobileNo = string.Empty;
        private string fromBranchOfficeNo = string.Empty;
        private string fromBranchResidenceNo = string.Empty;
        private string fromBranchContactPerson = string.Empty;
        private string fromBranchAltEmail = string.Empty;
        private string fromBranchEmail = string.Empty;
        private string fromBranchPAN = string.Empty;
        private string fromBranchTIN = string.Empty;
        private string fromBranchGST = string.Empty;
        private string fromBranchCST = string.Empty;
        private string fromBranchLicenceNo = string.Empty;
        private string fromBranchCENo = string.Empty;
        private string fromBranchCEDivision = string.Empty;
        private string fromBranchAccountNo1 = string.Empty;
        private string fromBranchBankName1 = string.Empty;
        private string fromBranchDetails1 = string.Empty;
        private string fromBranchAccountNo2 = string.Empty;
        private string fromBranchBankName2 = string.Empty;
        private string fromBranchDetails2 = string.Empty;
        private string fromBranchAccountNo3 = string.Empty;
        private string fromBranchBankName3 = string.Empty;
        private string fromBranchDetails3 = string.Empty;
        /// <summary>
        /// Destination-branch counterparts of the fields above. The SetToBranch* methods fill them
        /// when ToBranch is assigned.
        /// </summary>
        private string toBranchCity = string.Empty;
        private string toBranchState = string.Empty;
        private string toBranchCountry = string.Empty;
        private string toBranchPIN = string.Empty;
        private string toBranchMobileNo = string.Empty;
        private string toBranchAltMobileNo = string.Empty;
        private string toBranchOfficeNo = string.Empty;
        private string toBranchResidenceNo = string.Empty;
        private string toBranchContactPerson = string.Empty;
        private string toBranchEmail = string.Empty;
        private string toBranchAltEmail = string.Empty;
        private string toBranchPAN = string.Empty;
        private string toBranchTIN = string.Empty;
        private string toBranchGST = string.Empty;
        private string toBranchCST = string.Empty;
        private string toBranchLicenceNo = string.Empty;
        private string toBranchCENo = string.Empty;
        private string toBranchCEDivision = string.Empty;
        private string toBranchAccountNo1 = string.Empty;
        private string toBranchBankName1 = string.Empty;
        private string toBranchDetails1 = string.Empty;
        private string toBranchAccountNo2 = string.Empty;
        private string toBranchBankName2 = string.Empty;
        private string toBranchDetails2 = string.Empty;
        private string toBranchAccountNo3 = string.Empty;
        private string toBranchBankName3 = string.Empty;
        private string toBranchDetails3 = string.Empty;
        private string toBranchAddress1 = string.Empty;
        private string toBranchAddress2 = string.Empty;
        private string toBranchAddress3 = string.Empty;
        /// <summary>
        /// Destination branch. Its handler fills the ToBranch* fields from master data looked up by
        /// this object's Id.
        /// </summary>
        private CommonMstData toBranch = new CommonMstData();
        /// <summary>
        /// Source location. The Location handler keeps it only while Branch has a non-zero Id, and
        /// the StorageBin handler clears the bin while this has Id 0.
        /// </summary>
        private CommonMstData location = new CommonMstData();
        /// <summary>
        /// Destination location. It follows the same clearing rules against ToBranch and
        /// ToStorageBin.
        /// </summary>
        private CommonMstData toLocation = new CommonMstData();
        /// <summary>
        /// Price list. Changing it re-prices every body row that has a product, exactly as changing
        /// Date does.
        /// </summary>
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private string refBillNo = string.Empty;
        private string remarks = string.Empty;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private CommonMstData currency = new CommonMstData();
        private CommonMstData exchangeRateType = new CommonMstData();
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData toStorageBin = new CommonMstData();
        /// <summary>
        /// Starts at one. It is replaced by ListHelper.GetExchangeRate each time Currency or
        /// ExchangeRateType is assigned while a listener is attached.
        /// </summary>
        private decimal exchangeRate = Decimal.One;
        /// <summary>
        /// Integer settings that are stored and notified only; FirePropertyChanges has no branch
        /// for them.
        /// </summary>
        private int manualVoucher = 0;
        private int import = 0;
        private string lastVNo = string.Empty;
        private CommonMstData costCentre = new CommonMstData();
        private CommonMstData product = new CommonMstData();
        private string serialNo = string.Empty;
        /// <summary>
        /// Master-data helper. Only the Branch and ToBranch handlers use it, to load address,
        /// registration and bank records by branch Id.
        /// </summary>
        PrivoLia.MasterPropertiesHelper _mph;
        /// <summary>
        /// Transacted User
        /// </summary>
        public string TransactedUser
        {
            get
            {
                return transactedUser;
            }
            // Stored and announced only; no follow-up work depends on this name.
            set
            {
                this.transactedUser = value;
                FirePropertyChanges("TransactedUser");
            }
        }
        private string transactedUser = string.Empty;
        /// <summary>
        /// Get Barcode  PP,P,W,MRP,D From Master
        /// </summary>
        public int GetBarcodePurchaseRate
        {
            get
            {
                return getBarcodePurchaseRate;
            }
            // Stored and announced only. No handler in this class reads it, although the body rows
            // or view model may.
            set
            {
                this.getBarcodePurchaseRate = value;
                FirePropertyChanges("GetBarcodePurchaseRate");
            }
        }
        private int getBarcodePurchaseRate = 0;
        /// <summary>
        /// Product
        /// </summary>
        public CommonMstData Product
        {
            get
            {
                return product;
            }
            // Header-level product, stored and announced only. The handlers below test each body
            // row's own Product instead.
            set
            {
                this.product = value;
                FirePropertyChanges("Product");
            }
        }
        /// <summary>
        /// Bin Id compared with StorageBin.Id in SetBodyProductBalanceByChangeOfBranchOrLocation.
        /// When the two match, each body row's PendingRaisedQty is added onto its looked-up stock
        /// balance. Defaults to 0.
        /// </summary>
        public long EditBinId
        {
            get
            {
                return editBinId;
            }
            set
            {
                this.editBinId = value;
                FirePropertyChanges("EditBinId");
            }
        }
        private long editBinId = 0;
        /// <summary>
        /// Serial No
        /// </summary>
        public string SerialNo
        {
            get
            {
                return serialNo;
            }
            // Stored and announced only; no handler reacts to the serial number.
            set
            {
                this.serialNo = value;
                FirePropertyChanges("SerialNo");
            }
        }
        /// <summary>
        /// Cost Centre
        /// </summary>
        public CommonMstData CostCentre
        {
            get
            {
                return costCentre;
            }
            // Assigning a cost centre with a positive Id makes the CostCentre handler assign this
            // same object to every body row's CostCentre. Assigning one with Id 0 or less leaves
            // the rows as they are.
            set
            {
                this.costCentre = value;
                FirePropertyChanges("CostCentre");
            }
        }
        /// <summary>
        /// Last Vch No
        /// </summary>
        public string LastVNo
        {
            get
            {
                return lastVNo;
            }
            // Plain text that is stored and announced only; nothing here derives or validates it.
            set
            {
                this.lastVNo = value;
                FirePropertyChanges("LastVNo");
            }
        }
        /// <summary>
        /// Import Dump
        /// </summary>
        public int Import
        {
            get
            {
                return import;
            }
            set
            {
                this.import = value;
                FirePropertyChanges("Import");
            }
        }
        /// <summary>
        /// Stored and announced only, like Import; no branch of FirePropertyChanges handles either.
        /// </summary>
        public int ManualVoucher
        {
            get
            {
                return manualVoucher;
            }
            set
            {
                this.manualVoucher = value;
                FirePropertyChanges("ManualVoucher");
            }
        }
        /// <summary>
        /// Storage Bin
        /// </summary>
        public CommonMstData StorageBin
        {
            get
            {
                return storageBin;
            }
            // Triggers the StorageBin handler. It clears the bin if no source location is chosen,
            // then recomputes every product row's stock balance for the current branch, location
            // and bin.
            set
            {
                this.storageBin = value;
                FirePropertyChanges("StorageBin");
            }
        }
        /// <summary>
        /// Storage To Bin
        /// </summary>
        public CommonMstData ToStorageBin
        {
            get
            {
                return toStorageBin;
            }
            // Triggers only the clearing rule against ToLocation. Unlike StorageBin, no body
            // balances are recomputed.
            set
            {
                this.toStorageBin = value;
                FirePropertyChanges("ToStorageBin");
            }
        }
        /// <summary>
        /// Exchange Rate
        /// </summary>
        public decimal ExchangeRate
        {
            get
            {
                return exchangeRate;
            }
            // A positive value makes the handler tell each body row that has a product and a
            // positive quantity to raise Rate, and then refreshes the footer. A zero or negative
            // value is stored and announced but leaves the rows and footer untouched.
            set
            {
                this.exchangeRate = value;
                FirePropertyChanges("ExchangeRate");
            }
        }
        /// <summary>
        /// Currency
        /// </summary>
        public CommonMstData Currency
        {
            get
            {
                return currency;
            }
            // Fetches a fresh ExchangeRate for the new currency together with the current
            // ExchangeRateType and Date. That ExchangeRate assignment then runs its own handler
            // before this setter returns.
            set
            {
                this.currency = value;
                FirePropertyChanges("Currency");
            }
        }
        /// <summary>
        /// Exchange Rate Type
        /// </summary>
        public CommonMstData ExchangeRateType
        {
            get
            {
                return exchangeRateType;
            }
            // Same exchange-rate fetch as for Currency, combining the new rate type with the
            // currency that is already selected.
            set
            {
                this.exchangeRateType = value;
                FirePropertyChanges("ExchangeRateType");
            }
        }
        /// <summary>
        /// Broker
        /// </summary>
        public string Broker
        {
            get
            {
                return broker;
            }
            // Broker, Waybill, Vehicle and Driver are free-text transport details that are stored
            // and announced only.
            set
            {
                this.broker = value;
                FirePropertyChanges("Broker");
            }
        }
        /// <summary>
        /// Waybill
        /// </summary>
        public string Waybill
        {
            get
            {
                return waybill;
            }
            set
            {
                this.waybill = value;
                FirePropertyChanges("Waybill");
            }
        }
        /// <summary>
        /// Vehicle
        /// </summary>
        public string Vehicle
        {
            get
            {
                return vehicle;
            }
            set
            {
                this.vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }
        /// <summary>
        /// Driver
        /// </summary>
        public string Driver
        {
            get
            {
                return driver;
            }
            set
            {
                this.driver = value;
                FirePropertyChanges("Driver");
            }
        }
        public string VoucherSeries
        {
            get
            {
                return voucherSeries;
            }
            // Stored and announced only. The separate VoucherSeriesNo auto-property below is not
            // kept in step with it by anything in this class.
            set
            {
                this.voucherSeries = value;
                FirePropertyChanges("VoucherSeries");
            }
        }
        private string voucherSeries = string.Empty;
        /// <summary>
        /// Its backing field voucherNo is declared inside the HeaderProperties region and starts at
        /// 0. The number is stored and announced only.
        /// </summary>
        public int VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                this.voucherNo = value;
                FirePropertyChanges("VoucherNo");
            }
        }
        /// <summary>
        /// Stored and announced only, like the transport fields.
        /// </summary>
        public string ConsignmentNo
        {
            get
            {
                return consignmentNo;
            }
            set
            {
                this.consignmentNo = value;
                FirePropertyChanges("ConsignmentNo");
            }
        }
        /// <summary>
        /// RatioWithVAT and RatioWithoutVAT both start at 0 and are stored and announced only;
        /// nothing in this class reads them.
        /// </summary>
        public decimal RatioWithVAT
        {
            get
            {
                return ratioWithVAT;
            }
            set
            {
                this.ratioWithVAT = value;
                FirePropertyChanges("RatioWithVAT");
            }
        }
        public decimal RatioWithoutVAT
        {
            get
            {
                return ratioWithoutVAT;
            }
            set
            {
                this.ratioWithoutVAT = value;
                FirePropertyChanges("RatioWithoutVAT");
            }
        }
        private string consignmentNo = string.Empty;
        private decimal ratioWithVAT = 0;
        private decimal ratioWithoutVAT = 0;
        #region HeaderProperties
        /// <summary>
        /// Auto-property. Unlike its neighbours it raises no PropertyChanged, so a bound view is
        /// not told when it changes.
        /// </summary>
        public string VoucherSeriesNo { get; set; }
        private int voucherNo = 0;
        /// <summary>
        /// Date as DateTime
        /// </summary>
        public DateTime Date
        {
            get
            {
                return date;
            }
            // Shares a handler with PriceList, which makes each body row with a positive product
            // Id recompute its rate, MRP and discount rate. The date is not passed to the
            // exchange-rate fetch here; ExchangeRate is refreshed only when Currency or
            // ExchangeRateType is assigned.
            set
            {
                this.date = value;
                FirePropertyChanges("Date");
            }
        }
        /// <summary>
        /// Starts at zero and is stored and announced only. The ExchangeRate handler and the rate
        /// fetches do not look at it.
        /// </summary>
        public decimal NewExchangeRate
        {
            get
            {
                return newExchangeRate;
            }
            set
            {
                this.newExchangeRate = value;
                FirePropertyChanges("NewExchangeRate");
            }
        }
        private decimal newExchangeRate = 0;
        /// <summary>
        /// Date as string
        /// </summary>
        public string DateAsString
        {
            // Formatted from the date field on each read as a four-digit year, two-digit month and
            // two-digit day joined by hyphens. No notification is raised under this name, so a
            // binding sees a new value only when it reads again.
            get
            {
                return this.date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Branch
        /// </summary>
        public CommonMstData Branch
        {
            get
            {
                return branch;
            }
            // Runs the Branch handler. A null value is swapped for an empty CommonMstData; then
            // address, registration and bank data for Branch.Id are fetched and copied into the
            // FromBranch* properties, each of which raises its own notification.
            set
            {
                this.branch = value;
                FirePropertyChanges("Branch");
            }
        }
        /// <summary>
        /// From Branch Address1
        /// </summary>
        public string FromBranchAddress1
        {
            get
            {
                return fromBranchAddress1;
            }
            // Normally written by SetBranchAddressData. A manual edit lasts only until Branch is
            // next assigned while a listener is attached.
            set
            {
                this.fromBranchAddress1 = value;
                FirePropertyChanges("FromBranchAddress1");
            }
        }
        /// <summary>
        /// From Branch Address2
        /// </summary>
        public string FromBranchAddress2
        {
            get
            {
                return fromBranchAddress2;
            }
            set
            {
                this.fromBranchAddress2 = value;
                FirePropertyChanges("FromBranchAddress2");
            }
        }
        /// <summary>
        /// From Branch Address 3
        /// </summary>
        public string FromBranchAddress3
        {
            get
            {
                return fromBranchAddress3;
            }
            set
            {
                this.fromBranchAddress3 = value;
                FirePropertyChanges("FromBranchAddress3");
            }
        }
        /// <summary>
        /// From Branch City
        /// </summary>
        public string FromBranchCity
        {
            get
            {
                return fromBranchCity;
            }
            set
            {
                this.fromBranchCity = value;
                FirePropertyChanges("FromBranchCity");
            }
        }
        /// <summary>
        /// From Branch State
        /// </summary>
        public string FromBranchState
        {
            get
            {
                return fromBranchState;
            }
            set
            {
                this.fromBranchState = value;
                FirePropertyChanges("FromBranchState");
            }
        }
        /// <summary>
        /// From Branch Country
        /// </summary>
        public string FromBranchCountry
        {
            get
            {
                return fromBranchCountry;
            }
            set
            {
                this.fromBranchCountry = value;
                FirePropertyChanges("FromBranchCountry");
            }
        }
        /// <summary>
        /// From Branch Mobile No
        /// </summary>
        public string FromBranchMobileNo
        {
            get
            {
                return fromBranchMobileNo;
            }
            set
            {
                this.fromBranchMobileNo = value;
                FirePropertyChanges("FromBranchMobileNo");
            }
        }
        /// <summary>
        /// From Branch AltMobileNo
        /// </summary>
        public string FromBranchAltMobileNo
        {
            get
            {
                return fromBranchAltMobileNo;
            }
            set
            {
                this.fromBranchAltMobileNo = value;
                FirePropertyChanges("FromBranchAltMobileNo");
            }
        }
        /// <summary>
        /// Filled from AccountAddressData.PIN together with the other address fields when Branch
        /// changes.
        /// </summary>
        public string FromBranchPIN
        {
            get
            {
                return fromBranchPIN;
            }
            set
            {
                this.fromBranchPIN = value;
                FirePropertyChanges("FromBranchPIN");
            }
        }
        /// <summary>
        /// From Branch OfficeNo
        /// </summary>
        public string FromBranchOfficeNo
        {
            get
            {
                return fromBranchOfficeNo;
            }
            set
            {
                this.fromBranchOfficeNo = value;
                FirePropertyChanges("FromBranchOfficeNo");
            }
        }
        /// <summary>
        /// From Branch ResidenceNo
        /// </summary>
        public string FromBranchResidenceNo
        {
            get
            {
                return fromBranchResidenceNo;
            }
            set
            {
                this.fromBranchResidenceNo = value;
                FirePropertyChanges("FromBranchResidenceNo");
            }
        }
        /// <summary>
        /// From Branch ContactPerson
        /// </summary>
        public string FromBranchContactPerson
        {
            get
            {
                return fromBranchContactPerson;
            }
            set
            {
                this.fromBranchContactPerson = value;
                FirePropertyChanges("FromBranchContactPerson");
            }
        }
        /// <summary>
        /// From Branch Email
        /// </summary>
        public string FromBranchEmail
        {
            get
            {
                return fromBranchEmail;
            }
            set
            {
                this.fromBranchEmail = value;
                FirePropertyChanges("FromBranchEmail");
            }
        }
        /// <summary>
        /// From Branch AltEmail
        /// </summary>
        public string FromBranchAltEmail
        {
            get
            {
                return fromBranchAltEmail;
            }
            set
            {
                this.fromBranchAltEmail = value;
                FirePropertyChanges("FromBranchAltEmail");
            }
        }
        /// <summary>
        /// From Branch PAN
        /// </summary>
        public string FromBranchPAN
        {
            // Filled by SetBranchRegistrationInfoData together with the other six registration
            // identifiers.
            get
            {
                return fromBranchPAN;
            }
            set
            {
                this.fromBranchPAN = value;
                FirePropertyChanges("FromBranchPAN");
            }
        }
        /// <summary>
        /// From Branch TIN
        /// </summary>
        public string FromBranchTIN
        {
            get
            {
                return fromBranchTIN;
            }
            set
            {
                this.fromBranchTIN = value;
                FirePropertyChanges("FromBranchTIN");
            }
        }
        /// <summary>
        /// From Branch GST
        /// </summary>
        public string FromBranchGST
        {
            get
            {
                return fromBranchGST;
            }
            set
            {
                this.fromBranchGST = value;
                FirePropertyChanges("FromBranchGST");
            }
        }
        /// <summary>
        /// From Branch CST
        /// </summary>
        public string FromBranchCST
        {
            get
            {
                return fromBranchCST;
            }
            set
            {
                this.fromBranchCST = value;
                FirePropertyChanges("FromBranchCST");
            }
        }
        /// <summary>
        /// From Branch LicenceNo
        /// </summary>
        public string FromBranchLicenceNo
        {
            get
            {
                return fromBranchLicenceNo;
            }
            set
            {
                this.fromBranchLicenceNo = value;
                FirePropertyChanges("FromBranchLicenceNo");
            }
        }
        /// <summary>
        /// From Branch CENo
        /// </summary>
        public string FromBranchCENo
        {
            get
            {
                return fromBranchCENo;
            }
            set
            {
                this.fromBranchCENo = value;
                FirePropertyChanges("FromBranchCENo");
            }
        }
        /// <summary>
        /// From Branch CEDivision
        /// </summary>
        public string FromBranchCEDivision
        {
            get
            {
                return fromBranchCEDivision;
            }
            set
            {
                this.fromBranchCEDivision = value;
                FirePropertyChanges("FromBranchCEDivision");
            }
        }
        /// <summary>
        /// From Branch AccountNo1
        /// </summary>
        public string FromBranchAccountNo1
        {
            // Filled by SetBranchBankInfoData. There are three account slots, each made of an
            // account number, a bank name and branch details.
            get
            {
                return fromBranchAccountNo1;
            }
            set
            {
                this.fromBranchAccountNo1 = value;
                FirePropertyChanges("FromBranchAccountNo1");
            }
        }
        /// <summary>
        /// From Branch BankName1
        /// </summary>
        public string FromBranchBankName1
        {
            get
            {
                return fromBranchBankName1;
            }
            set
            {
                this.fromBranchBankName1 = value;
                FirePropertyChanges("FromBranchBankName1");
            }
        }
        /// <summary>
        /// From Branch Details1
        /// </summary>
        public string FromBranchDetails1
        {
            get
            {
                return fromBranchDetails1;
            }
            set
            {
                this.fromBranchDetails1 = value;
                FirePropertyChanges("FromBranchDetails1");
            }
        }
        /// <summary>
        /// From Branch AccountNo2
        /// </summary>
        public string FromBranchAccountNo2
        {
            get
            {
                return fromBranchAccountNo2;
            }
            set
            {
                this.fromBranchAccountNo2 = value;
                FirePropertyChanges("FromBranchAccountNo2");
            }
        }
        /// <summary>
        /// From Branch BankName2
        /// </summary>
        public string FromBranchBankName2
        {
            get
            {
                return fromBranchBankName2;
            }
            set
            {
                this.fromBranchBankName2 = value;
                FirePropertyChanges("FromBranchBankName2");
            }
        }
        /// <summary>
        /// From Branch Details2
        /// </summary>
        public string FromBranchDetails2
        {
            get
            {
                return fromBranchDetails2;
            }
            set
            {
                this.fromBranchDetails2 = value;
                FirePropertyChanges("FromBranchDetails2");
            }
        }
        /// <summary>
        /// From Branch AccountNo3
        /// </summary>
        public string FromBranchAccountNo3
        {
            get
            {
                return fromBranchAccountNo3;
            }
            set
            {
                this.fromBranchAccountNo3 = value;
                FirePropertyChanges("FromBranchAccountNo3");
            }
        }
        /// <summary>
        /// From Branch BankName3
        /// </summary>
        public string FromBranchBankName3
        {
            get
            {
                return fromBranchBankName3;
            }
            set
            {
                this.fromBranchBankName3 = value;
                FirePropertyChanges("FromBranchBankName3");
            }
        }
        /// <summary>
        /// From Branch Details3
        /// </summary>
        public string FromBranchDetails3
        {
            get
            {
                return fromBranchDetails3;
            }
            set
            {
                this.fromBranchDetails3 = value;
                FirePropertyChanges("FromBranchDetails3");
            }
        }
        /// <summary>
        /// To Branch City
        /// </summary>
        public string ToBranchCity
        {
            get
            {
                return toBranchCity;
            }
            set
            {
                // Destination address fields are written by SetToBranchAddressData whenever
                // ToBranch is assigned, which overwrites any manual edit.
                this.toBranchCity = value;
                FirePropertyChanges("ToBranchCity");
            }
        }
        /// <summary>
        /// To Branch State
        /// </summary>
        public string ToBranchState
        {
            get
            {
                return toBranchState;
            }
            set
            {
                this.toBranchState = value;
                FirePropertyChanges("ToBranchState");
            }
        }
        /// <summary>
        /// To Branch Country
        /// </summary>
        public string ToBranchCountry
        {
            get
            {
                return toBranchCountry;
            }
            set
            {
                this.toBranchCountry = value;
                FirePropertyChanges("ToBranchCountry");
            }
        }
        /// <summary>
        /// To Branch MobileNo
        /// </summary>
        public string ToBranchMobileNo
        {
            get
            {
                return toBranchMobileNo;
            }
            set
            {
                this.toBranchMobileNo = value;
                FirePropertyChanges("ToBranchMobileNo");
            }
        }
        /// <summary>
        /// To Branch AltMobileNo
        /// </summary>
        public string ToBranchAltMobileNo
        {
            get
            {
                return toBranchAltMobileNo;
            }
            set
            {
                this.toBranchAltMobileNo = value;
                FirePropertyChanges("ToBranchAltMobileNo");
            }
        }
        /// <summary>
        /// To Branch PIN
        /// </summary>
        public string ToBranchPIN
        {
            get
            {
                return toBranchPIN;
            }
            set
            {
                this.toBranchPIN = value;
                FirePropertyChanges("ToBranchPIN");
            }
        }
        /// <summary>
        /// To Branch OfficeNo
        /// </summary>
        public string ToBranchOfficeNo
        {
            get
            {
                return toBranchOfficeNo;
            }
            set
            {
                this.toBranchOfficeNo = value;
                FirePropertyChanges("ToBranchOfficeNo");
            }
        }
        /// <summary>
        /// To Branch ResidenceNo
        /// </summary>
        public string ToBranchResidenceNo
        {
            get
            {
                return toBranchResidenceNo;
            }
            set
            {
                this.toBranchResidenceNo = value;
                FirePropertyChanges("ToBranchResidenceNo");
            }
        }
        /// <summary>
        /// To Branch ContactPerson
        /// </summary>
        public string ToBranchContactPerson
        {
            get
            {
                return toBranchContactPerson;
            }
            set
            {
                this.toBranchContactPerson = value;
                FirePropertyChanges("ToBranchContactPerson");
            }
        }
        /// <summary>
        /// To Branch Email
        /// </summary>
        public string ToBranchEmail
        {
            get
            {
                return toBranchEmail;
            }
            set
            {
                this.toBranchEmail = value;
                FirePropertyChanges("ToBranchEmail");
            }
        }
        /// <summary>
        /// To Branch AltEmail
        /// </summary>
        public string ToBranchAltEmail
        {
            get
            {
                return toBranchAltEmail;
            }
            set
            {
                this.toBranchAltEmail = value;
                FirePropertyChanges("ToBranchAltEmail");
            }
        }
        /// <summary>
        /// To Branch PAN
        /// </summary>
        public string ToBranchPAN
        {
            get
            {
                return toBranchPAN;
            }
            set
            {
                this.toBranchPAN = value;
                FirePropertyChanges("ToBranchPAN");
            }
        }
        /// <summary>
        /// To Branch TIN
        /// </summary>
        public string ToBranchTIN
        {
            get
            {
                return toBranchTIN;
            }
            set
            {
                this.toBranchTIN = value;
                FirePropertyChanges("ToBranchTIN");
            }
        }
        /// <summary>
        /// To Branch GST
        /// </summary>
        public string ToBranchGST
        {
            get
            {
                return toBranchGST;
            }
            set
            {
                this.toBranchGST = value;
                FirePropertyChanges("ToBranchGST");
            }
        }
        /// <summary>
        /// To Branch CST
        /// </summary>
        public string ToBranchCST
        {
            get
            {
                return toBranchCST;
            }
            set
            {
                this.toBranchCST = value;
                FirePropertyChanges("ToBranchCST");
            }
        }
        /// <summary>
        /// To Branch Licence No
        /// </summary>
        public string ToBranchLicenceNo
        {
            get
            {
                return toBranchLicenceNo;
            }
            set
            {
                this.toBranchLicenceNo = value;
                FirePropertyChanges("ToBranchLicenceNo");
            }
        }
        /// <summary>
        /// To Branch CENo
        /// </summary>
        public string ToBranchCENo
        {
            get
            {
                return toBranchCENo;
            }
            set
            {
                this.toBranchCENo = value;
                FirePropertyChanges("ToBranchCENo");
            }
        }
        /// <summary>
        /// To Branch CEDivision
        /// </summary>
        public string ToBranchCEDivision
        {
            get
            {
                return toBranchCEDivision;
            }
            set
            {
                this.toBranchCEDivision = value;
                FirePropertyChanges("ToBranchCEDivision");
            }
        }
        /// <summary>
        /// To Branch Address1
        /// </summary>
        public string ToBranchAddress1
        {
            get
            {
                return toBranchAddress1;
            }
            // Normally written by SetToBranchAddressData, so it is replaced whenever ToBranch is
            // next assigned while a listener is attached.
            set
            {
                this.toBranchAddress1 = value;
                FirePropertyChanges("ToBranchAddress1");
            }
        }
        /// <summary>
        /// ToBranchAddress2
        /// </summary>
        public string ToBranchAddress2
        {
            get
            {
                return toBranchAddress2;
            }
            set
            {
                this.toBranchAddress2 = value;
                FirePropertyChanges("ToBranchAddress2");
            }
        }
        /// <summary>
        /// To Branch Address3
        /// </summary>
        public string ToBranchAddress3
        {
            get
            {
                return toBranchAddress3;
            }
            set
            {
                this.toBranchAddress3 = value;
                FirePropertyChanges("ToBranchAddress3");
            }
        }
        /// <summary>
        /// To Branch AccountNo1
        /// </summary>
        public string ToBranchAccountNo1
        {
            get
            {
                return toBranchAccountNo1;
            }
            set
            {
                this.toBranchAccountNo1 = value;
                FirePropertyChanges("ToBranchAccountNo1");
            }
        }
        /// <summary>
        /// To Branch BankName1
        /// </summary>
        public string ToBranchBankName1
        {
            get
            {
                return toBranchBankName1;
            }
            set
            {
                this.toBranchBankName1 = value;
                FirePropertyChanges("ToBranchBankName1");
            }
        }
        /// <summary>
        /// To Branch Details1
        /// </summary>
        public string ToBranchDetails1
        {
            get
            {
                return toBranchDetails1;
            }
            set
            {
                this.toBranchDetails1 = value;
                FirePropertyChanges("ToBranchDetails1");
            }
        }
        /// <summary>
        /// To Branch AccountNo2
        /// </summary>
        public string ToBranchAccountNo2
        {
            get
            {
                return toBranchAccountNo2;
            }
            set
            {
                this.toBranchAccountNo2 = value;
                FirePropertyChanges("ToBranchAccountNo2");
            }
        }
        /// <summary>
        /// To Branch BankName2
        /// </summary>
        public string ToBranchBankName2
        {
            get
            {
                return toBranchBankName2;
            }
            set
            {
                this.toBranchBankName2 = value;
                FirePropertyChanges("ToBranchBankName2");
            }
        }
        /// <summary>
        /// To Branch Details2
        /// </summary>
        public string ToBranchDetails2
        {
            get
            {
                return toBranchDetails2;
            }
            set
            {
                this.toBranchDetails2 = value;
                FirePropertyChanges("ToBranchDetails2");
            }
        }
        /// <summary>
        /// To Branch AccountNo3
        /// </summary>
        public string ToBranchAccountNo3
        {
            get
            {
                return toBranchAccountNo3;
            }
            set
            {
                this.toBranchAccountNo3 = value;
                FirePropertyChanges("ToBranchAccountNo3");
            }
        }
        /// <summary>
        /// To Branch BankName3
        /// </summary>
        public string ToBranchBankName3
        {
            get
            {
                return toBranchBankName3;
            }
            set
            {
                this.toBranchBankName3 = value;
                FirePropertyChanges("ToBranchBankName3");
            }
        }
        /// <summary>
        /// To Branch Details3
        /// </summary>
        public string ToBranchDetails3
        {
            get
            {
                return toBranchDetails3;
            }
            set
            {
                this.toBranchDetails3 = value;
                FirePropertyChanges("ToBranchDetails3");
            }
        }
        /// <summary>
        /// To Branch
        /// </summary>
        public CommonMstData ToBranch
        {
            get
            {
                return toBranch;
            }
            // Destination counterpart of Branch: it fetches master data for ToBranch.Id and fills
            // the ToBranch* properties. It does not re-check ToLocation or ToStorageBin, so an
            // existing destination location stays selected.
            set
            {
                this.toBranch = value;
                FirePropertyChanges("ToBranch");
            }
        }
        /// <summary>
        /// Location
        /// </summary>
        public CommonMstData Location
        {
            get
            {
                return location;
            }
            // The Location handler sets the location back to an empty object when no source branch
            // is chosen (Branch.Id is 0). StorageBin is not re-checked when the location changes.
            set
            {
                this.location = value;
                FirePropertyChanges("Location");
            }
        }
        /// <summary>
        /// To Location
        /// </summary>
        public CommonMstData ToLocation
        {
            get
            {
                return toLocation;
            }
            // Destination counterpart of Location, checked against ToBranch.Id. ToStorageBin is
            // not re-checked here either.
            set
            {
                this.toLocation = value;
                FirePropertyChanges("ToLocation");
            }
        }
        /// <summary>
        /// PriceList
        /// </summary>
        public CommonMstData PriceList
        {
            get
            {
                return priceList;
            }
            // A null price list is replaced with an empty one, and then the body rows are
            // re-priced exactly as for a Date change.
            set
            {
                this.priceList = value;
                FirePropertyChanges("PriceList");
            }
        }
        /// <summary>
        /// VoucherType
        /// </summary>
        public CommonMstData VoucherType
        {
            get
            {
                return voucherType;
            }
            // The handler only replaces null with an empty CommonMstData; nothing else depends on
            // the voucher type here.
            set
            {
                this.voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }
        /// <summary>
        /// Executive
        /// </summary>
        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            // The handler only replaces null with an empty CommonMstData.
            set
            {
                this.executive = value;
                FirePropertyChanges("Executive");
            }
        }
        /// <summary>
        /// RefBillNo
        /// </summary>
        public String RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                this.refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }
        /// <summary>
        /// RefBillDate as DateTime
        /// </summary>
        public DateTime RefBillDate
        {
            get
            {
                return refBillDate;
            }
            // Stored and announced only. Unlike Date, it does not re-price the body rows.
            set
            {
                this.refBillDate = value;
                FirePropertyChanges("RefBillDate");
            }
        }
        /// <summary>
        /// RefBillDate as String
        /// </summary>
        public String RefBillDateAsString
        {
            // Same year-month-day formatting as DateAsString, applied to refBillDate on each read,
            // and also raising no notification of its own.
            get
            {
                return this.refBillDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Remarks
        /// </summary>
        public String Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                this.remarks = value;
                FirePropertyChanges("Remarks");
            }
        }
        #endregion
        /// <summary>
        /// Takes the owning view model, whose body rows the handlers read later. The Date,
        /// PriceList, CostCentre and StorageBin handlers skip body work while _bodyDataSource is
        /// null, so the rows may be attached after construction.
        /// </summary>
        public JewelleryStockTransfersHeaderData(JewelleryStockTransfersViewModel viewModel)
        {
            // The helpers are created first because the date lookup below calls GetServerDate on
            // lh.
            lh = new TalleTor.Helpers.ListHelper();
            _viewModel = viewModel;
            _mph = new PrivoLia.MasterPropertiesHelper();
            // Written to the field rather than through Date, so no notification or re-pricing is
            // attempted. No listener could be attached at this point anyway.
            this.date = lh.GetServerDate();
        }

        /// <summary>
        /// Subscribing to this event is what switches on all the follow-up logic in
        /// FirePropertyChanges. With no subscriber, the setters only store their values.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given name and then dispatches on that name to the
        /// header's side effects. Handlers assign other properties through their setters, which
        /// re-enter this method, so the work nests. For example, assigning Currency sets
        /// ExchangeRate, and the ExchangeRate handler re-raises Rate on the body rows and refreshes
        /// the footer, all before the Currency call returns.
        /// </summary>
        private void FirePropertyChanges(String propertyName)
        {
            // Both guards return silently. Without a subscriber, the event and every side effect
            // below are skipped, including the null-to-empty replacements, so a property assigned
            // null stays null until a listener exists.
            if (PropertyChanged != null)
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before the side effects run. Listeners therefore see the
                    // new value but not yet the values the handler is about to derive from it.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    // Each name matches at most one branch of this chain. Names without a branch,
                    // such as Remarks or the FromBranch* fields, get only the event.
                    if (propertyName == "Branch")
                    {
                        // Assigning an empty object re-enters this method for Branch. That inner
                        // pass performs the three lookups for the new object, and this outer pass
                        // then repeats them with the same object.
                        if (this.Branch == null) this.Branch = new CommonMstData();
                        // All three lookups use the same branch Id. What they return for an
                        // unselected branch is decided by MasterPropertiesHelper.
                        var accountAddress = _mph.GetMstAddressDataByGivenId(this.Branch.Id);
                        var accountRegistrationInfo = _mph.GetMstRegistrationInfoDataByGivenId(this.Branch.Id);
                        var accountBankInfo = _mph.GetMstBankInfoDataByGivenId(this.Branch.Id);
                        // The bank, address and registration fields do not overlap, so the order
                        // of these three copies does not change the result. Each property set
                        // inside them raises its own notification.
                        SetBranchBankInfoData(accountBankInfo);
                        SetBranchAddressData(accountAddress);
                        SetBranchRegistrationInfoData(accountRegistrationInfo);
                    }
                    else if (propertyName == "Location")
                    {
                        // A null location becomes an empty object. That assignment re-enters this
                        // handler once more with the new value.
                        if (Location == null) Location = new CommonMstData();
                        // A source location is kept only while a source branch is chosen. With
                        // Branch.Id at 0, a location with a positive Id is set to null, and the
                        // nested pass then swaps that null for a fresh empty object. For example,
                        // Branch.Id 0 and Location.Id 5 leaves Location as a new empty
                        // CommonMstData.
                        if (Branch.Id == 0)
                        {
                            if (Location.Id > 0) Location = null;
                        }
                    }
                    else if (propertyName == "ToBranch")
                    {
                        // Destination counterpart of the Branch handler. A null value is replaced
                        // first, which re-enters this branch before the lookups below run.
                        if (this.ToBranch == null) this.ToBranch = new CommonMstData();
                        var accountAddress = _mph.GetMstAddressDataByGivenId(this.ToBranch.Id);
                        var accountRegistrationInfo = _mph.GetMstRegistrationInfoDataByGivenId(this.ToBranch.Id);
                        var accountBankInfo = _mph.GetMstBankInfoDataByGivenId(this.ToBranch.Id);
                        SetToBranchBankInfoData(accountBankInfo);
                        SetToBranchAddressData(accountAddress);
                        SetToBranchRegistrationInfoData(accountRegistrationInfo);
                    }
                    else if (propertyName == "ToLocation")
                    {
                        // A null destination location becomes an empty object before the branch
                        // check.
                        if (ToLocation == null) ToLocation = new CommonMstData();
                        if (ToBranch.Id == 0)
                        {
                            // With ToBranch.Id at 0, a destination location with a positive Id is
                            // cleared, and the nested pass replaces it with an empty object.
                            if (ToLocation.Id > 0) ToLocation = null;
                        }
                    }
                    else if (propertyName == "Date" || propertyName == "PriceList")
                    {
                        // Shared by Date and PriceList. A null PriceList is replaced before the
                        // rows are re-priced.
                        if (PriceList == null) PriceList = new CommonMstData();
                        // Rows are re-priced only if the view model already has a body collection.
                        if (_viewModel._bodyDataSource != null)
                            foreach (var item in _viewModel._bodyDataSource)
                            {
                                // Rows whose product Id is 0 or less are skipped. Each other row
                                // recalculates its rate, MRP and discount rate, and the new date
                                // or price list is already stored on this header when it does.
                                if (item.Product.Id > 0)
                                    item.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                            }

                    }
                    else if (propertyName == "VoucherType")
                    {
                        // Only replaces null with an empty object; no other work depends on the
                        // voucher type in this class.
                        if (VoucherType == null) VoucherType = new CommonMstData();
                    }
                    else if (propertyName == "Executive")
                    {
                        // Only replaces null with an empty object.
                        if (Executive == null) Executive = new CommonMstData();
                    }
                    else if (propertyName == "CostCentre")
                    {
                        // A null cost centre is replaced with an empty object, which re-enters
                        // this branch once before the copy below.
                        if (CostCentre == null) CostCentre = new CommonMstData();
                        // The cost centre is copied down only when a real one (positive Id) is
                        // chosen and there is at least one row. Choosing an empty cost centre
                        // leaves the rows' existing cost centres untouched.
                        if (CostCentre.Id > 0 && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            // Select is lazy, so ToList is what forces the assignment lambda to
                            // run for each row; the resulting list is discarded.
                            _viewModel._bodyDataSource
                                .Select(x => { x.CostCentre = CostCentre; return x; }).ToList();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        // A null currency is first replaced with an empty one. That re-enters this
                        // handler and fetches a rate for the empty currency before this outer call
                        // fetches again.
                        if (Currency == null) Currency = new CommonMstData();
                        // The rate comes from currency, rate type and the header Date, but only
                        // changes to the first two trigger a fetch. Setting ExchangeRate here
                        // re-enters FirePropertyChanges, so a positive result also makes the
                        // qualifying body rows raise Rate and refreshes the footer.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        // A null rate type is replaced with an empty object before the fetch reads
                        // its Id.
                        if (ExchangeRateType == null) ExchangeRateType = new CommonMstData();
                        // Same fetch as the Currency branch, now using the currency that is
                        // already selected.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName == "StorageBin")
                    {
                        // A null bin is replaced with an empty object. That nested assignment runs
                        // this whole branch, including the balance refresh, before this pass
                        // continues.
                        if (StorageBin == null) StorageBin = new CommonMstData();
                        // A source bin requires a source location. With Location.Id at 0, a chosen
                        // bin is cleared, and the nested StorageBin passes replace it with an
                        // empty object and refresh balances too, so a cleared bin causes more than
                        // one refresh.
                        if (Location.Id == 0) { if (StorageBin.Id > 0) StorageBin = null; }
                        // Balances are recomputed from the private fields branch and location,
                        // which hold the same objects as the Branch and Location properties.
                        SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                    }
                    else if (propertyName == "ToStorageBin")
                    {
                        // A null destination bin is replaced with an empty object, re-entering
                        // this branch once.
                        if (ToStorageBin == null) ToStorageBin = new CommonMstData();
                        // The destination bin follows the same clearing rule against ToLocation.
                        // No balances are refreshed, because balances here come only from the
                        // source branch, location and bin.
                        if (ToLocation.Id == 0) { if (ToStorageBin.Id > 0) ToStorageBin = null; }
                    }
                    else if (propertyName == "ExchangeRate")
                    {
                        // Zero or negative rates are ignored here, so the rows and footer are left
                        // as they are.
                        if (ExchangeRate > 0)
                        {
                            // Only rows with a product and a positive quantity are asked to raise
                            // their own Rate notification. ToList forces the lazy Select to run
                            // for each of them.
                            _viewModel._bodyDataSource
                                .Where(x => x.Product.Id > 0 && x.Qty > 0)
                                .Select(y => { y.FirePropertyChanges("Rate"); return y; }).ToList();

                            // The footer totals are refreshed once, after all the rows have been
                            // notified.
                            _viewModel.UpdateFooterData();
                        }
                    }
                }
        }

        /// <summary>
        /// Sets each product row's Balance from stock for the given branch and location and the
        /// current StorageBin. The branch and location come from the parameters, but the bin always
        /// comes from the StorageBin property.
        /// </summary>
        private void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            // Does nothing when the view model has no body collection yet.
            if (_viewModel._bodyDataSource != null)
            {
                // When the selected bin is the one being edited (StorageBin.Id equals EditBinId),
                // the row's PendingRaisedQty is added to the looked-up stock; otherwise the stock
                // is used alone. For example, a lookup of 10 with PendingRaisedQty 3 gives Balance
                // 13 when the bins match and 10 when they differ. With EditBinId at its default 0,
                // a bin whose Id is 0 also counts as a match.
                if (this.StorageBin != null && this.StorageBin.Id == EditBinId)
                    _viewModel._bodyDataSource
                        .Where(y => y.Product.Id > 0)
                                .Select(x =>
                                {
                                    // Rows whose product Id is 0 or less are filtered out before
                                    // this lambda and keep their previous Balance.
                                    x.Balance = x.GetBarcodeProductBalanceByBranchAndLocation(
                                        branchId, locationId, StorageBin.Id
                                        , x.Product) + x.PendingRaisedQty;
                                    return x;
                                }).ToList();

                else
                    _viewModel._bodyDataSource
                        .Where(y => y.Product.Id > 0)
                                .Select(x =>
                                {
                                    // Same lookup without the pending quantity. ToList forces the
                                    // lazy Select to run this assignment for each row.
                                    x.Balance = x.GetBarcodeProductBalanceByBranchAndLocation(
                                        branchId, locationId, StorageBin.Id
                                        , x.Product);
                                    return x;
                                }).ToList();
            }
        }

        /// <summary>
        /// Copies the address, phone, contact and email fields of the fetched record into the
        /// FromBranch* properties, one notification per property. Whatever the record holds, empty
        /// or null included, replaces the current value.
        /// </summary>
        private void SetBranchAddressData(PrivoLia.AccountAddressData addressData)
        {
            this.FromBranchAddress1 = addressData.Address1;
            this.FromBranchAddress2 = addressData.Address2;
            this.FromBranchAddress3 = addressData.Address3;
            this.FromBranchCity = addressData.City;
            this.FromBranchCity = addressData.City;
            this.FromBranchState = addressData.State;
            this.FromBranchCountry = addressData.Country;
            this.FromBranchMobileNo = addressData.MobileNo;
            this.FromBranchAltMobileNo = addressData.AltMobileNo;
            this.FromBranchPIN = addressData.PIN;
            this.FromBranchOfficeNo = addressData.OfficeNo;
            this.FromBranchResidenceNo = addressData.ResidenceNo;
            this.FromBranchContactPerson = addressData.ContactPerson;
            this.FromBranchEmail = addressData.Email;
            this.FromBranchAltEmail = addressData.AltEmail;
        }

        /// <summary>
        /// Copies the seven registration identifiers (PAN, TIN, GST, CST, licence number, CE number
        /// and CE division) from the record into the FromBranch* properties, each raising its own
        /// notification.
        /// </summary>
        private void SetBranchRegistrationInfoData(PrivoLia.AccountRegistrationInfoData registrationInfoData)
        {
            this.FromBranchPAN = registrationInfoData.PAN;
            this.FromBranchTIN = registrationInfoData.TIN;
            this.FromBranchGST = registrationInfoData.GST;
            this.FromBranchCST = registrationInfoData.CST;
            this.FromBranchLicenceNo = registrationInfoData.LicenceNo;
            this.FromBranchCENo = registrationInfoData.CENo;
            this.FromBranchCEDivision = registrationInfoData.CEDivision;
        }

        /// <summary>
        /// Copies three account slots, each made of an account number, a bank name and branch
        /// details. The record's BranchDetailsN members feed the FromBranchDetailsN properties.
        /// </summary>
        private void SetBranchBankInfoData(PrivoLia.AccountBankInfoData bankInfoData)
        {
            this.FromBranchAccountNo1 = bankInfoData.AccountNo1;
            this.FromBranchAccountNo2 = bankInfoData.AccountNo2;
            this.FromBranchAccountNo3 = bankInfoData.AccountNo3;
            this.FromBranchBankName1 = bankInfoData.BankName1;
            this.FromBranchBankName2 = bankInfoData.BankName2;
            this.FromBranchBankName3 = bankInfoData.BankName3;
            this.FromBranchDetails1 = bankInfoData.BranchDetails1;
            this.FromBranchDetails2 = bankInfoData.BranchDetails2;
            this.FromBranchDetails3 = bankInfoData.BranchDetails3;
        }

        /// <summary>
        /// Destination counterpart of SetBranchAddressData, fed from the ToBranch lookup. Each
        /// copied value replaces the current one and raises its own notification.
        /// </summary>
        private void SetToBranchAddressData(PrivoLia.AccountAddressData addressData)
        {
            this.ToBranchAddress1 = addressData.Address1;
            this.ToBranchAddress2 = addressData.Address2;
            this.ToBranchAddress3 = addressData.Address3;
            this.ToBranchCity = addressData.City;
            this.ToBranchState = addressData.State;
            this.ToBranchCountry = addressData.Country;
            this.ToBranchMobileNo = addressData.MobileNo;
            this.ToBranchAltMobileNo = addressData.AltMobileNo;
            this.ToBranchPIN = addressData.PIN;
            this.ToBranchOfficeNo = addressData.OfficeNo;
            this.ToBranchResidenceNo = addressData.ResidenceNo;
            this.ToBranchContactPerson = addressData.ContactPerson;
            this.ToBranchEmail = addressData.Email;
            this.ToBranchAltEmail = addressData.AltEmail;
        }

        /// <summary>
        /// Destination counterpart of SetBranchRegistrationInfoData, copying the same seven
        /// identifiers into the ToBranch* properties.
        /// </summary>
        private void SetToBranchRegistrationInfoData(PrivoLia.AccountRegistrationInfoData registrationInfoData)
        {
            this.ToBranchPAN = registrationInfoData.PAN;
            this.ToBranchTIN = registrationInfoData.TIN;
            this.ToBranchGST = registrationInfoData.GST;
            this.ToBranchCST = registrationInfoData.CST;
            this.ToBranchLicenceNo = registrationInfoData.LicenceNo;
            this.ToBranchCENo = registrationInfoData.CENo;
            this.ToBranchCEDivision = registrationInfoData.CEDivision;
        }

        /// <summary>
        /// Destination counterpart of SetBranchBankInfoData, with BranchDetailsN feeding the
        /// ToBranchDetailsN properties.
        /// </summary>
        private void SetToBranchBankInfoData(PrivoLia.AccountBankInfoData bankInfoData)
        {
            this.ToBranchAccountNo1 = bankInfoData.AccountNo1;
            this.ToBranchAccountNo2 = bankInfoData.AccountNo2;
            this.ToBranchAccountNo3 = bankInfoData.AccountNo3;
            this.ToBranchBankName1 = bankInfoData.BankName1;
            this.ToBranchBankName2 = bankInfoData.BankName2;
            this.ToBranchBankName3 = bankInfoData.BankName3;
            this.ToBranchDetails1 = bankInfoData.BranchDetails1;
            this.ToBranchDetails2 = bankInfoData.BranchDetails2;
            this.ToBranchDetails3 = bankInfoData.BranchDetails3;
        }
    }
}
