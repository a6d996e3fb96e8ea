/*
 * Holds the header fields of a production inventory voucher and notifies bound views through
 * PropertyChanged. Most setters funnel into FirePropertyChanges, which raises the event and then
 * acts by property name. It swaps null master selections for empty objects and clears a Location,
 * StorageBin or ToLocation chosen without its parent. It also recomputes stock balances on the
 * owning view model's body, input and output rows, reprices body rows when Date or PriceList
 * changes, and reloads branch address and registration text when Branch changes. The view model
 * passed to the constructor must expose those row lists and its _headerData.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.ComponentModel;
using TalleTor.DataModel;

namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// Notifying setters raise PropertyChanged with the property's own name. FirePropertyChanges
    /// compares those names to string literals to choose its follow-up work, so renaming a property
    /// without changing its literal silently drops that work.
    /// </summary>
    public class ProductionInventoryHeaderData : INotifyPropertyChanged
    {
        #region === Global Variables ===

        /// <summary>
        /// Owning view model, set only by the constructor. Its _bodyDataSource, _inputDataSource
        /// and _outputDataSource rows get balances and rates recalculated here, and
        /// SetBodyProductBalanceByChangeOfBranchOrLocation reads selections from its _headerData.
        /// </summary>
        private ProductionInventoryViewModel _viewModel = null;
        /// <summary>
        /// Lookup helper created in the constructor and used only when Branch changes, to fetch
        /// that branch's address and registration info by Id.
        /// </summary>
        MasterPropertiesHelper _mph = null;

        #endregion

        #region === Other Properties ===

        private bool manuval = false;
        public bool Manuval
        {
            get { return manuval; }
            set { manuval = value; FirePropertyChanges("Manuval"); }
        }

        private string transactedUser = String.Empty;
        public string TransactedUser
        {
            get { return transactedUser; }
            set { transactedUser = value; FirePropertyChanges("TransactedUser"); }
        }

        /// <summary>
        /// Master selections start as empty objects so Id reads and bindings do not meet null. Only
        /// properties named in FirePropertyChanges are refilled after a null assignment;
        /// TransitBin, TaxClass, BranchTransfered, Unit, Currency and ExchangeRateType are not, so
        /// null assigned to them stays null.
        /// </summary>
        private CommonMstData transitBin = new CommonMstData();
        public CommonMstData TransitBin
        {
            get { return transitBin; }
            set { transitBin = value; FirePropertyChanges("TransitBin"); }
        }

        private CommonMstData taxClass = new CommonMstData();
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; FirePropertyChanges("TaxClass"); }
        }

        private string lrNo = String.Empty;
        public string LRNo
        {
            get { return lrNo; }
            set { lrNo = value; FirePropertyChanges("LRNo"); }
        }

        /// <summary>
        /// Date fields take the clock value at construction, not at first read.
        /// </summary>
        private DateTime lrDate = DateTime.Now;
        public DateTime LRDate
        {
            get { return lrDate; }
            set { lrDate = value; FirePropertyChanges("LRDate"); }
        }

        /// <summary>
        /// Formatted as a four-digit year, two-digit month and two-digit day joined by hyphens. It
        /// is computed on every read and never named in PropertyChanged, so a binding to it is not
        /// refreshed when LRDate changes.
        /// </summary>
        public String LRDateAsString
        {
            get
            {
                return lrDate.ToString("yyyy-MM-dd");
            }
        }

        private int isTBDisable = 0;
        public int IsTBDisable
        {
            get { return isTBDisable; }
            set { isTBDisable = value; FirePropertyChanges("IsTBDisable"); }
        }

        private bool inclusive = false;
        public bool Inclusive
        {
            get { return inclusive; }
            set { inclusive = value; FirePropertyChanges("Inclusive"); }
        }

        private CommonMstData branchTransfered = new CommonMstData();
        public CommonMstData BranchTransfered
        {
            get { return branchTransfered; }
            set { branchTransfered = value; FirePropertyChanges("BranchTransfered"); }
        }

        private CommonMstData contraAccount = new CommonMstData();
        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; FirePropertyChanges("ContraAccount"); }
        }

        private CommonMstData dummyContraAccount = new CommonMstData();
        public CommonMstData DummyContraAccount
        {
            get { return dummyContraAccount; }
            set { dummyContraAccount = value; FirePropertyChanges("DummyContraAccount"); }
        }

        private CommonMstData party = new CommonMstData();
        public CommonMstData Party
        {
            get { return party; }
            set { party = value; FirePropertyChanges("Party"); }
        }

        /// <summary>
        /// Uses MstType rather than CommonMstData, and its handler refills null with a new MstType.
        /// </summary>
        private MstType productsGroupMstType = new MstType();
        public MstType ProductsGroupMstType
        {
            get { return productsGroupMstType; }
            set { productsGroupMstType = value; FirePropertyChanges("ProductsGroupMstType"); }
        }

        private decimal qty = 0;
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanges("Qty"); }
        }

        private CommonMstData unit = new CommonMstData();
        public CommonMstData Unit
        {
            get { return unit; }
            set { unit = value; FirePropertyChanges("Unit"); }
        }

        private CommonMstData product = new CommonMstData();
        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanges("Product"); }
        }

        private int rowCount = 0;
        public int RowCount
        {
            get { return rowCount; }
            set { rowCount = value; FirePropertyChanges("RowCount"); }
        }

        private CommonMstData toStorageBin = new CommonMstData();
        public CommonMstData ToStorageBin
        {
            get { return toStorageBin; }
            set { toStorageBin = value; FirePropertyChanges("ToStorageBin"); }
        }

        private CommonMstData toLocation = new CommonMstData();
        public CommonMstData ToLocation
        {
            get { return toLocation; }
            set { toLocation = value; FirePropertyChanges("ToLocation"); }
        }

        private CommonMstData toBranch = new CommonMstData();
        public CommonMstData ToBranch
        {
            get { return toBranch; }
            set { toBranch = value; FirePropertyChanges("ToBranch"); }
        }

        private String lastVNo = string.Empty;
        public String LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanges("LastVNo"); }
        }

        private int manualVoucher = 0;
        public int ManualVoucher
        {
            get { return manualVoucher; }
            set { manualVoucher = value; FirePropertyChanges("ManualVoucher"); }
        }

        private CommonMstData storageBin = new CommonMstData();
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set { storageBin = value; FirePropertyChanges("StorageBin"); }
        }

        /// <summary>
        /// Starts at 1 rather than 0.
        /// </summary>
        private decimal exchangeRate = 1;
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanges("ExchangeRate"); }
        }

        private CommonMstData currency = new CommonMstData();
        public CommonMstData Currency
        {
            get { return currency; }
            set { currency = value; FirePropertyChanges("Currency"); }
        }

        private CommonMstData exchangeRateType = new CommonMstData();
        public CommonMstData ExchangeRateType
        {
            get { return exchangeRateType; }
            set { exchangeRateType = value; FirePropertyChanges("ExchangeRateType"); }
        }

        private String broker = string.Empty;
        public String Broker
        {
            get { return broker; }
            set { broker = value; FirePropertyChanges("Broker"); }
        }

        private String waybill = string.Empty;
        public String Waybill
        {
            get { return waybill; }
            set { waybill = value; FirePropertyChanges("Waybill"); }
        }

        private String vehicle = string.Empty;
        public String Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; FirePropertyChanges("Vehicle"); }
        }

        private String driver = string.Empty;
        public String Driver
        {
            get { return driver; }
            set { driver = value; FirePropertyChanges("Driver"); }
        }

        /// <summary>
        /// These three voucher properties have plain setters that raise no PropertyChanged, so a
        /// view bound to them does not see later changes.
        /// </summary>
        private String _voucherSeries;
        public String VoucherSeries
        {
            get { return _voucherSeries; }
            set { _voucherSeries = value; }
        }

        private int _voucherNo;
        public int VoucherNo
        {
            get { return _voucherNo; }
            set { _voucherNo = value; }
        }

        private String _voucherSeriesNo;
        public String VoucherSeriesNo
        {
            get { return _voucherSeriesNo; }
            set { _voucherSeriesNo = value; }
        }

        private DateTime asAtDate = DateTime.Now;
        public DateTime AsAtDate
        {
            get { return asAtDate; }
            set { asAtDate = value; FirePropertyChanges("AsAtDate"); }
        }

        private DateTime date = DateTime.Now;
        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanges("Date"); }
        }

        public String DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Same Date as DateAsString but day first, for example day, month and year order instead
        /// of year, month and day.
        /// </summary>
        public String DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }

        /// <summary>
        /// Assigning Branch is the heaviest setter. Through FirePropertyChanges it recomputes row
        /// balances and rewrites every Branch* address and registration property below, each
        /// raising its own event.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        public CommonMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanges("Branch"); }
        }

        /// <summary>
        /// The Branch* text properties are filled by SetBranchAddressData and
        /// SetBranchRegistrationInfoData. A later Branch assignment overwrites anything set here
        /// directly.
        /// </summary>
        private String branchAddress1 = String.Empty;
        public String BranchAddress1
        {
            get { return branchAddress1; }
            set { branchAddress1 = value; FirePropertyChanges("BranchAddress1"); }
        }

        private String branchAddress2 = String.Empty;
        public String BranchAddress2
        {
            get { return branchAddress2; }
            set { branchAddress2 = value; FirePropertyChanges("BranchAddress2"); }
        }

        private String branchCity = String.Empty;
        public String BranchCity
        {
            get { return branchCity; }
            set { branchCity = value; FirePropertyChanges("BranchCity"); }
        }

        private String branchMobileNo = String.Empty;
        public String BranchMobileNo
        {
            get { return branchMobileNo; }
            set { branchMobileNo = value; FirePropertyChanges("BranchMobileNo"); }
        }

        private String branchPIN = String.Empty;
        public String BranchPIN
        {
            get { return branchPIN; }
            set { branchPIN = value; FirePropertyChanges("BranchPIN"); }
        }

        private String branchOfficeNo = String.Empty;
        public String BranchOfficeNo
        {
            get { return branchOfficeNo; }
            set { branchOfficeNo = value; FirePropertyChanges("BranchOfficeNo"); }
        }

        private String branchResidenceNo = String.Empty;
        public String BranchResidenceNo
        {
            get { return branchResidenceNo; }
            set { branchResidenceNo = value; FirePropertyChanges("BranchResidenceNo"); }
        }

        private String branchContactPerson = String.Empty;
        public String BranchContactPerson
        {
            get { return branchContactPerson; }
            set { branchContactPerson = value; FirePropertyChanges("BranchContactPerson"); }
        }

        private String branchEmail = String.Empty;
        public String BranchEmail
        {
            get { return branchEmail; }
            set { branchEmail = value; FirePropertyChanges("BranchEmail"); }
        }

        private String branchPAN = String.Empty;
        public String BranchPAN
        {
            get { return branchPAN; }
            set { branchPAN = value; FirePropertyChanges("BranchPAN"); }
        }

        private String branchTIN = String.Empty;
        public String BranchTIN
        {
            get { return branchTIN; }
            set { branchTIN = value; FirePropertyChanges("BranchTIN"); }
        }

        private String branchGST = String.Empty;
        public String BranchGST
        {
            get { return branchGST; }
            set { branchGST = value; FirePropertyChanges("BranchGST"); }
        }

        private String branchCST = String.Empty;
        public String BranchCST
        {
            get { return branchCST; }
            set { branchCST = value; FirePropertyChanges("BranchCST"); }
        }

        private String branchLicenceNo = String.Empty;
        public String BranchLicenceNo
        {
            get { return branchLicenceNo; }
            set { branchLicenceNo = value; FirePropertyChanges("BranchLicenceNo"); }
        }

        private String branchCENo = String.Empty;
        public String BranchCENo
        {
            get { return branchCENo; }
            set { branchCENo = value; FirePropertyChanges("BranchCENo"); }
        }

        private String branchCEDivision = String.Empty;
        public String BranchCEDivision
        {
            get { return branchCEDivision; }
            set { branchCEDivision = value; FirePropertyChanges("BranchCEDivision"); }
        }

        /// <summary>
        /// A Location with an Id above zero is kept only while Branch.Id is non-zero; otherwise
        /// FirePropertyChanges replaces it with an empty object.
        /// </summary>
        private CommonMstData location = new CommonMstData();
        public CommonMstData Location
        {
            get { return location; }
            set { location = value; FirePropertyChanges("Location"); }
        }

        /// <summary>
        /// Assigning PriceList, or Date, makes each body row with a product reload its rate values.
        /// </summary>
        private CommonMstData priceList = new CommonMstData();
        public CommonMstData PriceList
        {
            get { return priceList; }
            set { priceList = value; FirePropertyChanges("PriceList"); }
        }

        private CommonMstData voucherType = new CommonMstData();
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; FirePropertyChanges("VoucherType"); }
        }

        private CommonMstData executive = new CommonMstData();
        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanges("Executive"); }
        }

        private String refBillNo = String.Empty;
        public String RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanges("RefBillNo"); }
        }

        private DateTime refBillDate = DateTime.Now;
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; FirePropertyChanges("RefBillDate"); }
        }

        public String RefBillDateAsString
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

        public String AsAtDateAsString
        {
            get { return asAtDate.ToString("yyyy-MM-dd"); }
        }

        private String remarks = String.Empty;
        public String Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanges("Remarks"); }
        }

        #endregion

        #region === Public Events ===

        /// <summary>
        /// The empty-delegate initialiser keeps the event non-null, because outside code can only
        /// add or remove its own handlers. That stops the null check in FirePropertyChanges from
        /// skipping the follow-up logic.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        #endregion

        #region === Constructor ===

        /// <summary>
        /// Field initialisers write the backing fields directly, so no FirePropertyChanges logic
        /// runs during construction, before _viewModel and _mph are assigned.
        /// </summary>
        public ProductionInventoryHeaderData(ProductionInventoryViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }

        #endregion

        #region === Public Helper Function ===

        /// <summary>
        /// The event is raised first, so listeners see the raw value, including null, before any
        /// correction. The handler for that name then runs. Handlers that assign their own property
        /// re-enter this method through the setter, so the corrected value gets its own event and
        /// its own pass through the same handler.
        /// </summary>
        private void FirePropertyChanges(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Only one branch of this chain runs per call. Names not listed, such as Qty
                    // or Remarks, only raise the event.
                    if (propertyName == "Branch")
                    {
                        // Setting Branch to null re-enters here with a fresh empty object, so code
                        // below never reads Id from a null Branch.
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }

                        #region === Body ===

                        if (Branch != null)
                        {
                            // Recomputes balances for all three row lists. The helper takes the
                            // Branch, Location and storage bin Ids from the view model's header.
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                        }

                        #endregion

                        #region === Address and Registration Info ===

                        // Address and registration info are looked up by the new Branch.Id. The
                        // two setters below each need a non-null result; a null would throw
                        // NullReferenceException on its first member read.
                        AccountAddressData addressData = _mph.GetMstAddressDataByGivenId(Branch.Id);
                        AccountRegistrationInfoData registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Branch.Id);

                        SetBranchAddressData(addressData);
                        SetBranchRegistrationInfoData(registrationInfoData);

                        #endregion
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }

                        // A location is only valid under a chosen branch. For example, with
                        // Branch.Id 0 and a picked Location with Id 5, Location is set to null,
                        // and the re-entry swaps in an empty object, so the pick is cleared.
                        if (Branch.Id == 0)
                        {
                            if (Location.Id > 0)
                            {
                                Location = null;
                            }
                        }

                        // After the clearing above, Location has been refilled through re-entry,
                        // so balances are recomputed for the corrected selection.
                        if (Location != null)
                        {
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (ContraAccount == null)
                        {
                            ContraAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("StorageBin"))
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }

                        // Same parent rule one level down. A storage bin with a positive Id is
                        // cleared while Location.Id is 0, and re-entry refills it with an empty
                        // object.
                        if (Location.Id == 0)
                        {
                            if (StorageBin.Id > 0)
                            {
                                StorageBin = null;
                            }
                        }

                        if (StorageBin != null)
                        {
                            // Unlike SetBodyProductBalanceByChangeOfBranchOrLocation, these loops
                            // check neither the lists for null nor Product.Id. Every body and
                            // input row is recalculated with this header's Branch, Location and
                            // StorageBin.
                            foreach (ProductionInventoryBodyData bodyData in _viewModel._bodyDataSource)
                            {
                                bodyData.Balance = bodyData.GetBalanceByBranchAndLocation(Branch.Id, Location.Id, StorageBin.Id, bodyData.Product);
                            }

                            foreach (ProductionInventoryBodyData bodyData in _viewModel._inputDataSource)
                            {
                                bodyData.Balance = bodyData.GetBalanceByBranchAndLocation(Branch.Id, Location.Id, StorageBin.Id, bodyData.Product);
                            }
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Date" || propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }

                        if (PriceList != null)
                        {
                            SetBodyValuesByChangeOfPriceList();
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

                        // ToLocation follows ToBranch the way Location follows Branch. A positive
                        // ToLocation.Id with ToBranch.Id 0 is cleared. No balances are recomputed
                        // here.
                        if (ToBranch.Id == 0)
                        {
                            if (ToLocation.Id > 0)
                            {
                                ToLocation = null;
                            }
                        }
                    }
                    else if (propertyName.Equals("ToStorageBin"))
                    {
                        if (ToStorageBin == null)
                        {
                            ToStorageBin = new CommonMstData();
                        }

                        // Output rows take their balance from this header's Branch and Location
                        // combined with ToStorageBin, not from ToBranch or ToLocation.
                        if (ToStorageBin != null)
                        {
                            foreach (ProductionInventoryBodyData bodyData in _viewModel._outputDataSource)
                            {
                                bodyData.Balance = bodyData.GetBalanceByBranchAndLocation(Branch.Id, Location.Id, ToStorageBin.Id, bodyData.Product);
                            }
                        }
                    }
                    else if (propertyName.Equals("Product"))
                    {
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ProductsGroupMstType"))
                    {
                        if (ProductsGroupMstType == null)
                        {
                            ProductsGroupMstType = new MstType();
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }
                    }
                    else if (propertyName == "DummyContraAccount")
                    {
                        if (DummyContraAccount == null)
                        {
                            DummyContraAccount = new CommonMstData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes stock balances for the body, input and output rows of the view model. Each
        /// list is skipped when null, and rows whose Product.Id is not above zero keep their
        /// balance. Body and input rows use the header's StorageBin; output rows use ToStorageBin.
        /// All values are read from _viewModel._headerData, so they reflect whatever header
        /// instance the view model holds.
        /// </summary>
        public void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            if (_viewModel._bodyDataSource != null)
            {
                foreach (var item in _viewModel._bodyDataSource)
                {
                    if (item.Product.Id > 0)
                    {
                        item.Balance = item.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id,
                            _viewModel._headerData.StorageBin.Id, item.Product);
                    }
                }
            }

            if (_viewModel._inputDataSource != null)
            {
                foreach (var item in _viewModel._inputDataSource)
                {
                    if (item.Product.Id > 0)
                    {
                        item.Balance = item.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id,
                            _viewModel._headerData.StorageBin.Id, item.Product);
                    }
                }
            }

            if (_viewModel._outputDataSource != null)
            {
                foreach (var item in _viewModel._outputDataSource)
                {
                    if (item.Product.Id > 0)
                    {
                        // Output rows differ from body and input rows only in the bin Id, which is
                        // ToStorageBin instead of StorageBin.
                        item.Balance = item.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id,
                            _viewModel._headerData.ToStorageBin.Id, item.Product);
                    }
                }
            }
        }

        /// <summary>
        /// Runs after a Date or PriceList change. Each body row with a positive Product.Id
        /// recomputes its rate, MRP and discount values itself; input and output rows are not
        /// touched.
        /// </summary>
        private void SetBodyValuesByChangeOfPriceList()
        {
            if (_viewModel._bodyDataSource != null)
            {
                foreach (var item in _viewModel._bodyDataSource)
                {
                    if (item.Product.Id > 0)
                    {
                        item.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                }
            }
        }

        /// <summary>
        /// Copies the branch address fields one by one. Each assignment raises PropertyChanged for
        /// that Branch* name, and none of those names have follow-up logic, so only the event
        /// fires. The argument must be non-null.
        /// </summary>
        private void SetBranchAddressData(AccountAddressData addressData)
        {
            BranchAddress1 = addressData.Address1;
            BranchAddress2 = addressData.Address2;
            BranchCity = addressData.City;
            BranchMobileNo = addressData.MobileNo;
            BranchPIN = addressData.PIN;
            BranchOfficeNo = addressData.OfficeNo;
            BranchResidenceNo = addressData.ResidenceNo;
            BranchContactPerson = addressData.ContactPerson;
            BranchEmail = addressData.Email;
        }

        /// <summary>
        /// Copies the branch registration numbers into the Branch* properties in the same way as
        /// SetBranchAddressData. Each assignment raises its own event, and the argument must be
        /// non-null.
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

        #endregion
    }
}
