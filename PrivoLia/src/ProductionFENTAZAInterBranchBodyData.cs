/*
 * Holds the header-level values of an inter-branch production voucher and raises a change
 * notification for each one. Every notifying setter stores its value and calls
 * FirePropertyChanged, which first notifies listeners and then reacts to the property by name. A
 * setter given null gets an empty CommonMstData instead. Branch, price-list, tax and date changes
 * push rate, tax, location and stock-balance updates into the rows of the owning view model's
 * _bodyDataSource. Reads of branch and location addresses and of stock balances go through a
 * MasterPropertiesHelper. Those rows, and the view model's _headerData and rate-fetch methods, are
 * shared with the view model that created this object.
 */
using System;
using System.ComponentModel;
using System.Linq;
using PrivoLia.ProductionFENTAZAModel;
using TalleTor.Constants;
using TalleTor.Helpers;

namespace PrivoLia {
    /// <summary>
    /// Most public properties follow one pattern: the setter writes the backing field and then
    /// calls FirePropertyChanged with the property's own name. Any rule tied to a property
    /// therefore lives in FirePropertyChanged, not in its setter.
    /// </summary>
    public class ProductionFENTAZAInterBranchBodyData : INotifyPropertyChanged {
        /// <summary>
        /// The owning view model. Its _bodyDataSource rows, its _headerData and its rate-fetch
        /// methods are read and changed from FirePropertyChanged.
        /// </summary>
        ProductionFENTAZAInterBranchViewModel _viewModel;
        /// <summary>
        /// Created in the constructor and used only for the address and product-balance lookups
        /// below.
        /// </summary>
        MasterPropertiesHelper _mph;

        /// <summary>
        /// Setting null is undone in FirePropertyChanged, which puts a fresh empty CommonMstData in
        /// its place.
        /// </summary>
        public CommonMstData CostCentre {
            get => costCentre;
            set {
                costCentre = value;
                this.FirePropertyChanged("CostCentre");
            }
        }

        public CommonMstData Division {
            get => division;
            set {
                division = value;
                this.FirePropertyChanged("Division");
            }
        }

        public string TransactedUser {
            get => transactedUser;
            set {
                transactedUser = value;
                this.FirePropertyChanged("TransactedUser");
            }
        }

        /// <summary>
        /// Acts as an on/off flag: only the value 1 counts as on. Setting it to 1 forces
        /// GetWGTAvgRate to 0, so at most one of the two rate sources is on after either setter
        /// runs.
        /// </summary>
        public int GetBarcodePurchaseRate {
            get => getBarcodePurchaseRate;
            set {
                getBarcodePurchaseRate = value;
                this.FirePropertyChanged("GetBarcodePurchaseRate");
            }
        }

        /// <summary>
        /// Flag for the weighted-average rate source. It mirrors GetBarcodePurchaseRate: setting it
        /// to 1 clears that flag, and any other value counts as off.
        /// </summary>
        public int GetWGTAvgRate {
            get => getWGTAvgRate;
            set {
                getWGTAvgRate = value;
                this.FirePropertyChanged("GetWGTAvgRate");
            }
        }

        /// <summary>
        /// A change makes every body row recompute its tax rates and inclusive fields, but only
        /// when the row list exists and has rows.
        /// </summary>
        public bool Inclusive {
            get => inclusive;
            set {
                inclusive = value;
                this.FirePropertyChanged("Inclusive");
            }
        }

        /// <summary>
        /// Backing value is an int rather than a bool. Nothing in this class reacts when it
        /// changes.
        /// </summary>
        public int IsTBDisable {
            get => isTBDisable;
            set {
                isTBDisable = value;
                this.FirePropertyChanged("IsTBDisable");
            }
        }

        public int GetPRate {
            get => getPRate;
            set {
                getPRate = value;
                this.FirePropertyChanged("GetPRate");
            }
        }

        public string FromBranchAddress1 {
            get => fromBranchAddress1;
            set {
                fromBranchAddress1 = value;
                this.FirePropertyChanged("FromBranchAddress1");
            }
        }

        public string FromBranchAddress2 {
            get => fromBranchAddress2;
            set {
                fromBranchAddress2 = value;
                this.FirePropertyChanged("FromBranchAddress2");
            }
        }

        public string FromBranchAddress3 {
            get => fromBranchAddress3;
            set {
                fromBranchAddress3 = value;
                this.FirePropertyChanged("FromBranchAddress3");
            }
        }

        public string ToBranchAddress1 {
            get => toBranchAddress1;
            set {
                toBranchAddress1 = value;
                this.FirePropertyChanged("ToBranchAddress1");
            }
        }

        public string ToBranchAddress2 {
            get => toBranchAddress2;
            set {
                toBranchAddress2 = value;
                this.FirePropertyChanged("ToBranchAddress2");
            }
        }

        public string ToBranchAddress3 {
            get => toBranchAddress3;
            set {
                toBranchAddress3 = value;
                this.FirePropertyChanged("ToBranchAddress3");
            }
        }

        public CommonMstData Product {
            get => product;
            set {
                product = value;
                this.FirePropertyChanged("Product");
            }
        }

        public string SerialNo {
            get => serialNo;
            set {
                serialNo = value;
                this.FirePropertyChanged("SerialNo");
            }
        }

        public int Import {
            get => import;
            set {
                import = value;
                this.FirePropertyChanged("Import");
            }
        }

        public int ManualVoucher {
            get => manualVoucher;
            set {
                manualVoucher = value;
                this.FirePropertyChanged("ManualVoucher");
            }
        }

        public CommonMstData TransitBin {
            get => transitBin;
            set {
                transitBin = value;
                this.FirePropertyChanged("TransitBin");
            }
        }

        public string PendingVNo {
            get => pendingVNo;
            set {
                pendingVNo = value;
                this.FirePropertyChanged("PendingVNo");
            }
        }

        public decimal PendingBalanceAmount {
            get => pendingBalanceAmount;
            set {
                pendingBalanceAmount = value;
                this.FirePropertyChanged("PendingBalanceAmount");
            }
        }

        public decimal PendingAmount {
            get => pendingAmount;
            set {
                pendingAmount = value;
                this.FirePropertyChanged("PendingAmount");
            }
        }

        public string InstrumentNo {
            get => instrumentNo;
            set {
                instrumentNo = value;
                this.FirePropertyChanged("InstrumentNo");
            }
        }

        public DateTime InstrumentDate {
            get => instrumentDate;
            set {
                instrumentDate = value;
                this.FirePropertyChanged("InstrumentDate");
            }
        }

        /// <summary>
        /// A change immediately recalculates AmountInCC using the header's exchange rate, not this
        /// object's ExchangeRate.
        /// </summary>
        public decimal Amount {
            get => amount;
            set {
                amount = value;
                this.FirePropertyChanged("Amount");
            }
        }

        /// <summary>
        /// Derived from Amount in FirePropertyChanged. It can still be set directly, and a later
        /// Amount change overwrites it.
        /// </summary>
        public decimal AmountInCC {
            get => amountInCC;
            set {
                amountInCC = value;
                this.FirePropertyChanged("AmountInCC");
            }
        }


        public CommonMstData Account {
            get => account;
            set {
                account = value;
                this.FirePropertyChanged("Account");
            }
        }

        /// <summary>
        /// Formats the backing field as a four-digit year, two-digit month and two-digit day. It
        /// raises no notification of its own, so bound views see a new value only when they re-read
        /// it.
        /// </summary>
        public string RefBillDateAsString => refBillDate.ToString("yyyy-MM-dd");
        
        public string LRDateAsString => lrDate.ToString("yyyy-MM-dd");

        public string DateAsString => date.ToString("yyyy-MM-dd");

        /// <summary>
        /// These three voucher properties are plain auto-properties: they raise no PropertyChanged
        /// and trigger no side effects.
        /// </summary>
        public string VoucherSeries { get; set; }
        
        public int VoucherNo { get; set; }

        public string VoucherSeriesNo { get; set; }

        public string LastVNo {
            get => lastVNo;
            set {
                lastVNo = value;
                this.FirePropertyChanged("LastVNo");
            }
        }

        public string RefBillNo {
            get => refBillNo;
            set {
                refBillNo = value;
                this.FirePropertyChanged("RefBillNo");
            }
        }

        public string LRNo {
            get => lrNo;
            set {
                lrNo = value;
                this.FirePropertyChanged("LRNo");
            }
        }

        public string Remarks {
            get => remarks;
            set {
                remarks = value;
                this.FirePropertyChanged("Remarks");
            }
        }

        public string LineInfo {
            get => lineInfo;
            set {
                lineInfo = value;
                this.FirePropertyChanged("LineInfo");
            }
        }

        public string TowardsVNo {
            get => towardsVNo;
            set {
                towardsVNo = value;
                this.FirePropertyChanged("TowardsVNo");
            }
        }

        public DateTime TowardsVDate {
            get => towardsVDate;
            set {
                towardsVDate = value;
                this.FirePropertyChanged("TowardsVDate");
            }
        }


        /// <summary>
        /// Changing the branch clears FromLocation on every body row and reloads the three "from"
        /// address lines for the new branch id.
        /// </summary>
        public CommonMstData Branch {
            get => branch;
            set {
                branch = value;
                this.FirePropertyChanged("Branch");
            }
        }
        /// <summary>
        /// Changing the destination branch reloads the three "to" address lines. No body rows are
        /// touched.
        /// </summary>
        public CommonMstData ToBranch {
            get => toBranch;
            set {
                toBranch = value;
                this.FirePropertyChanged("ToBranch");
            }
        }
        public CommonMstData BranchRequested {
            get => branchRequested;
            set {
                branchRequested = value;
                this.FirePropertyChanged("BranchRequested");
            }
        }
        public CommonMstData BranchTransfered {
            get => branchTransfered;
            set {
                branchTransfered = value;
                this.FirePropertyChanged("BranchTransfered");
            }
        }

        public CommonMstData ContraAccount {
            get => contraAccount;
            set {
                contraAccount = value;
                this.FirePropertyChanged("ContraAccount");
            }
        }

        public CommonMstData TaxClass {
            get => taxClass;
            set {
                taxClass = value;
                this.FirePropertyChanged("TaxClass");
            }
        }

        public CommonMstData ExchangeRateType {
            get => exchangeRateType;
            set {
                exchangeRateType = value;
                this.FirePropertyChanged("ExchangeRateType");
            }
        }

        /// <summary>
        /// A location is kept only when Branch has a non-zero id. Otherwise a location with a
        /// positive id is cleared and comes back as an empty CommonMstData.
        /// </summary>
        public CommonMstData Location {
            get => location;
            set {
                location = value;
                this.FirePropertyChanged("Location");
            }
        }

        /// <summary>
        /// A storage bin is kept only when Location has a non-zero id. It follows the same
        /// clear-and-replace rule as Location.
        /// </summary>
        public CommonMstData StorageBin {
            get => storageBin;
            set {
                storageBin = value;
                this.FirePropertyChanged("StorageBin");
            }
        }

        /// <summary>
        /// Changing the price list re-prices the rows through whichever rate source the two flags
        /// select.
        /// </summary>
        public CommonMstData PriceList {
            get => priceList;
            set {
                priceList = value;
                this.FirePropertyChanged("PriceList");
            }
        }

        public CommonMstData Executive {
            get => executive;
            set {
                executive = value;
                this.FirePropertyChanged("Executive");
            }
        }

        public CommonMstData Currency {
            get => currency;
            set {
                currency = value;
                this.FirePropertyChanged("Currency");
            }
        }

        /// <summary>
        /// Filled in when Date changes, from Currency, ExchangeRateType and Date. It has no handler
        /// of its own in FirePropertyChanged.
        /// </summary>
        public decimal ExchangeRate {
            get => exchangeRate;
            set {
                exchangeRate = value;
                this.FirePropertyChanged("ExchangeRate");
            }
        }
        
        /// <summary>
        /// A change re-prices rows (if a price list is chosen), refreshes row taxes (if a tax class
        /// is chosen) and then reloads ExchangeRate, in that order.
        /// </summary>
        public DateTime Date {
            get => date;
            set {
                date = value;
                this.FirePropertyChanged("Date");
            }
        }

        public DateTime LRDate {
            get => lrDate;
            set {
                lrDate = value;
                this.FirePropertyChanged("LRDate");
            }
        }

        public DateTime RefBillDate {
            get => refBillDate;
            set {
                refBillDate = value;
                this.FirePropertyChanged("RefBillDate");
            }
        }

        public long PendingId {
            get => pendingId;
            set {
                pendingId = value;
                this.FirePropertyChanged("PendingId");
            }
        }


        /// <summary>
        /// Defaults: dates start at the current local time, strings start empty, lookups start as
        /// empty CommonMstData objects, and amounts start at zero. Handlers can therefore read .Id
        /// without a null check on a fresh instance.
        /// </summary>
        private DateTime date = DateTime.Now;
        private string refBillNo = String.Empty;
        private string lrNo = String.Empty;
        private string remarks = String.Empty;
        private string lineInfo = String.Empty;
        private string towardsVNo = String.Empty;
        private DateTime towardsVDate = DateTime.Now;
        private DateTime lrDate = DateTime.Now;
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
        /// The exchange rate starts at 1, so converted amounts equal the original until a rate is
        /// loaded.
        /// </summary>
        private decimal exchangeRate = 1;
        private string lastVNo = String.Empty;
        private CommonMstData account = new CommonMstData();
        private string instrumentNo = String.Empty;
        private DateTime instrumentDate = DateTime.Now;
        private decimal amount = 0;
        private decimal amountInCC = 0;
        private long pendingId = 0;
        private decimal pendingAmount = 0;
        private decimal pendingBalanceAmount = 0;
        private string pendingVNo = String.Empty;
        private CommonMstData transitBin = new CommonMstData();
        private int manualVoucher = 0;
        private int import = 0;
        private string serialNo = String.Empty;
        private CommonMstData product = new CommonMstData();

        private string fromBranchAddress1 = String.Empty;
        private string fromBranchAddress2 = String.Empty;
        private string fromBranchAddress3 = String.Empty;
        private string toBranchAddress1 = String.Empty;
        private string toBranchAddress2 = String.Empty;
        private string toBranchAddress3 = String.Empty;


        private int getPRate = 0;
        private int isTBDisable = 0;
        private bool inclusive = false;
        private int getWGTAvgRate = 0;
        private int getBarcodePurchaseRate = 0;
        private string transactedUser = string.Empty;

        /// <summary>
        /// Starts with an empty handler, so raising the event works even when nothing has
        /// subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate {};
        
        /// <summary>
        /// Takes the view model whose rows and header this object updates. It must be non-null,
        /// because most handlers dereference it without checking.
        /// </summary>
        public ProductionFENTAZAInterBranchBodyData(ProductionFENTAZAInterBranchViewModel viewModel) {
            this._viewModel = viewModel;
            this._mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// The central change handler. It notifies listeners first, then runs the side effect for
        /// the named property. Because it is public, a caller can run a property's side effects
        /// without changing the value. Names are compared exactly, and a name with no branch only
        /// raises the event.
        /// </summary>
        public void FirePropertyChanged(string propertyName) {
            if (this.PropertyChanged != null) {
                if (!string.IsNullOrEmpty(propertyName)) {
                    // Listeners are told before any side effect runs, so a handler that reads
                    // dependent values here still sees their old state.
                    this.PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
                    
                    // Assigning null re-enters this method through the setter. A listener
                    // therefore first sees Account as null and then sees a second notification
                    // with the empty replacement.
                    if (propertyName.Equals("Account")) {
                        if (this.Account == null) {
                            this.Account = new CommonMstData();    
                        }
                    }
                    else if (propertyName.Equals("TaxClass")) {
                        if (this.TaxClass == null) {
                            this.TaxClass = new CommonMstData();    
                        }
                        // After the replacement above, TaxClass is no longer null, so in practice
                        // only the row list is checked. The row list may be empty.
                        if (TaxClass != null && _viewModel._bodyDataSource != null) {
                            // Select is lazy. The trailing ToList forces every row's lambda to
                            // run, and without it no row would be updated. The same pattern is
                            // used in every branch below.
                            this._viewModel._bodyDataSource.Select(x => {
                                x.SetTaxRates();
                                x.SetInclFields();
                                return x;
                            }).ToList();
                        }
                    }
                    else if (propertyName.Equals("Executive")) {
                        if (this.Executive == null) {
                            this.Executive = new CommonMstData();    
                        }
                    }
                    else if (propertyName.Equals("CostCentre")) {
                        if (this.CostCentre == null) {
                            this.CostCentre = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Division")) {
                        if (this.Division == null) {
                            this.Division = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("PriceList")) {
                        if (this.PriceList == null) {
                            this.PriceList = new CommonMstData();    
                        }
                        // Rate source order: barcode purchase rate wins if its flag is 1, then
                        // weighted average, and otherwise each row recomputes rate, MRP and
                        // discount from its own product and unit.
                        if (PriceList != null && _viewModel._bodyDataSource != null) {
                            if (GetBarcodePurchaseRate == 1) {
                                _viewModel.GetBarcodePurchaseRate();
                            }
                            else if(GetWGTAvgRate == 1) {
                                _viewModel.GetWgtAvgRate();
                            }
                            else {
                                this._viewModel._bodyDataSource.Select(x => {
                                    x.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                    return x;
                                }).ToList();
                            }
                            
                        }
                    }
                    else if (propertyName.Equals("Currency")) {
                        if (this.Currency == null) {
                            this.Currency = new CommonMstData();    
                        }
                    }
                    else if (propertyName.Equals("Branch")) {
                        if (this.Branch == null) {
                            this.Branch = new CommonMstData();    
                        }

                        // Every row loses its FromLocation when the branch changes, presumably
                        // because a location belongs to a branch. This check has no null guard on
                        // the list, unlike the other branches.
                        if (this._viewModel._bodyDataSource.Count > 0) {
                            foreach (ProductionFENTAZAInterBranchBodyDataNew row in this._viewModel._bodyDataSource) {
                                row.FromLocation = new CommonMstData();
                            }
                        }

                        // Looks up the address for the new Branch.Id and copies its three lines
                        // into the From address properties. Each copy raises its own notification.
                        var branchAddressData = this._mph.GetMstAddressDataByGivenId(this.Branch.Id);
                        this.SetBranchAddressData(branchAddressData);
                    }
                    else if (propertyName.Equals("StorageBin")) {
                        if (this.StorageBin == null) {
                            this.StorageBin = new CommonMstData(); 
                        }
                        // Clearing StorageBin re-enters this method, which replaces null with an
                        // empty object. The outer call then resumes below with that empty bin.
                        if (this.Location.Id == 0) {
                            if (this.StorageBin.Id > 0) {
                                this.StorageBin = null;
                            }
                        }

                        // After the replacement above, the bin is non-null, and only a positive id
                        // goes on to update balances.
                        if (this.StorageBin != null) {
                            if (this.StorageBin.Id > 0) {
                                // The balance refresh uses the view model's header Branch,
                                // Location and StorageBin ids, not this object's. It runs only
                                // when the header location has a positive id.
                                if (this._viewModel._headerData.Location != null && this._viewModel._headerData.Location.Id > 0) {
                                    foreach (ProductionFENTAZAInterBranchBodyDataNew row in this._viewModel._bodyDataSource) {
                                        // Every row's Balance is overwritten. A row with no
                                        // product id, or whose branch, location and bin have no
                                        // balance record, gets 0.
                                        row.Balance = this.GetBalanceByBranchAndLocation(this._viewModel._headerData.Branch.Id, this._viewModel._headerData.Location.Id, this._viewModel._headerData.StorageBin.Id, row.Product);
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("ToBranch")) {
                        if (this.ToBranch == null) {
                            this.ToBranch = new CommonMstData();    
                        }
                        // The lookup uses ToBranch.Id, which may be the id of a freshly created
                        // empty object after a null was replaced.
                        var toBranchAddressData = this._mph.GetMstAddressDataByGivenId(this.ToBranch.Id);
                        this.SetToBranchAddressAndRegistrationInfo(toBranchAddressData);
                    }
                    else if (propertyName.Equals("BranchRequested")) {
                        if (this.BranchRequested == null) {
                            this.BranchRequested = new CommonMstData();    
                        }
                    }
                    else if (propertyName.Equals("BranchTransfered")) {
                        if (this.BranchTransfered == null) {
                            this.BranchTransfered = new CommonMstData();    
                        }
                    }
                    else if (propertyName.Equals("ContraAccount")) {
                        if (this.ContraAccount == null) {
                            this.ContraAccount = new CommonMstData();    
                        }
                    }
                    else if (propertyName.Equals("ExchangeRateType")) {
                        if (this.ExchangeRateType == null) {
                            this.ExchangeRateType = new CommonMstData();    
                        }
                    }
                    else if (propertyName.Equals("Location")) {
                        if (this.Location == null) {
                            this.Location = new CommonMstData();    
                        }

                        // Example: with Branch.Id 0 and a chosen location of id 5, the location is
                        // cleared and then replaced by an empty object on the re-entrant call.
                        if (this.Branch.Id == 0) {
                            if (this.Location.Id > 0) {
                                this.Location = null;
                            }
                        }

                        // This reads the backing field. After the null replacement the field is
                        // non-null, so the row loop runs.
                        if (this.location != null) {
                            foreach (ProductionFENTAZAInterBranchBodyDataNew row in this._viewModel._bodyDataSource) {
                                if (row != null) {
                                    if (row.StorageBin != null) {
                                        // Only rows with a StorageBin are refreshed. The location
                                        // id comes from this object, while the branch and bin ids
                                        // come from the header. Rows with no StorageBin keep their
                                        // old Balance.
                                        row.Balance = this.GetBalanceByBranchAndLocation(this._viewModel._headerData.Branch.Id, Location.Id, this._viewModel._headerData.StorageBin.Id, row.Product);
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("Amount")) {
                        // Example: Amount 250 with a header exchange rate of 1.5 gives AmountInCC
                        // 375. With the default rate of 1, both values are equal.
                        this.AmountInCC = this.amount * this._viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("Date")) {
                        // Unlike the PriceList branch, this one also requires a positive
                        // price-list id, so a date change does not re-price rows while no price
                        // list is chosen.
                        if (PriceList != null && PriceList.Id > 0 && _viewModel._bodyDataSource != null) {
                            if (GetBarcodePurchaseRate == 1) {
                                _viewModel.GetBarcodePurchaseRate();
                            }
                            else if(GetWGTAvgRate == 1) {
                                _viewModel.GetWgtAvgRate();
                            }
                            else {
                                this._viewModel._bodyDataSource.Select(x => {
                                    x.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                    return x;
                                }).ToList();
                            }
                        }

                        // Row taxes are refreshed only for a chosen tax class with a positive id.
                        // Tax rates are set before inclusive fields, as in the TaxClass and
                        // Inclusive branches.
                        if (TaxClass != null && TaxClass.Id > 0 && _viewModel._bodyDataSource != null) {
                            this._viewModel._bodyDataSource.Select(x => {
                                x.SetTaxRates();
                                x.SetInclFields();
                                return x;
                            }).ToList();
                        }
                        
                        // Setting ExchangeRate raises its own notification, but no branch handles
                        // it. AmountInCC is recalculated only when Amount itself changes.
                        this.ExchangeRate = new ListHelper().GetExchangeRate(this.Currency.Id, this.ExchangeRateType.Id, this.Date);
                    }
                    else if (propertyName.Equals("Inclusive")) {
                        // Unlike the TaxClass branch, this one skips the refresh when the row list
                        // is empty as well as when it is null.
                        if (this._viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0) {
                            this._viewModel._bodyDataSource.Select(x => {
                                x.SetTaxRates();
                                x.SetInclFields();
                                return x;
                            }).ToList();
                        }
                    }
                    else if (propertyName.Equals("GetWGTAvgRate")) {
                        // Turning this flag on first sets GetBarcodePurchaseRate to 0. That
                        // re-enters this method, where the weighted-average flag is already 1, so
                        // GetWgtAvgRate runs there and then again on the next line.
                        if (this.GetWGTAvgRate == 1) {
                            this.GetBarcodePurchaseRate = 0;
                            this._viewModel.GetWgtAvgRate();
                        }
                        else if(this.GetBarcodePurchaseRate == 1) {
                            _viewModel.GetBarcodePurchaseRate();
                        }
                        else {
                            // With both flags off, each row falls back to the rate, MRP and
                            // discount it derives from its own product and unit.
                            this._viewModel._bodyDataSource.Select(x => {
                                x.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                return x;
                            }).ToList();
                        }
                    }
                    else if (propertyName.Equals("GetBarcodePurchaseRate")) {
                        // This mirrors the weighted-average branch: clearing GetWGTAvgRate
                        // re-enters with the barcode flag already 1, so GetBarcodePurchaseRate
                        // runs in the nested call and again here.
                        if (this.GetBarcodePurchaseRate == 1) {
                            this.GetWGTAvgRate = 0;
                            this._viewModel.GetBarcodePurchaseRate();
                        }
                        else if (this.GetWGTAvgRate == 1) {
                            _viewModel.GetWgtAvgRate();
                        }
                        else {
                            this._viewModel._bodyDataSource.Select(x => {
                                x.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                return x;
                            }).ToList();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the stock balance of one product at one branch, location and bin. Any missing
        /// input, an empty balance list or no matching record all give 0, so callers cannot tell
        /// "no stock" from "no data".
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct) {
            // givenProduct must be non-null, since its id is read before any other check. A zero
            // or negative product id returns 0 without a lookup.
            if (givenProduct.Id > 0) {
                if (storageBinId > 0 && branchId > 0 && locationId > 0) {
                    // Every call fetches the full balance list for the product. The row loops
                    // above therefore make one lookup per row.
                    var productBalanceList = this._mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                    if (productBalanceList != null && productBalanceList.Count > 0) {
                        // All three ids must match exactly. Example: with branch 3, location 5 and
                        // bin 7, a record for branch 3, location 5 and bin 8 is skipped.
                        var filteredResult = productBalanceList.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();
                        if (filteredResult != null && filteredResult.Count > 0) {
                            // If several records match the same branch, location and bin, the
                            // first in list order wins and the rest are ignored.
                            return filteredResult[0].Balance;
                        }
                    }
                    else {
                        return 0;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Copies the three address lines into the From properties. Each assignment raises its own
        /// notification, and addressData must be non-null.
        /// </summary>
        private void SetBranchAddressData(PrivoLia.AccountAddressData addressData) {
            this.FromBranchAddress1 = addressData.Address1;
            this.FromBranchAddress2 = addressData.Address2;
            this.FromBranchAddress3 = addressData.Address3;
        }

        /// <summary>
        /// Copies only the three address lines into the To properties, and each one raises a
        /// notification. addressData must be non-null.
        /// </summary>
        private void SetToBranchAddressAndRegistrationInfo(PrivoLia.AccountAddressData addressData) {
            this.ToBranchAddress1 = addressData.Address1;
            this.ToBranchAddress2 = addressData.Address2;
            this.ToBranchAddress3 = addressData.Address3;
        }
    }
}
