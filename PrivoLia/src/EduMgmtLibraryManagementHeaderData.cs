/*
 * Holds the header fields of one library management voucher and raises a change notification for
 * each property set, so that a bound view and the owning view model stay in step.
 * FirePropertyChanged is the hub: after raising the event it runs side effects for certain
 * properties. These replace a null master reference with an empty one, reload the branch address,
 * clear a location or bin chosen without its parent, recompute row balances in the view model's
 * body rows, and derive AmountInCC and ExchangeRate. These side effects read the view model passed
 * to the constructor, so it must be fully set up before any of those properties change.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrivoLia {
    /// <summary>
    /// Bindable header model; most setters store the value and call FirePropertyChanged without
    /// comparing it to the old value, so assigning the same value still raises the event and reruns
    /// any side effects.
    /// </summary>
    public class EduMgmtLibraryManagementHeaderData : System.ComponentModel.INotifyPropertyChanged {

        /// <summary>
        /// Field initialisers assign the backing fields directly, bypassing the setters, so
        /// constructing an instance raises no events and runs none of the dependent lookups in
        /// FirePropertyChanged.
        /// </summary>
        private DateTime date = DateTime.Now;
        private string refBillNo = String.Empty;
        private string lrNo = String.Empty;
        private string remarks = String.Empty;
        private string lineInfo = String.Empty;
        private string towardsVNo = String.Empty;
        private DateTime towardsVDate = DateTime.Now;
        private DateTime lrDate = DateTime.Now;
        /// <summary>
        /// Each master reference starts as an empty CommonMstData rather than null, so code such as
        /// Branch.Id or Location.Id in FirePropertyChanged can be read before the user picks
        /// anything.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        private CommonMstData branchRequested = new CommonMstData();
        private CommonMstData branchTransfered = new CommonMstData();
        private CommonMstData contraAccount = new CommonMstData();       
        private CommonMstData location = new CommonMstData();
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData costCentre = new CommonMstData();
        private CommonMstData division = new CommonMstData();
        private CommonMstData student = new CommonMstData();
        /// <summary>
        /// Integer flags start with ByStudent at 1 and ByAdmissionNo at 0.
        /// </summary>
        private int byStudent = 1;
        private int byAdmissionNo = 0;
        private CommonMstData stdClass = new CommonMstData();
        private CommonMstData section = new CommonMstData();
        private string admissionNo = String.Empty;
        private CommonMstData currency = new CommonMstData();
        private CommonMstData exchangeRateType = new CommonMstData();
        private DateTime refBillDate = DateTime.Now;
        /// <summary>
        /// Starts at 1 so that, until a Date change reloads it, AmountInCC equals Amount.
        /// </summary>
        private decimal exchangeRate = 1m;
        private string lastVNo = String.Empty;
        private CommonMstData account = new CommonMstData();
        private string instrumentNo = String.Empty;
        private DateTime instrumentDate = DateTime.Now;
        private decimal amount = 0m;
        private decimal amountInCC = 0m;
        private long pendingId = 0;
        private decimal pendingAmount = 0m;
        private decimal pendingBalanceAmount = 0m;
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
        private string transactedUser = String.Empty;
        /// <summary>
        /// Owning view model; FirePropertyChanged reads its _bodyDataSource rows and its
        /// _headerData when Branch, StorageBin, Location or Amount change.
        /// </summary>
        EduMgmtLibraryManagementViewModel _viewModel;
        /// <summary>
        /// Created once in the constructor and reused for the branch address lookup and the product
        /// balance lookups.
        /// </summary>
        MasterPropertiesHelper _mph;
        /// <summary>
        /// Starts with an empty handler, so the event can be raised even when no view has
        /// subscribed.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = delegate { };

        public int ByStudent {
            get { return byStudent; }
            set {
                byStudent = value;
                FirePropertyChanged("ByStudent");
            }
        }
        public int ByAdmissionNo {
            get { return byAdmissionNo; }
            set {
                byAdmissionNo = value;
                FirePropertyChanged("ByAdmissionNo");
            }
        }
        public CommonMstData Student {
            get { return student; }
            set {
                student = value;
                FirePropertyChanged("Student");
            }
        }
        /// <summary>
        /// Exposed as Class but stored in stdClass; FirePropertyChanged matches on the string
        /// "Class", so the name passed there must stay in line with this property name.
        /// </summary>
        public CommonMstData Class {
            get { return stdClass; }
            set {
                stdClass = value;
                FirePropertyChanged("Class");
            }
        }
        public CommonMstData Section {
            get { return section; }
            set {
                section = value;
                FirePropertyChanged("Section");
            }
        }
        public string AdmissionNo {
            get { return admissionNo; }
            set {
                admissionNo = value;
                FirePropertyChanged("AdmissionNo");
            }
        }

        public CommonMstData CostCentre {
            get { return costCentre; }
            set {
                costCentre = value;
                FirePropertyChanged("CostCentre");
            }
        }
        public CommonMstData Division {
            get { return division; }
            set {
                division = value;
                FirePropertyChanged("Division");
            }
        }
        public string TransactedUser {
            get { return transactedUser; }
            set {
                transactedUser = value;
                FirePropertyChanged("TransactedUser");
            }
        }
        public int GetBarcodePurchaseRate {
            get { return getBarcodePurchaseRate; }
            set {
                getBarcodePurchaseRate = value;
                FirePropertyChanged("GetBarcodePurchaseRate");
            }
        }
        public int GetWGTAvgRate {
            get { return getWGTAvgRate; }
            set {
                getWGTAvgRate = value;
                FirePropertyChanged("GetWGTAvgRate");
            }
        }
        public bool Inclusive {
            get { return inclusive; }
            set {
                inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }
        public int IsTBDisable {
            get { return isTBDisable; }
            set {
                isTBDisable = value;
                FirePropertyChanged("IsTBDisable");
            }
        }
        public int GetPRate {
            get { return getPRate; }
            set {
                getPRate = value;
                FirePropertyChanged("GetPRate");
            }
        }
        public string FromBranchAddress1 {
            get { return fromBranchAddress1; }
            set {
                fromBranchAddress1 = value;
                FirePropertyChanged("FromBranchAddress1");
            }
        }
        public string FromBranchAddress2 {
            get { return fromBranchAddress2; }
            set {
                fromBranchAddress2 = value;
                FirePropertyChanged("FromBranchAddress2");
            }
        }
        public string FromBranchAddress3 {
            get { return fromBranchAddress3; }
            set {
                fromBranchAddress3 = value;
                FirePropertyChanged("FromBranchAddress3");
            }
        }
        public string ToBranchAddress1 {
            get { return toBranchAddress1; }
            set {
                toBranchAddress1 = value;
                FirePropertyChanged("ToBranchAddress1");
            }
        }
        public string ToBranchAddress2 {
            get { return toBranchAddress2; }
            set {
                toBranchAddress2 = value;
                FirePropertyChanged("ToBranchAddress2");
            }
        }
        public string ToBranchAddress3 {
            get { return toBranchAddress3; }
            set {
                toBranchAddress3 = value;
                FirePropertyChanged("ToBranchAddress3");
            }
        }

        public CommonMstData Product {
            get { return product; }
            set {
                product = value;
                FirePropertyChanged("Product");
            }
        }

        public string SerialNo {
            get { return serialNo; }
            set {
                serialNo = value;
                FirePropertyChanged("SerialNo");
            }
        }

        public int Import {
            get { return import; }
            set {
                import = value;
                FirePropertyChanged("Import");
            }
        }

        public int ManualVoucher {
            get { return manualVoucher; }
            set {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }

        public CommonMstData TransitBin {
            get { return transitBin; }
            set {
                transitBin = value;
                FirePropertyChanged("TransitBin");
            }
        }

        public string PendingVNo {
            get { return pendingVNo; }
            set {
                pendingVNo = value;
                FirePropertyChanged("PendingVNo");
            }
        }
        public decimal PendingBalanceAmount {
            get { return pendingBalanceAmount; }
            set {
                pendingBalanceAmount = value;
                FirePropertyChanged("PendingBalanceAmount");
            }
        }
        public decimal PendingAmount {
            get { return pendingAmount; }
            set {
                pendingAmount = value;
                FirePropertyChanged("PendingAmount");
            }
        }
        public string InstrumentNo {
            get { return instrumentNo; }
            set {
                instrumentNo = value;
                FirePropertyChanged("InstrumentNo");
            }
        }
        public DateTime InstrumentDate {
            get { return instrumentDate; }
            set {
                instrumentDate = value;
                FirePropertyChanged("InstrumentDate");
            }
        }

        public decimal Amount {
            get { return amount; }
            set {
                amount = value;
                FirePropertyChanged("Amount");
            }
        }

        public decimal AmountInCC {
            get { return amountInCC; }
            set {
                amountInCC = value;
                FirePropertyChanged("AmountInCC");
            }
        }
        public CommonMstData Account {
            get { return account; }
            set {
                account = value;
                FirePropertyChanged("Account");
            }
        }

        /// <summary>
        /// Read-only text forms of RefBillDate, LRDate and Date in year-month-day form; they raise
        /// no notification of their own, so a view bound to them is not told when the underlying
        /// date changes.
        /// </summary>
        public string RefBillDateAsString {
            get {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }

        public string LRDateAsString {
            get {
                return lrDate.ToString("yyyy-MM-dd");
            }
        }

        public string DateAsString {            
            get {
                return date.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Plain auto-properties with no change notification, unlike the other header fields, so a
        /// binding does not see updates made from code.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }

        public string LastVNo {
            get { return lastVNo; }
            set {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }

        

        public string RefBillNo {
            get { return refBillNo; }
            set {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }
        public string LRNo {
            get { return lrNo; }
            set {
                lrNo = value;
                FirePropertyChanged("LRNo");
            }
        }
        public string Remarks {
            get { return remarks; }
            set {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }
        public string LineInfo {
            get { return lineInfo; }
            set {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }
        public string TowardsVNo {
            get { return towardsVNo; }
            set {
                towardsVNo = value;
                FirePropertyChanged("TowardsVNo");
            }
        }
        public DateTime TowardsVDate {
            get { return towardsVDate; }
            set {
                towardsVDate = value;
                FirePropertyChanged("TowardsVDate");
            }
        }

        public CommonMstData Branch {
            get { return branch; }
            set {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        public CommonMstData BranchRequested {
            get { return branchRequested; }
            set {
                branchRequested = value;
                FirePropertyChanged("BranchRequested");
            }
        }

        public CommonMstData ContraAccount {
            get { return contraAccount; }
            set {
                contraAccount = value;
                FirePropertyChanged("ContraAccount");
            }
        }

        public CommonMstData ExchangeRateType {
            get { return exchangeRateType; }
            set {
                exchangeRateType = value;
                FirePropertyChanged("ExchangeRateType");
            }
        }

        public CommonMstData Location {
            get { return location; }
            set {
                location = value;
                FirePropertyChanged("Location");
            }
        }

        public CommonMstData StorageBin {
            get { return storageBin; }
            set {
                storageBin = value;
                FirePropertyChanged("StorageBin");
            }
        }

        public CommonMstData Executive {
            get { return executive; }
            set {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }

        public CommonMstData Currency {
            get { return currency; }
            set {
                currency = value;
                FirePropertyChanged("Currency");
            }
        }

        public decimal ExchangeRate {
            get { return exchangeRate; }
            set {
                exchangeRate = value;
                FirePropertyChanged("ExchangeRate");
            }
        }

        public DateTime Date {
            get { return date; }
            set {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        public DateTime LRDate {
            get { return lrDate; }
            set {
                lrDate = value;
                FirePropertyChanged("LRDate");
            }
        }

        public DateTime RefBillDate {
            get { return refBillDate; }
            set {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }

        public long PendingId {
            get { return pendingId; }
            set {
                pendingId = value;
                FirePropertyChanged("PendingId");
            }
        }

        /// <summary>
        /// Only stores the view model and creates the helper; it does not call FirePropertyChanged,
        /// so no branch address or balance is loaded until a property is set.
        /// </summary>
        public EduMgmtLibraryManagementHeaderData(EduMgmtLibraryManagementViewModel viewModel) {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// Raises PropertyChanged first and only then runs the side effect for that property, so
        /// subscribers see the new value before any dependent values are recalculated. Null or
        /// empty names raise nothing.
        /// </summary>
        public void FirePropertyChanged(string propertyName) {
            if (PropertyChanged != null) {
                if (!string.IsNullOrEmpty(propertyName)) {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    // For each master reference below, assigning null raises one event with null
                    // and then re-enters this method through the setter with a new empty
                    // CommonMstData. That nested call finds a non-null value and stops, so
                    // subscribers see two notifications and the property never stays null.
                    if (propertyName == "Account") {
                        if (Account == null) {
                            Account = new CommonMstData();
                        }
                    } else if (propertyName == "Executive") {
                        if (Executive == null) {
                            Executive = new CommonMstData();
                        }
                    } else if (propertyName == "CostCentre") {
                        if (CostCentre == null) {
                            CostCentre = new CommonMstData();
                        }
                    } else if (propertyName == "Division") {
                        if (Division == null) {
                            Division = new CommonMstData();
                        }
                    } else if (propertyName == "Currency") {
                        if (Currency == null) {
                            Currency = new CommonMstData();
                        }
                    } else if (propertyName == "Branch") {
                        if (Branch == null) {
                            Branch = new CommonMstData();
                        }
                        // A new branch invalidates every row's source location, so each body row's
                        // FromLocation is reset to an empty object before the address is reloaded.
                        if(_viewModel._bodyDataSource.Count > 0) {
                            foreach (var item in _viewModel._bodyDataSource) {
                                item.FromLocation = new CommonMstData();
                            }
                        }
                        // The branch's address is fetched by id and copied into FromBranchAddress1
                        // to 3, each of which raises its own event. The lookup uses the already
                        // non-null Branch, so it also runs with the empty object's id after a null
                        // assignment.
                        AccountAddressData addressData = _mph.GetMstAddressDataByGivenId(Branch.Id);
                        SetBranchAddressData(addressData);
                    } else if (propertyName.Equals("StorageBin")) {
                        // Same null guard as the other master fields, but the checks below still
                        // run in the outer call after the nested call has replaced the null.
                        if (StorageBin == null) {
                            StorageBin = new CommonMstData();
                        }
                        // A bin picked while no location is selected is cleared. That assignment
                        // re-enters this method, which replaces the null with an empty object, so
                        // on return StorageBin is no longer null and the checks below see that
                        // empty object.
                        if (Location.Id == 0) {
                            if (StorageBin.Id > 0) {
                                StorageBin = null;
                            }
                        }
                        // Row balances are recomputed only when both a bin and a header location
                        // are chosen. For example, with branch 2, location 5 and bin 9, each row's
                        // Balance is reloaded for its own product from the view model's header
                        // values.
                        if (StorageBin != null) {
                            if (StorageBin.Id > 0) {
                                if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0) {
                                    foreach (var item in _viewModel._bodyDataSource) {
                                        item.Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id,
                                            _viewModel._headerData.Location.Id,
                                            _viewModel._headerData.StorageBin.Id,
                                            item.Product);
                                    }
                                }
                            }
                        }
                    } else if (propertyName == "BranchRequested") {
                        if (BranchRequested == null) {
                            BranchRequested = new CommonMstData();
                        }
                    } else if (propertyName == "ContraAccount") {
                        if (ContraAccount == null) {
                            ContraAccount = new CommonMstData();
                        }
                    } else if (propertyName == "ExchangeRateType") {
                        if (ExchangeRateType == null) {
                            ExchangeRateType = new CommonMstData();
                        }
                    } else if (propertyName == "Student") {
                        if (Student == null) {
                            Student = new CommonMstData();
                        }
                    } else if (propertyName == "Class") {
                        if (Class == null) {
                            Class = new CommonMstData();
                        }
                    } else if (propertyName == "Section") {
                        if (Section == null) {
                            Section = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Location") {
                        // Location follows the same pattern as StorageBin: the null is replaced
                        // with an empty object, and a location picked while no branch is chosen is
                        // cleared and then replaced in the nested call.
                        if (Location == null) {
                            Location = new CommonMstData();
                        }
                        // A location without a branch makes no sense for a balance lookup, so it
                        // is dropped here rather than kept with Branch.Id at 0.
                        if (Branch.Id == 0) {
                            if (Location.Id > 0) {
                                Location = null;
                            }
                        }
                        // Tests the backing field directly; it is non-null after the guards above,
                        // so every row is visited. Rows that are null or have no StorageBin of
                        // their own are skipped.
                        if (location != null) {
                            foreach (var item in _viewModel._bodyDataSource) {
                                if (item != null && item.StorageBin != null) {
                                    // The balance is keyed on the header's StorageBin.Id, not the
                                    // row's own bin. The row's bin only decides whether the row is
                                    // updated, and GetBalanceByBranchAndLocation returns 0 while
                                    // the header bin id is not positive.
                                    item.Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, Location.Id,
                                         _viewModel._headerData.StorageBin.Id, item.Product);
                                }
                            }
                        }
                    } else if (propertyName == "Amount") {
                        // Converts the amount into the company currency using the view model
                        // header's ExchangeRate, for example 100 at rate 1.5 gives AmountInCC 150.
                        // Only a change to Amount runs this; changing ExchangeRate alone leaves
                        // AmountInCC as it was.
                        AmountInCC = amount * _viewModel._headerData.ExchangeRate;
                    } else if (propertyName == "Date") {
                        // A new voucher date reloads the rate for the current Currency and
                        // ExchangeRateType ids. The resulting ExchangeRate change has no branch of
                        // its own, so AmountInCC is not recalculated until Amount is set again.
                        ExchangeRate = new ListHelper().GetExchangeRate(Currency.Id,
                            ExchangeRateType.Id, Date);
                    } 
                }
            }
        }

        /// <summary>
        /// Returns the stock balance of a product at one branch, location and storage bin, or 0
        /// when any id is missing or no matching row exists. givenProduct is dereferenced straight
        /// away, so passing null throws a NullReferenceException.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct) {
            // All four ids must be positive. For example, branch 2, location 5 and bin 0 returns 0
            // without calling the helper, which is how rows are zeroed when no bin is chosen.
            if (givenProduct.Id > 0  && storageBinId > 0
                && branchId > 0
                && locationId > 0) {
                // Loads every balance row stored for the product across all branches, locations
                // and bins, then narrows them in memory.
                List<ItemBalanceData> productMstBalanceData = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (productMstBalanceData != null && productMstBalanceData.Count > 0) {
                    // Keeps only rows matching all three ids exactly. With rows for (2,5,9)
                    // balance 40 and (2,5,7) balance 12, asking for (2,5,9) keeps just the first
                    // row.
                    List<ItemBalanceData> filteredProductMstBalanceData =
                        productMstBalanceData.Where(x => x.BranchId.Equals(branchId)
                        && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();
                    if(filteredProductMstBalanceData != null && filteredProductMstBalanceData.Count > 0) {
                        // When several rows match, only the first one in the helper's order is
                        // used; later duplicates are ignored rather than summed.
                        return filteredProductMstBalanceData[0].Balance;
                    }
                } else {
                    return 0;
                }
            }
            // Reached when an id is not positive, or when balance rows exist but none match, so
            // both cases read as a zero balance.
            return 0;
        }

        /// <summary>
        /// Copies the three address lines into the from-branch fields through their setters,
        /// raising a notification for each. A null addressData throws here, since its members are
        /// read without a check.
        /// </summary>
        private void SetBranchAddressData(AccountAddressData addressData) {
            FromBranchAddress1 = addressData.Address1;
            FromBranchAddress2 = addressData.Address2;
            FromBranchAddress3 = addressData.Address3;
        }

        /// <summary>
        /// Fills the to-branch address lines from the given address in the same way as the
        /// from-branch copy, raising a notification for each line. Only the three address lines are
        /// set, and nothing else in the header is changed.
        /// </summary>
        private void SetToBranchAddressAndRegistrationInfo(AccountAddressData addressData) {
            ToBranchAddress1 = addressData.Address1;
            ToBranchAddress2 = addressData.Address2;
            ToBranchAddress3 = addressData.Address3;
        }
    }
}
