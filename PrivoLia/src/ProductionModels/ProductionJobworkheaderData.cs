/*
 * Holds the header fields of a production jobwork voucher as bindable properties and reacts to
 * changes in some of them. Most setters call FirePropertyChanged. That method raises
 * PropertyChanged and then runs a handler for the property's name. The handlers swap null lookups
 * for empty CommonMstData objects, refresh stock balances on the view model's row collections,
 * load party details through MasterPropertiesHelper, and push quantity, price list and tax class
 * changes into rows and charges. These handlers run only while some listener is attached to
 * PropertyChanged. Many handlers assign other properties, so one change can re-enter
 * FirePropertyChanged several times before it returns.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.ComponentModel;
using System;
using System.Linq;

namespace PrivoLia.ProductionModels
{
   /// <summary>
   /// Reads and updates the lookup lists, row collections and charge collection of the
   /// ProductionJobworkViewModel given to its constructor, so it only works together with that view
   /// model.
   /// </summary>
   public class ProductionJobworkheaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model. The handlers read PriceListList and ExecutiveList from it, walk its
        /// body, BOM, adhoc and charge collections, and call its footer, charge-summary and
        /// electricity methods.
        /// </summary>
        private ProductionJobworkViewModel _viewModel;
        #region private members

        /// <summary>
        /// Helper for the master-data lookups of the selected party: preferences, balance, primary
        /// and delivery addresses, and registration info.
        /// </summary>
        private MasterPropertiesHelper _mph;
        /// <summary>
        /// Every DateTime field here starts at DateTime.Now, taken when the object is built, with
        /// the time of day included. The string forms further down drop the time part.
        /// </summary>
        private DateTime date = DateTime.Now;
        private DateTime dueDate = DateTime.Now;
        /// <summary>
        /// Lookup fields start as empty CommonMstData objects rather than null, so the handlers can
        /// read .Id on them directly. While a listener is attached, the handlers also turn a later
        /// null assignment back into an empty object.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        private CommonMstData transCurrency = new CommonMstData();
        private CommonMstData exchangeRateType = new CommonMstData();
        /// <summary>
        /// Starts at one rather than at the decimal default of zero.
        /// </summary>
        private decimal exchangeRate = decimal.One;
        private CommonMstData finishedProduct = new CommonMstData();
        private decimal finishedProdcutQty = 0;
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private string refBillNo = string.Empty;
        private DateTime refBillDate = DateTime.Now;
        private string remarks = string.Empty;
        private DateTime effectiveFrom = DateTime.Now;
        private string lastVNo = string.Empty;
        private bool select = false;
        private int voucherNo = 0;
        private string voucherSeries = string.Empty;
        private string voucherSeriesNo = string.Empty;
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData toStorageBin = new CommonMstData();
        private CommonMstData location = new CommonMstData();
        private decimal weightOfProduct = 0;
        private decimal finishedProductRate = 0;
        private CommonMstData damagedBin = new CommonMstData();
        private CommonMstData scrapBin = new CommonMstData();
        /// <summary>
        /// Uses MstType rather than CommonMstData, and its null handler creates a new MstType.
        /// </summary>
        private MstType productsGroupMstType = new MstType();
        private decimal rate= 0;
        private int elecUnits = 0;
        /// <summary>
        /// Bin used for the balances of the adhoc product rows, in place of the StorageBin that the
        /// body and BOM rows use.
        /// </summary>
        private CommonMstData adhocBin = new CommonMstData();
        /// <summary>
        /// Selected party. Assigning it through the property drives the lookup that fills the party
        /// fields below.
        /// </summary>
        private CommonMstData party = new CommonMstData();
        /// <summary>
        /// The party fields from here down are copies filled from the party's master data when
        /// Party changes. Their setters only store the value and notify.
        /// </summary>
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
        /// <summary>
        /// The Sec fields hold the party's delivery address, taken from
        /// GetMstDeliveryAddressDataByGivenId rather than from the primary address record.
        /// </summary>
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
        /// <summary>
        /// Registration numbers come from GetMstRegistrationInfoDataByGivenId when Party changes.
        /// </summary>
        private string partyPAN = string.Empty;
        private string partyTIN = string.Empty;
        private string partyGST = string.Empty;
        private string partyCST = string.Empty;
        private string partyLicenceNo = string.Empty;
        private string partyCENo = string.Empty;
        private string partyCEDivision = string.Empty;
        private string partyGroup = string.Empty;
        private string description = string.Empty;
        /// <summary>
        /// Credit limit, credit days, lead days and balance are refreshed only for a party with a
        /// positive Id. A null party sets the balance to zero.
        /// </summary>
        private decimal partyCreditLimit = 0;
        private int partyCreditDays = 0;
        private int partyLeadDays = 0;
        private decimal partyBalance = 0;
        private bool inclusive = false;
        private CommonMstData contraAccount = new CommonMstData();
        private int manualVoucher = 0;
        private int import = 0;
        private CommonMstData taxClass = new CommonMstData();
        private CommonMstData roundoffAccount = new CommonMstData();
        private CommonMstData agent = new CommonMstData();
        private string lrNo = string.Empty;
        private DateTime lrDate = DateTime.Now;
        private string vehicle = string.Empty;
        private int rt = 0;
        private CommonMstData transporter = new CommonMstData();




        #endregion
        #region properties

        public int RT
        {
            get { return rt; }
            set
            {
                rt = value;
                FirePropertyChanged("RT");

            }
        }

        public string Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
                FirePropertyChanged("Vehicle");

            }
        }

        public string LRNo
        {
            get { return lrNo; }
            set
            {
                lrNo = value;
                FirePropertyChanged("LRNo");

            }
        }
        public DateTime LRDate
        {
            get { return lrDate; }
            set
            {
                lrDate = value;
                FirePropertyChanged("LRDate");
            }
        }
        /// <summary>
        /// Two of these give the same yyyy-MM-dd text. Hyphens in a .NET custom format are literal,
        /// so the output does not follow the culture's date separator.
        /// </summary>
        public string LRDateAsString { get { return lrDate.ToString("yyyy-MM-dd"); } }
        public string LRDateAsyyyyMMdd { get { return lrDate.ToString("yyyy-MM-dd"); } }
        public string LRDateAsddMMyyyy { get { return lrDate.ToString("dd-MM-yyyy"); } }
        public string LRDateAsMMddyyyy { get { return lrDate.ToString("MM-dd-yyyy"); } }

        /// <summary>
        /// The setter stores the value without raising PropertyChanged, so listeners are not told
        /// of the change and no handler runs for Agent.
        /// </summary>
        public CommonMstData Agent
        {
            get { return agent; }
            set
            {
                agent = value;
            }
        }

        public CommonMstData Transporter
        {
            get { return transporter; }
            set
            {
                transporter = value;
                FirePropertyChanged("Transporter");
            }
        }

        public CommonMstData RoundoffAccount
        {
            get { return roundoffAccount; }
            set
            {
                roundoffAccount = value;
                FirePropertyChanged("RoundoffAccount");

            }
        }
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set
            {
                taxClass = value;
                FirePropertyChanged("TaxClass");
            }
        }

        public int Import
        {
            get { return import; }
            set
            {
                import = value;
                FirePropertyChanged("Import");
            }
        }

        /// <summary>
        /// DueDate is computed from Date only inside the Party handler. Changing Date afterwards
        /// does not move DueDate until Party is assigned again.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }
        public string DateAsString { get { return date.ToString("yyyy-MM-dd"); } }
        public string DateAsyyyyMMdd { get { return date.ToString("yyyy-MM-dd"); } }
        public string DateAsddMMyyyy { get { return date.ToString("dd-MM-yyyy"); } }
        public string DateAsMMddyyyy { get { return date.ToString("MM-dd-yyyy"); } }

        public DateTime DueDate
        {
            get { return dueDate; }
            set
            {
                dueDate = value;
                FirePropertyChanged("DueDate");
            }
        }

        /// <summary>
        /// Same four formats as the Date strings, applied to dueDate. Only the order differs here.
        /// </summary>
        public string DueDateAsString { get { return dueDate.ToString("yyyy-MM-dd"); } }
        public string DueDateAsddMMyyyy { get { return dueDate.ToString("dd-MM-yyyy"); } }
        public string DueDateAsMMddyyyy { get { return dueDate.ToString("MM-dd-yyyy"); } }
        public string DueDateAsyyyyMMdd { get { return dueDate.ToString("yyyy-MM-dd"); } }

        public int ManualVoucher
        {
            get { return manualVoucher; }
            set
            {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }

        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set
            {
                contraAccount = value;
                FirePropertyChanged("ContraAccount");
            }
        }

        public bool Inclusive
        {
            get { return inclusive; }
            set
            {
                inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }
        


        /// <summary>
        /// Assigning this runs the largest handler in FirePropertyChanged, which fills credit, due
        /// date, price list, executive, addresses and registration fields.
        /// </summary>
        public CommonMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }
        /// <summary>
        /// Filled from Party.Name, not from the address record like the fields after it.
        /// </summary>
        public string PartyName
        {
            get { return partyName; }
            set
            {
                partyName = value;
                FirePropertyChanged("PartyName");
            }
        }
        public string PartyAddress1
        {
            get { return partyAddress1; }
            set
            {
                partyAddress1 = value;
                FirePropertyChanged("PartyAddress1");
            }
        }
        public string PartyAddress2
        {
            get { return partyAddress2; }
            set
            {
                partyAddress2 = value;
                FirePropertyChanged("PartyAddress2");
            }
        }
        public string PartyAddress3
        {
            get { return partyAddress3; }
            set
            {
                partyAddress3 = value;
                FirePropertyChanged("PartyAddress3");
            }
        }
        public string PartyCity
        {
            get { return partyCity; }
            set
            {
                partyCity = value;
                FirePropertyChanged("PartyCity");
            }
        }
        public string PartyState
        {
            get { return partyState; }
            set
            {
                partyState = value;
                FirePropertyChanged("PartyState");
            }
        }
        public string PartyCountry
        {
            get { return partyCountry; }
            set
            {
                partyCountry = value;
                FirePropertyChanged("PartyCountry");
            }
        }

        public string PartyMobileNo
        {
            get { return partyMobileNo; }
            set
            {
                partyMobileNo = value;
                FirePropertyChanged("PartyMobileNo");
            }
        }
        public string PartyAltMobileNo
        {
            get { return partyAltMobileNo; }
            set
            {
                partyAltMobileNo = value;
                FirePropertyChanged("PartyAltMobileNo");
            }
        }
        public string PartyPIN
        {
            get { return partyPIN; }
            set
            {
                partyPIN = value;
                FirePropertyChanged("PartyPIN");
            }
        }
        public string PartyOfficeNo
        {
            get { return partyOfficeNo; }
            set
            {
                partyOfficeNo = value;
                FirePropertyChanged("PartyOfficeNo");
            }
        }
        public string PartyResidenceNo
        {
            get { return partyResidenceNo; }
            set
            {
                partyResidenceNo = value;
                FirePropertyChanged("PartyResidenceNo");
            }
        }
        public string PartyContactPerson
        {
            get { return partyContactPerson; }
            set
            {
                partyContactPerson = value;
                FirePropertyChanged("PartyContactPerson");
            }
        }
        public string PartyEmail
        {
            get { return partyEmail; }
            set
            {
                partyEmail = value;
                FirePropertyChanged("PartyEmail");
            }
        }
        public string PartyAltEmail
        {
            get { return partyAltEmail; }
            set
            {
                partyAltEmail = value;
                FirePropertyChanged("PartyAltEmail");
            }
        }

        public string PartySecAddress1
        {
            get { return partySecAddress1; }
            set
            {
                partySecAddress1 = value;
                FirePropertyChanged("PartySecAddress1");
            }
        }
        public string PartySecAddress2
        {
            get { return partySecAddress2; }
            set
            {
                partySecAddress2 = value;
                FirePropertyChanged("PartySecAddress2");
            }
        }
        public string PartySecAddress3
        {
            get { return partySecAddress3; }
            set
            {
                partySecAddress3 = value;
                FirePropertyChanged("PartySecAddress3");
            }
        }
        public string PartySecCity
        {
            get { return partySecCity; }
            set
            {
                partySecCity = value;
                FirePropertyChanged("PartySecCity");
            }
        }
        public string PartySecState
        {
            get { return partySecState; }
            set
            {
                partySecState = value;
                FirePropertyChanged("PartySecState");
            }
        }
        public string PartySecCountry
        {
            get { return partySecCountry; }
            set
            {
                partySecCountry = value;
                FirePropertyChanged("PartySecCountry");
            }
        }
        public string PartySecMobileNo
        {
            get { return partySecMobileNo; }
            set
            {
                partySecMobileNo = value;
                FirePropertyChanged("PartySecMobileNo");
            }
        }
        public string PartySecAltMobileNo
        {
            get { return partySecAltMobileNo; }
            set
            {
                partySecAltMobileNo = value;
                FirePropertyChanged("PartySecAltMobileNo");
            }
        }
        public string PartySecPIN
        {
            get { return partySecPIN; }
            set
            {
                partySecPIN = value;
                FirePropertyChanged("PartySecPIN");
            }
        }
        public string PartySecOfficeNo
        {
            get { return partySecOfficeNo; }
            set
            {
                partySecOfficeNo = value;
                FirePropertyChanged("PartySecOfficeNo");
            }
        }
        public string PartySecResidenceNo
        {
            get { return partySecResidenceNo; }
            set
            {
                partySecResidenceNo = value;
                FirePropertyChanged("PartySecResidenceNo");
            }
        }
        public string PartySecContactPerson
        {
            get { return partySecContactPerson; }
            set
            {
                partySecContactPerson = value;
                FirePropertyChanged("PartySecContactPerson");
            }
        }
        public string PartySecEmail
        {
            get { return partySecEmail; }
            set
            {
                partySecEmail = value;
                FirePropertyChanged("PartySecEmail");
            }
        }
        public string PartySecAltEmail
        {
            get { return partySecAltEmail; }
            set
            {
                partySecAltEmail = value;
                FirePropertyChanged("PartySecAltEmail");
            }
        }

        public string PartyPAN
        {
            get { return partyPAN; }
            set
            {
                partyPAN = value;
                FirePropertyChanged("PartyPAN");
            }
        }
        public string PartyTIN
        {
            get { return partyTIN; }
            set
            {
                partyTIN = value;
                FirePropertyChanged("PartyTIN");
            }
        }
        public string PartyGST
        {
            get { return partyGST; }
            set
            {
                partyGST = value;
                FirePropertyChanged("PartyGST");
            }
        }
        public string PartyCST
        {
            get { return partyCST; }
            set
            {
                partyCST = value;
                FirePropertyChanged("PartyCST");
            }
        }
        public string PartyLicenceNo
        {
            get { return partyLicenceNo; }
            set
            {
                partyLicenceNo = value;
                FirePropertyChanged("PartyLicenceNo");
            }
        }
        public string PartyCENo
        {
            get { return partyCENo; }
            set
            {
                partyCENo = value;
                FirePropertyChanged("PartyCENo");
            }
        }
        public string PartyCEDivision
        {
            get { return partyCEDivision; }
            set
            {
                partyCEDivision = value;
                FirePropertyChanged("PartyCEDivision");
            }
        }

        public string PartyGroup
        {
            get { return partyGroup; }
            set
            {
                partyGroup = value;
                FirePropertyChanged("PartyGroup");
            }
        }

        public decimal PartyCreditLimit
        {
            get { return partyCreditLimit; }
            set
            {
                partyCreditLimit = value;
                FirePropertyChanged("PartyCreditLimit");
            }
        }

        public int PartyCreditDays
        {
            get { return partyCreditDays; }
            set
            {
                partyCreditDays = value;
                FirePropertyChanged("PartyCreditDays");
            }
        }
        public int PartyLeadDays
        {
            get { return partyLeadDays; }
            set
            {
                partyLeadDays = value;
                FirePropertyChanged("PartyLeadDays");
            }
        }
        public decimal PartyBalance
        {
            get { return partyBalance; }
            set
            {
                partyBalance = value;
                FirePropertyChanged("PartyBalance");
            }
        }
        /// <summary>
        /// A bin chosen here while Location has no positive Id is undone by the handler, which
        /// replaces it with an empty object.
        /// </summary>
        public CommonMstData AdhocBin
        {
            get { return adhocBin; }
            set
            {
                adhocBin = value;
                FirePropertyChanged("AdhocBin");
            }
        }

        /// <summary>
        /// Each change asks the view model to recompute the consumed electricity units.
        /// </summary>
        public int ElecUnits
        {
            get { return elecUnits; }
            set
            {
                elecUnits = value;
                FirePropertyChanged("ElecUnits");
            }
        }

        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
            }
        }
        public MstType ProductsGroupMstType
        {
            get { return productsGroupMstType; }
            set
            {
                productsGroupMstType = value;
                FirePropertyChanged("ProductsGroupMstType");
            }
        }

        public decimal FinishedProductRate
        {
            get { return finishedProductRate; }
            set
            {
                finishedProductRate = value;
                FirePropertyChanged("FinishedProductRate");
            }
        }

        public decimal WeightOfProduct
        {
            get { return weightOfProduct; }
            set
            {
                weightOfProduct = value;
                FirePropertyChanged("WeightOfProduct");
            }
        }

        /// <summary>
        /// Replaced with an empty object when a location with a positive Id is chosen while Branch
        /// has no positive Id.
        /// </summary>
        public CommonMstData Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        }

        /// <summary>
        /// Both balance refresh methods need this Id to be positive. It is cleared when set while
        /// Location has no positive Id.
        /// </summary>
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanged("StorageBin");
            }
        }

        /// <summary>
        /// ToStorageBin, ScrapBin and DamagedBin only have null replaced. No balance refresh
        /// follows their change.
        /// </summary>
        public CommonMstData ToStorageBin
        {
            get { return toStorageBin; }
            set
            {
                toStorageBin = value;
                FirePropertyChanged("ToStorageBin");
            }
        }

        public CommonMstData ScrapBin
        {
            get { return scrapBin; }
            set
            {
                scrapBin = value;
                FirePropertyChanged("ScrapBin");
            }
        }


        public CommonMstData DamagedBin
        {
            get { return damagedBin; }
            set
            {
                damagedBin = value;
                FirePropertyChanged("DamagedBin");
            }
        }

        /// <summary>
        /// Both are auto-properties: they raise no PropertyChanged, so no listener is told when
        /// they change.
        /// </summary>
        public string VoucherSeriesNo { get; set; }
        public string VoucherSeries { get; set; }
        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }
        public DateTime EffectiveFrom
        {
            get { return effectiveFrom; }
            set
            {
                effectiveFrom = value;
                FirePropertyChanged("EffectiveFrom");
            }
        }
        /// <summary>
        /// Only the yyyy-MM-dd text form exists for EffectiveFrom.
        /// </summary>
        public string EffectiveFromAsyyyyMMdd { get { return effectiveFrom.ToString("yyyy-MM-dd"); } }
        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }
        public bool Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }

        public int VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }
        /// <summary>
        /// RefBillDateAsString and RefBillDateAsyyyyMMdd give identical text. The time part of
        /// refBillDate is dropped.
        /// </summary>
        public string RefBillDateAsString { get { return refBillDate.ToString("yyyy-MM-dd"); } }
        public string RefBillDateAsyyyyMMdd { get { return refBillDate.ToString("yyyy-MM-dd"); } }
        public string RefBillDateAsddMMyyyy { get { return refBillDate.ToString("dd-MM-yyyy"); } }
        public string RefBillDateAsMMddyyyy { get { return refBillDate.ToString("MM-dd-yyyy"); } }

        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }
        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanged("VoucherType");
            }
        }
        /// <summary>
        /// A change refreshes the rate of every body row that has a product, through the PriceList
        /// handler.
        /// </summary>
        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }
        /// <summary>
        /// Setting this rescales the Qty of every body row from its BOMQty and recomputes the
        /// footer.
        /// </summary>
        public decimal FinishedProductQty
        {
            get { return finishedProdcutQty; }
            set
            {
                finishedProdcutQty = value;
                FirePropertyChanged("FinishedProductQty");
            }
        }
        public CommonMstData FinishedProduct
        {
            get { return finishedProduct; }
            set
            {
                finishedProduct = value;
                FirePropertyChanged("FinishedProduct");
            }
        }

        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                FirePropertyChanged("ExchangeRate");
            }
        }

        public CommonMstData ExchangeRateType
        {
            get { return exchangeRateType; }
            set
            {
                exchangeRateType = value;
                FirePropertyChanged("ExchangeRateType");
            }
        }

        /// <summary>
        /// Backed by transCurrency and notified under the name "Currency", which is the name its
        /// handler matches.
        /// </summary>
        public CommonMstData Currency
        {
            get { return transCurrency; }
            set
            {
                transCurrency = value;
                FirePropertyChanged("Currency");
            }
        }

        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }
        #endregion
        /// <summary>
        /// Needs the view model whose collections this header drives. Each instance creates its own
        /// MasterPropertiesHelper for party lookups.
        /// </summary>
        public ProductionJobworkheaderData(ProductionJobworkViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }
        #region methods
        /// <summary>
        /// Raises PropertyChanged and then runs the side effects for the given property name. Only
        /// one branch matches each name. Handlers that assign properties call back into this method
        /// with the new name, so a single user change can run several branches, nested inside one
        /// another.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            // With no listener, neither the event nor any handler below runs. Setting Party,
            // Branch or TaxClass before a listener is attached then fills nothing and refreshes
            // nothing.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before the handler, so listeners see the new value
                    // before the dependent fields have been updated.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Branch")
                    {
                        // Assigning through the property re-enters this method for "Branch". The
                        // nested call runs the refresh for the empty object before this call goes
                        // on.
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }
                        if (Branch != null)
                        {

                            // Both refresh methods change nothing unless the branch, location and
                            // storage bin Ids are all positive. Choosing a branch alone takes
                            // effect only once the other two are set.
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);

                            SetBodyProductBalanceByChangeOfBranchOrLocationInMaterialReceiptsOfPO(branch.Id, location.Id);
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }
                        // A location counts only when a branch is chosen. With Branch.Id not
                        // positive, a location with a positive Id is set to null, which re-enters
                        // this method and becomes an empty object. For example, Branch.Id 0 and
                        // Location.Id 5 leave Location empty.
                        if (Branch.Id == 0)
                        {
                            if (Location.Id > 0)
                            {
                                Location = null;
                            }
                        }
                        // The refresh reads the fields, which already hold any replacement
                        // assigned above.
                        if (Location != null)
                        {

                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);

                            SetBodyProductBalanceByChangeOfBranchOrLocationInMaterialReceiptsOfPO(branch.Id, location.Id);
                        }
                    }
                    else if (propertyName.Equals("StorageBin"))
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }
                        // Same rule one level down: a storage bin with a positive Id is cleared
                        // while Location.Id is not positive.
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

                            SetBodyProductBalanceByChangeOfBranchOrLocationInMaterialReceiptsOfPO(branch.Id, location.Id);
                        }
                    }

                    else if (propertyName.Equals("ToStorageBin"))
                    {
                        if (ToStorageBin == null)
                        {
                            ToStorageBin = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("DamagedBin"))
                    {
                        if (DamagedBin == null)
                        {
                            DamagedBin = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ScrapBin"))
                    {
                        if (ScrapBin == null)
                        {
                            ScrapBin = new CommonMstData();
                        }
                    }

                    else if (propertyName.Equals("AdhocBin"))
                    {
                        if (AdhocBin == null)
                        {
                            AdhocBin = new CommonMstData();
                        }
                        // Same rule as for StorageBin: an adhoc bin is cleared while Location.Id
                        // is not positive.
                        if (Location.Id == 0)
                        {
                            if (AdhocBin.Id > 0)
                            {
                                AdhocBin = null;
                            }
                        }
                        if (AdhocBin != null)
                        {
                            // Only the second refresh method reads AdhocBin, so only that method
                            // is called.
                            SetBodyProductBalanceByChangeOfBranchOrLocationInMaterialReceiptsOfPO(branch.Id, location.Id);
                        }
                    }

                    else if (propertyName == "Party")
                    {
                        // A null party becomes an empty object with a zero balance. The assignment
                        // re-enters this method and runs the whole party handler for the empty
                        // object first.
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                            PartyBalance = decimal.Zero;
                        }
                        // Preferences are fetched even for a party without a positive Id, because
                        // the due date, price list and executive steps below read them in every
                        // case.
                        var accountPreferencesdata = _mph.GetMstAccountPreferencesDataByGivenId(Party.Id);
                        if (Party != null)
                        {
                            // With a non-positive Id, description, credit and balance fields keep
                            // their earlier values, except the balance that was zeroed for a null
                            // party.
                            if (Party.Id > 0)
                            {
                                this.Description = party.Description;
                                PartyCreditLimit = accountPreferencesdata.CreditLimit;
                                PartyCreditDays = accountPreferencesdata.DueDays;
                                PartyLeadDays = accountPreferencesdata.LeadDays;
                                // Reads party.Group.Name, so any party with a positive Id needs
                                // its Group set.
                                PartyGroup = party.Group.Name;
                                PartyBalance = _mph.GetAccountBalanceData(Party.Id);

                            }
                            // DueDate counts from the header Date. For example, 30 due days put
                            // DueDate 30 days after Date. Zero or negative due days make DueDate
                            // equal Date.
                            if (accountPreferencesdata.DueDays > 0)
                            {
                                DueDate = Date.AddDays(accountPreferencesdata.DueDays);
                            }
                            else
                            {
                                DueDate = Date;
                            }
                            // The local priceList here is a list of matches and hides the
                            // priceList field inside this block. PriceList takes the first entry
                            // of the view model's PriceListList with the preference's Id. When
                            // none match it is set to null, and the PriceList handler then turns
                            // that into an empty object.
                            if (LoginUserOptions.EnablePartyWisePriceListInPurchase)
                            {
                                var priceList = _viewModel.PriceListList.Where(x => x.Id.Equals(accountPreferencesdata.PriceList.Id)).ToList();
                                if (priceList != null && priceList.Count > 0)
                                {

                                    // Assigning PriceList runs the PriceList handler, so body row
                                    // rates are refreshed as part of a party change.
                                    PriceList = priceList[0];
                                }
                                else
                                {
                                    PriceList = null;
                                }
                            }
                            if (LoginUserOptions.EnablePartyWiseExecutivesInPurchase)
                            {
                                // Executive follows the same rule: the first ExecutiveList entry
                                // with the preference's Id, or null, which its handler turns into
                                // an empty object.
                                var exec = _viewModel.ExecutiveList.Where(x => x.Id.Equals(accountPreferencesdata.Executive.Id)).ToList();
                                if (exec != null && exec.Count > 0)
                                {

                                    Executive = exec[0];
                                }
                                else
                                {
                                    Executive = null;
                                }
                            }
                            // All three records are fetched before any is copied. Each copy goes
                            // through the setters, so every party field raises its own
                            // notification.
                            var accountAddressData = _mph.GetMstAddressDataByGivenId(Party.Id);
                            var accountSecAddressData = _mph.GetMstDeliveryAddressDataByGivenId(Party.Id);
                            var accountRegistrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Party.Id);
                            SetPartyAddressData(accountAddressData);
                            SetPartyDeliveryAddressData(accountSecAddressData);
                            SetPartyRegistrationInfoData(accountRegistrationInfoData);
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
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                    }

                    else if (propertyName == "ExchangeRateType")
                    {
                        if (ExchangeRateType == null)
                        {
                            ExchangeRateType = new CommonMstData();
                        }
                    }

                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                        // Tests the field, which is non-null once the line above has run, so rates
                        // are refreshed whenever PriceList is assigned.
                        if (priceList != null)
                        {
                            if (_viewModel._bodyDataSource != null)
                                foreach (var item in _viewModel._bodyDataSource)
                                {
                                    // Rows without a chosen product are skipped. Product itself is
                                    // dereferenced here, so each row needs a non-null Product.
                                    if (item.Product.Id > 0)
                                    {
                                        item.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                    }

                                }
                        }
                    }
                    else if (propertyName == "FinishedProduct")
                    {
                        // Tests the backing field, which holds the same value as the property.
                        if (finishedProduct == null)
                        {
                            FinishedProduct = new CommonMstData();
                        }
                    }

                    else if (propertyName == "FinishedProductQty")
                    {
                        // Needs _bodyDataSource to be non-null. Each row gets the header quantity,
                        // and its Qty becomes BOMQty times that quantity. For example, BOMQty 2.5
                        // and FinishedProductQty 4 give Qty 10. The footer totals are recomputed
                        // after every row.
                        foreach (var item in _viewModel._bodyDataSource)
                        {
                            item.FinishedProductQty = FinishedProductQty;
                            item.Qty = item.BOMQty * item.FinishedProductQty;
                            _viewModel.UpdateFooterData();
                        }

                    }
                    else if (propertyName.Equals("ProductsGroupMstType"))
                    {
                        if (ProductsGroupMstType == null)
                        {
                            ProductsGroupMstType = new MstType();
                        }
                    }

                    else if (propertyName == "ElecUnits")
                    {
                        // Electricity consumption is worked out by the view model from the new
                        // unit count.
                        _viewModel.GetConsumedElectricityUnits();
                    }

                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }
                        if (TaxClass != null)
                        {
                            if (_viewModel._bodyDataSource != null)
                                foreach (var item in _viewModel._bodyDataSource)
                                {
                                    if (item.Product != null && item.Product.Id > 0)
                                    {
                                        // Tax rates come from the new class first, and the
                                        // inclusive-price fields are set after them.
                                        item.SetTaxRates();
                                        item.SetInclFields();
                                    }
                                }
                        }
                        if (TaxClass != null)
                        {
                            if (_viewModel._chargesDeductionDataSource != null)
                            {
                                // Select with a side-effecting lambda plus ToList acts as a loop.
                                // It copies the header TaxClass reference onto every charge or
                                // deduction row and discards the resulting list. The charges
                                // summary is then recomputed with the new class.
                                _viewModel._chargesDeductionDataSource.Select(x => { x.TaxClass = TaxClass; return x; }).ToList();

                                _viewModel.UpdateChargedDeductionsSummary();
                            }
                        }
                    }

                }
            }
        }


        /// <summary>
        /// Recomputes Balance for each body row with a product, using the given branch and location
        /// Ids and the header's StorageBin. Nothing changes when the body collection is null or any
        /// of the three Ids is not positive. For example, branch 3, location 7 and storage bin 0
        /// leave every Balance as it was.
        /// </summary>
        public void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            if (_viewModel._bodyDataSource != null)
            {
                if (branchId > 0 && locationId > 0 && StorageBin.Id > 0)
                {


                    // ToList before Select takes a snapshot of the matching rows. The second
                    // ToList forces the lambda to run, since Select alone is deferred. The
                    // returned list is not used.
                    var resultFirstMaterial = _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).ToList().Select(x =>
                    {
                        x.Balance = x.GetBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product);
                        return x;
                    }).ToList();



                }
            }
        }


        /// <summary>
        /// Refreshes balances for two other collections of the view model: BOM product rows against
        /// StorageBin and adhoc rows against AdhocBin. Each is checked on its own, so one can
        /// refresh while the other is skipped.
        /// </summary>
        public void SetBodyProductBalanceByChangeOfBranchOrLocationInMaterialReceiptsOfPO(long branchId, long locationId)
        {
            if (_viewModel._bodyDataSourceForBOMProducts != null)
            {
                if (branchId > 0 && locationId > 0 && StorageBin.Id > 0)
                {


                    var resultFirstMaterial = _viewModel._bodyDataSourceForBOMProducts.Where(y => y.Product.Id > 0).ToList().Select(x =>
                    {
                        x.Balance = x.GetBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product);
                        return x;
                    }).ToList();



                }
            }
            if (_viewModel._bodyDataSourceForAdhocProducts != null)
            {
                if (branchId > 0 && locationId > 0 && AdhocBin.Id > 0)
                {


                    // Adhoc rows are filtered and looked up by Component instead of Product, and
                    // the balance is taken from AdhocBin.
                    var resultSecondMaterial = _viewModel._bodyDataSourceForAdhocProducts.Where(y => y.Component.Id > 0).ToList().Select(x =>
                    {
                        x.Balance = x.GetBalanceByBranchAndLocation(branchId, locationId, AdhocBin.Id, x.Component);
                        return x;
                    }).ToList();



                }
            }
        }


        /// <summary>
        /// Copies the party's name and primary address into the Party fields. Each assignment
        /// raises PropertyChanged. addressData must be non-null, since every value is read from it.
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
        /// Same copy into the PartySec fields, from the delivery address record. Party.Name is not
        /// touched here.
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
        /// Copies the registration numbers. registrationInfoData must be non-null.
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

        #region INotifyPropertyChanged Member

        /// <summary>
        /// Attaching a handler also enables the side effects in FirePropertyChanged, which are
        /// skipped while no handler is attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
