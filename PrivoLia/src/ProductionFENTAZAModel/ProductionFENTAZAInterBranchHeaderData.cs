/*
 * Holds the header fields of an inter-branch voucher as bindable properties and updates the body
 * rows of the view model passed to the constructor when some of those fields change. Each setter
 * stores its field and then calls FirePropertyChanged, which raises PropertyChanged and then acts
 * on the property name. Master-data properties set to null are swapped for empty CommonMstData
 * objects. Tax-class, price-list, date, inclusive and rate-flag changes re-price or re-tax every
 * body row; branch changes load address lines through MasterPropertiesHelper; location and
 * storage-bin changes refresh each row's Balance through GetBalanceByBranchAndLocation. Handlers
 * assign other properties, so one set can run nested notifications to completion before the outer
 * handler resumes.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;

namespace PrivoLia.ProductionFENTAZAModel
{
    public class ProductionFENTAZAInterBranchHeaderData : INotifyPropertyChanged
    {
        #region PrivateVariables

        /// <summary>
        /// Gives access to the body rows (_bodyDataSource), the header instance read by the balance
        /// and AmountInCC calculations (_headerData) and the rate-fetching calls; it is set once in
        /// the constructor and never replaced.
        /// </summary>
        private IInterBranchViewModel _viewModel = null;
        /// <summary>
        /// Defaults to the construction time including its time of day; DateAsString keeps only the
        /// date part.
        /// </summary>
        private DateTime date = DateTime.Now;
        private string refBillNo = string.Empty;
        private string lrNo = string.Empty;
        private string remarks = string.Empty;
        private string lineInfo = string.Empty;
        private string towardsVNo = string.Empty;
        private DateTime towardsVDate = DateTime.Now;
        private DateTime lrDate = DateTime.Now;
        /// <summary>
        /// Master-data references start as empty CommonMstData objects so handlers can read .Id
        /// without a null check. Wherever the code tests for Id &gt; 0, an empty one counts as
        /// unset. FirePropertyChanged swaps in a new empty object when any of these is set to null,
        /// except TransitBin, Product and ToLocation.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        private CommonMstData toBranch = new CommonMstData();
        private CommonMstData branchRequested = new CommonMstData();
        private CommonMstData branchTransfered = new CommonMstData();
        private CommonMstData contraAccount = new CommonMstData();
        private CommonMstData taxClass = new CommonMstData();
        private CommonMstData location = new CommonMstData();
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData costCentre = new CommonMstData();
        private CommonMstData division = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData currency = new CommonMstData();
        private CommonMstData exchangeRateType = new CommonMstData();
        private DateTime refBillDate = DateTime.Now;
        /// <summary>
        /// Starts at 1, so an AmountInCC computed from this instance's rate equals Amount until a
        /// Date change fetches a rate.
        /// </summary>
        private decimal exchangeRate = 1;
        private string lastVNo = string.Empty;
        private CommonMstData account = new CommonMstData();
        private string instrumentNo = string.Empty;
        private DateTime instrumentDate = DateTime.Now;
        private decimal amount = 0;
        private decimal amountInCC = 0;
        private long pendingId = 0;
        private decimal pendingAmount = 0;
        private decimal pendingBalanceAmount = 0;
        private string pendingVNo = string.Empty;
        private CommonMstData transitBin = new CommonMstData();
        private int manualVoucher = 0;
        private int import = 0;
        private string serialNo = string.Empty;
        private CommonMstData product = new CommonMstData();
        private string fromBranchAddress1 = string.Empty;
        private string fromBranchAddress2 = string.Empty;
        private string fromBranchAddress3 = string.Empty;
        private string toBranchAddress1 = string.Empty;
        private string toBranchAddress2 = string.Empty;
        private string toBranchAddress3 = string.Empty;
        private int getPRate = 0;
        private int isTBDisable = 0;
        private bool inclusive = false;
        /// <summary>
        /// GetWGTAvgRate and GetBarcodePurchaseRate are compared with 1 in the handlers. Setting
        /// either to 1 through its property clears the other, so at most one of them is 1 at a
        /// time.
        /// </summary>
        private int getWGTAvgRate = 0;
        private int getBarcodePurchaseRate = 0;
        private string transactedUser = string.Empty;
        /// <summary>
        /// Created in the constructor and used only for the branch address lookups and the product
        /// balance lookup.
        /// </summary>
        private MasterPropertiesHelper _mph;
        private long headerPendingId = 0;
        private CommonMstData toLocation = new CommonMstData();
        private int byLoc = 0;
        private long editBinId = 0;
        private int isBSD = 0;
        private int dnip = 0;
        private decimal newExchangeRate = 0;
        private MstType psProductsGroupMstType = new MstType();
        #endregion PrivateVariables

        #region Events

        /// <summary>
        /// The empty delegate keeps the null check in FirePropertyChanged passing when nothing
        /// subscribes, so the side-effect handlers there also run without a bound view.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        #endregion Events

        #region Constructor

        //adding viewmodel Stmt
        public ProductionFENTAZAInterBranchHeaderData(IInterBranchViewModel viewModel)
        {
            // The view model is stored as given, and many handlers dereference it later, so it has
            // to be non-null before a property with side effects is set.
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }
        #endregion Constructor

        #region Properties
        public CommonMstData CostCentre
        {
            get { return costCentre; }
            set { costCentre = value; FirePropertyChanged("CostCentre"); }
        }

        public CommonMstData Division
        {
            get { return division; }
            set { division = value; FirePropertyChanged("Division"); }
        }
        public string TransactedUser
        {
            get { return transactedUser; }
            set { transactedUser = value; FirePropertyChanged("TransactedUser"); }
        }
        public int GetBarcodePurchaseRate
        {
            get { return getBarcodePurchaseRate; }
            set { getBarcodePurchaseRate = value; FirePropertyChanged("GetBarcodePurchaseRate"); }
        }

        public int GetWGTAvgRate
        {
            get { return getWGTAvgRate; }
            set { getWGTAvgRate = value; FirePropertyChanged("GetWGTAvgRate"); }
        }
        /// <summary>
        /// Changing this re-runs SetTaxRates and SetInclFields on every body row, but only when
        /// there is at least one row.
        /// </summary>
        public bool Inclusive
        {
            get { return inclusive; }
            set { inclusive = value; FirePropertyChanged("Inclusive"); }
        }

        public int IsTBDisable
        {
            get { return isTBDisable; }
            set { isTBDisable = value; FirePropertyChanged("IsTBDisable"); }
        }

        public int GetPRate
        {
            get { return getPRate; }
            set { getPRate = value; FirePropertyChanged("GetPRate"); }
        }

        public string FromBranchAddress1
        {
            get { return fromBranchAddress1; }
            set { fromBranchAddress1 = value; FirePropertyChanged("FromBranchAddress1"); }
        }
        public string FromBranchAddress2
        {
            get { return fromBranchAddress2; }
            set { fromBranchAddress2 = value; FirePropertyChanged("FromBranchAddress2"); }
        }

        public string FromBranchAddress3
        {
            get { return fromBranchAddress3; }
            set { fromBranchAddress3 = value; FirePropertyChanged("FromBranchAddress3"); }
        }
        public string ToBranchAddress1
        {
            get { return toBranchAddress1; }
            set { toBranchAddress1 = value; FirePropertyChanged("ToBranchAddress1"); }
        }
        public string ToBranchAddress2
        {
            get { return toBranchAddress2; }
            set { toBranchAddress2 = value; FirePropertyChanged("ToBranchAddress2"); }
        }

        public string ToBranchAddress3
        {
            get { return toBranchAddress3; }
            set { toBranchAddress3 = value; FirePropertyChanged("ToBranchAddress3"); }
        }
        /// <summary>
        /// Unlike most master-data properties here, this one is not replaced with an empty object
        /// when set to null.
        /// </summary>
        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }

        public string SerialNo
        {
            get { return serialNo; }
            set { serialNo = value; FirePropertyChanged("SerialNo"); }
        }
        public int Import
        {
            get { return import; }
            set { import = value; FirePropertyChanged("Import"); }
        }
        public int ManualVoucher
        {
            get { return manualVoucher; }
            set { manualVoucher = value; FirePropertyChanged("ManualVoucher"); }
        }

        /// <summary>
        /// Not normalised on null, unlike Branch or Location; no handler reacts to it.
        /// </summary>
        public CommonMstData TransitBin
        {
            get { return transitBin; }
            set { transitBin = value; FirePropertyChanged("TransitBin"); }
        }

        public string PendingVNo
        {
            get { return pendingVNo; }
            set { pendingVNo = value; FirePropertyChanged("PendingVNo"); }
        }
        public decimal PendingBalanceAmount
        {
            get { return pendingBalanceAmount; }
            set { pendingBalanceAmount = value; FirePropertyChanged("PendingBalanceAmount"); }
        }
        public decimal PendingAmount
        {
            get { return pendingAmount; }
            set { pendingAmount = value; FirePropertyChanged("PendingAmount"); }
        }

        public string InstrumentNo
        {
            get { return instrumentNo; }
            set { instrumentNo = value; FirePropertyChanged("InstrumentNo"); }
        }
        public DateTime InstrumentDate
        {
            get { return instrumentDate; }
            set { instrumentDate = value; FirePropertyChanged("InstrumentDate"); }
        }
        public decimal Amount
        {
            get { return amount; }
            set { amount = value; FirePropertyChanged("Amount"); }
        }

        /// <summary>
        /// Normally derived from Amount times the header exchange rate. It can be set directly, but
        /// the next Amount or Date change overwrites it.
        /// </summary>
        public decimal AmountInCC
        {
            get { return amountInCC; }
            set { amountInCC = value; FirePropertyChanged("AmountInCC"); }
        }
        public CommonMstData Account
        {
            get { return account; }
            set { account = value; FirePropertyChanged("Account"); }
        }
        /// <summary>
        /// Returns the date as yyyy-MM-dd with no time part. There is no setter, and changing
        /// RefBillDate raises a notification only under the name RefBillDate, not under this one.
        /// </summary>
        public string RefBillDateAsString
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

        public string LRDateAsString
        {
            get { return lrDate.ToString("yyyy-MM-dd"); }
        }
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Plain auto-properties: unlike the rest of the class, setting them raises no
        /// PropertyChanged.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }

        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanged("LastVNo"); }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanged("RefBillNo"); }
        }
        public string LRNo
        {
            get { return lrNo; }
            set { lrNo = value; FirePropertyChanged("LRNo"); }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }
        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }
        public string TowardsVNo
        {
            get { return towardsVNo; }
            set { towardsVNo = value; FirePropertyChanged("TowardsVNo"); }
        }

        public DateTime TowardsVDate
        {
            get { return towardsVDate; }
            set { towardsVDate = value; FirePropertyChanged("TowardsVDate"); }
        }
        /// <summary>
        /// Setting it resets every row's FromLocation and reloads FromBranchAddress1 to 3 from the
        /// new branch.
        /// </summary>
        public CommonMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
        }
        /// <summary>
        /// Setting it reloads ToBranchAddress1 to 3 from the new destination branch.
        /// </summary>
        public CommonMstData ToBranch
        {
            get { return toBranch; }
            set { toBranch = value; FirePropertyChanged("ToBranch"); }
        }
        public CommonMstData BranchRequested
        {
            get { return branchRequested; }
            set { branchRequested = value; FirePropertyChanged("BranchRequested"); }
        }
        public CommonMstData BranchTransfered
        {
            get { return branchTransfered; }
            set { branchTransfered = value; FirePropertyChanged("BranchTransfered"); }
        }

        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; FirePropertyChanged("ContraAccount"); }
        }
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; FirePropertyChanged("TaxClass"); }
        }
        public CommonMstData ExchangeRateType
        {
            get { return exchangeRateType; }
            set { exchangeRateType = value; FirePropertyChanged("ExchangeRateType"); }
        }
        /// <summary>
        /// A positive location set while Branch.Id is 0 is cleared to an empty one; otherwise row
        /// balances are recomputed for it.
        /// </summary>
        public CommonMstData Location
        {
            get { return location; }
            set { location = value; FirePropertyChanged("Location"); }
        }
        /// <summary>
        /// A positive bin set while Location.Id is 0 is cleared to an empty one; otherwise row
        /// balances may be recomputed.
        /// </summary>
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set { storageBin = value; FirePropertyChanged("StorageBin"); }
        }
        public CommonMstData PriceList
        {
            get { return priceList; }
            set { priceList = value; FirePropertyChanged("PriceList"); }
        }
        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }
        public CommonMstData Currency
        {
            get { return currency; }
            set { currency = value; FirePropertyChanged("Currency"); }
        }
        /// <summary>
        /// No handler reacts to this name, so setting it directly leaves AmountInCC unchanged until
        /// Amount or Date is next set.
        /// </summary>
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); }
        }
        /// <summary>
        /// Setting Date re-prices and re-taxes the rows, then fetches the exchange rate for the new
        /// date; see the Date branch in FirePropertyChanged.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value; FirePropertyChanged("Date");
            }
        }

        public DateTime LRDate
        {
            get { return lrDate; }
            set { lrDate = value; FirePropertyChanged("LRDate"); }
        }
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; FirePropertyChanged("RefBillDate"); }
        }

        public long PendingId
        {
            get { return pendingId; }
            set { pendingId = value; FirePropertyChanged("PendingId"); }
        }

        public long HeaderPendingId
        {
            get { return headerPendingId; }
            set { headerPendingId = value; FirePropertyChanged("HeaderPendingId"); }
        }

        /// <summary>
        /// Not normalised on null and not handled in FirePropertyChanged; setting it only notifies.
        /// </summary>
        public CommonMstData ToLocation
        {
            get { return toLocation; }
            set { toLocation = value; FirePropertyChanged("ToLocation"); }
        }

        public int ByLoc
        {
            get { return byLoc; }
            set { byLoc = value; FirePropertyChanged("ByLoc"); }
        }

        public long EditBinId
        {
            get { return editBinId; }
            set { editBinId = value; FirePropertyChanged("EditBinId"); }
        }

        public int IsBSD
        {
            get { return isBSD; }
            set { isBSD = value; FirePropertyChanged("IsBSD"); }
        }

        public int DNIP
        {
            get { return dnip; }
            set { dnip = value; FirePropertyChanged("DNIP"); }
        }

        public decimal NewExchangeRate
        {
            get { return newExchangeRate; }
            set { newExchangeRate = value; FirePropertyChanged("NewExchangeRate"); }
        }

        public MstType PSProductsGroupMstType
        {
            get { return psProductsGroupMstType; }
            set { psProductsGroupMstType = value; FirePropertyChanged("PSProductsGroupMstType"); }
        }
        #endregion Properties

        #region FirePropertyChanged
        /// <summary>
        /// Raises PropertyChanged first, then runs the branch for the given name; a null or empty
        /// name does nothing, and names with no branch only notify. Assignments inside a branch
        /// re-enter this method. For example, setting Account to null notifies twice, once for null
        /// and once for the empty replacement; the nested call sees a non-null value and stops.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("Account"))
                    {
                        if (Account == null)
                        {
                            Account = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("TaxClass"))
                    {
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }
                        // TaxClass is non-null here after the replacement above, so the rows are
                        // re-taxed whenever a body list exists. When TaxClass was set to null,
                        // this runs twice: once in the nested call and once here. ToList forces
                        // the deferred Select lambda to run on every row; without it nothing would
                        // be recomputed.
                        if (TaxClass != null && _viewModel._bodyDataSource != null)
                        {
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.SetTaxRates();
                                x.SetInclFields();
                                return x;
                            }).ToList();
                        }
                    }


                    else if (propertyName.Equals("Executive"))
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("CostCentre"))
                    {
                        if (CostCentre == null)
                        {
                            CostCentre = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Division"))
                    {
                        if (Division == null)
                        {
                            Division = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("PriceList"))
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                        // The price source follows the rate flags in order: the barcode purchase
                        // rate when GetBarcodePurchaseRate is 1, else GetWgtAvgRate when
                        // GetWGTAvgRate is 1, otherwise each row re-derives its rate, MRP and
                        // discount rate. Unlike the Date branch, this also runs when the new price
                        // list is empty (Id 0).
                        if (PriceList != null && _viewModel._bodyDataSource != null)
                        {
                            if (GetBarcodePurchaseRate == 1)
                            {
                                _viewModel.GetBarcodePurchaseRate();
                            }
                            else if (GetWGTAvgRate == 1)
                            {
                                _viewModel.GetWgtAvgRate();
                            }
                            else
                            {
                                _viewModel._bodyDataSource.Select(x =>
                                {
                                    x.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                    return x;
                                }).ToList();
                            }
                        }
                    }

                    else if (propertyName.Equals("Currency"))
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Branch"))
                    {
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }

                        // Clearing FromLocation on each row leaves no row with a location chosen
                        // under the previous branch.
                        if (_viewModel._bodyDataSource.Count > 0)
                        {
                            foreach (var item in _viewModel._bodyDataSource)
                            {
                                item.FromLocation = new CommonMstData();
                            }
                        }

                        // The new branch's three address lines are copied into the From
                        // properties. An empty branch is looked up with Id 0.
                        AccountAddressData fromBranchAddressData = _mph.GetMstAddressDataByGivenId(Branch.Id);
                        SetBranchAddressData(fromBranchAddressData);
                    }

                    else if (propertyName.Equals("StorageBin"))
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }

                        // A bin needs a location. With Location.Id 0, a positive bin is set to
                        // null, and the nested notification replaces it with an empty one. On
                        // return StorageBin.Id is 0, so the balance refresh below is skipped.
                        if (Location.Id == 0)
                        {
                            if (StorageBin.Id > 0)
                            {
                                StorageBin = null;
                            }
                        }
                        if (StorageBin != null)
                        {
                            if (StorageBin.Id > 0)
                            {
                                // Balances are refreshed only when both the bin and the header
                                // location are positive. Branch, location and bin are read from
                                // the view model's header data. A row whose product Id is 0 gets a
                                // Balance of 0.
                                if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
                                {
                                    foreach (var item in _viewModel._bodyDataSource)
                                    {
                                        item.Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, item.Product);
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("ToBranch"))
                    {
                        if (ToBranch == null)
                        {
                            ToBranch = new CommonMstData();
                        }
                        // Only the three address lines of the destination branch are copied. An
                        // empty branch is looked up with Id 0.
                        AccountAddressData toBranchAddressData = _mph.GetMstAddressDataByGivenId(ToBranch.Id);
                        SetToBranchAddressAndRegistrationInfo(toBranchAddressData);
                    }
                    else if (propertyName.Equals("BranchRequested"))
                    {
                        if (BranchRequested == null)
                        {
                            BranchRequested = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("BranchTransfered"))
                    {
                        if (BranchTransfered == null)
                        {
                            BranchTransfered = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ContraAccount"))
                    {
                        if (ContraAccount == null)
                        {
                            ContraAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ExchangeRateType"))
                    {
                        if (ExchangeRateType == null)
                        {
                            ExchangeRateType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Location"))
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }

                        // A location needs a branch. With Branch.Id 0, a positive location is set
                        // to null and, through the nested notification, ends up as an empty one
                        // with Id 0.
                        if (Branch.Id == 0)
                        {
                            if (Location.Id > 0)
                            {
                                Location = null;
                            }
                        }
                        // Rows that have a StorageBin get their Balance recomputed from this
                        // Location.Id and the header's branch and bin. Since
                        // GetBalanceByBranchAndLocation returns 0 when any Id is 0, clearing the
                        // location sets those balances to 0. For example, branch 1, location 0 and
                        // bin 3 give 0 on every such row.
                        if (location != null)
                        {
                            foreach (var item in _viewModel._bodyDataSource)
                            {
                                if (item != null && item.StorageBin != null)
                                {
                                    item.Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, Location.Id, _viewModel._headerData.StorageBin.Id, item.Product);
                                }
                            }
                        }

                    }
                    else if (propertyName.Equals("Amount"))
                    {
                        // Example: Amount 250 at ExchangeRate 1.2 gives AmountInCC 300. This is
                        // recalculated when Amount changes, and again when a Date change fetches
                        // a new exchange rate.
                        AmountInCC = amount * _viewModel._headerData.ExchangeRate;
                    }

                    else if (propertyName.Equals("Date"))
                    {
                        //IF PRICELIST IS SET, CALCULATE RATE, DISCOUNT RATE, AND MRP
                        if (PriceList != null && PriceList.Id > 0 && _viewModel._bodyDataSource != null)
                        {
                            // Re-pricing on a date change runs only when a price list is set (Id >
                            // 0), with the same flag order as the PriceList branch.
                            if (GetBarcodePurchaseRate == 1)
                            {
                                _viewModel.GetBarcodePurchaseRate();
                            }
                            else if (GetWGTAvgRate == 1)
                            {
                                _viewModel.GetWgtAvgRate();
                            }
                            else
                            {
                                _viewModel._bodyDataSource.Select(x =>
                                {
                                    x.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                    return x;
                                }).ToList();
                            }
                        }

                        //IF TAX CLASS IS SET, CALCULATE THE TAX, TAXABLE, TAX AMOUNT etc.
                        if (TaxClass != null && TaxClass.Id > 0 && _viewModel._bodyDataSource != null)
                        {
                            // The exchange rate is fetched after this step for the currency, rate
                            // type and new date, and AmountInCC is then recalculated with it.
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.SetTaxRates();
                                x.SetInclFields();
                                return x;
                            }).ToList();
                        }

                        //FETCHING EXCHANGE RATE BASED ON THE TRANSACTION DATE ALREADY SELECTED
                        ExchangeRate = new ListHelper().GetExchangeRate(currency.Id, exchangeRateType.Id, date);
                        // Setting ExchangeRate above only raises its own notification, and no
                        // branch reacts to it, so AmountInCC is recomputed here after the fetched
                        // rate is stored.
                        AmountInCC = amount * _viewModel._headerData.ExchangeRate;
                    }

                    else if (propertyName.Equals("Inclusive"))
                    {
                        // Unlike the TaxClass branch, this also skips when the body list is empty.
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.SetTaxRates();
                                x.SetInclFields();
                                return x;
                            }).ToList();
                        }
                    }
                    else if (propertyName.Equals("GetWGTAvgRate"))
                    {
                        // Setting this to 1 first clears GetBarcodePurchaseRate. That nested
                        // notification finds GetWGTAvgRate at 1 and already calls GetWgtAvgRate,
                        // so the call below runs it a second time. Setting it to 0 falls back to
                        // the barcode rate when that flag is 1, otherwise to each row's own rate.
                        if (GetWGTAvgRate == 1)
                        {
                            GetBarcodePurchaseRate = 0;
                            _viewModel.GetWgtAvgRate();
                        }
                        else if (GetBarcodePurchaseRate == 1)
                        {
                            _viewModel.GetBarcodePurchaseRate();
                        }
                        else
                        {
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                return x;
                            }).ToList();
                        }
                    }
                    else if (propertyName.Equals("GetBarcodePurchaseRate"))
                    {
                        // Mirrors the GetWGTAvgRate branch. Setting this to 1 clears
                        // GetWGTAvgRate, whose nested notification already calls
                        // GetBarcodePurchaseRate before the call below repeats it.
                        if (GetBarcodePurchaseRate == 1)
                        {
                            GetWGTAvgRate = 0;
                            _viewModel.GetBarcodePurchaseRate();
                        }
                        else if (GetWGTAvgRate == 1)
                        {
                            _viewModel.GetWgtAvgRate();
                        }
                        else
                        {
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                return x;
                            }).ToList();
                        }
                    }
                }

            }
        }

        #endregion FirePropertyChanged
        #region Methods

        //GET BALANCE USING BRANCH, LOCATION, STORAGE BIN, FOR PRODUCT
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            // Returns 0 unless the product, bin, branch and location Ids are all positive.
            // Otherwise it loads the product's balance records and returns the Balance of the
            // first record matching branch, location and bin, or 0 when none match. For example,
            // records (branch 1, location 2, bin 3, balance 40) and (1, 2, 4, 15) queried with
            // branch 1, location 2, bin 4 give 15; with duplicate matches the first in list order
            // wins.
            if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
            {
                var listHelper = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (listHelper != null && listHelper.Count > 0)
                {
                    var balanceFilteredByStorageBin = listHelper.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();
                    if (balanceFilteredByStorageBin != null && balanceFilteredByStorageBin.Count > 0)
                    {
                        return balanceFilteredByStorageBin[0].Balance;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        #endregion Methods
        /// <summary>
        /// Copies the three address lines into the From properties, and each assignment raises its
        /// own notification.
        /// </summary>
        private void SetBranchAddressData(AccountAddressData addressData)
        {
            FromBranchAddress1 = addressData.Address1;
            FromBranchAddress2 = addressData.Address2;
            FromBranchAddress3 = addressData.Address3;
        }
        /// <summary>
        /// Copies only the three address lines of the destination branch into the To properties,
        /// and each assignment raises its own notification.
        /// </summary>
        private void SetToBranchAddressAndRegistrationInfo(AccountAddressData addressData)
        {
            ToBranchAddress1 = addressData.Address1;
            ToBranchAddress2 = addressData.Address2;
            ToBranchAddress3 = addressData.Address3;
        }
    }
}
