/*
 * Holds the header fields of a retail stock transfer voucher as a bindable object and updates
 * dependent data when certain fields change. Each setter stores its value and calls
 * FirePropertyChanges, which raises PropertyChanged and then runs the side effect for that
 * property. These side effects replace null selections with empty objects, load branch address and
 * registration details, look up the exchange rate, and refresh the body rows and footer of the
 * shared RetailStockTransferViewModel. The side effects run only while PropertyChanged has a
 * subscriber. Several of them assign other properties, so one change can cascade, for example from
 * Currency to ExchangeRate to the body rates and the footer.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// INotifyPropertyChanged is implemented by hand, and each setter passes its own name as a
    /// string literal. If a property is renamed, its literal and the matching name test in
    /// FirePropertyChanges must be changed together, or the side effect silently stops running.
    /// </summary>
    public class RetailStockTransferHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Both dates start at the local time of construction, time of day included. Field
        /// initializers bypass the setters, so none of these defaults raises a notification or runs
        /// a side effect.
        /// </summary>
        private DateTime date = DateTime.Now;
        private DateTime refBillDate = DateTime.Now;
        /// <summary>
        /// Selections start as empty CommonMstData objects rather than null. For the selections
        /// that FirePropertyChanges handles, setting null puts an empty object back, so the
        /// handlers can read .Id without a null check.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        private string branchAddress1 = string.Empty;
        private string branchAddress2 = string.Empty;
        private string branchCity = string.Empty;
        private string branchPIN = string.Empty;
        private string branchMobileNo = string.Empty;
        private string branchOfficeNo = string.Empty;
        private string branchResidenceNo = string.Empty;
        private string branchContactPerson = string.Empty;
        private string branchEmail = string.Empty;
        private string branchPAN = string.Empty;
        private string branchTIN = string.Empty;
        private string branchGST = string.Empty;
        private string branchCST = string.Empty;
        private string branchLicenceNo = string.Empty;
        private string branchCENo = string.Empty;
        private string branchCEDivision = string.Empty;
        private CommonMstData toBranch = new CommonMstData();
        private CommonMstData location = new CommonMstData();
        private CommonMstData toLocation = new CommonMstData();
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
        /// Starts at 1 and is overwritten by lh.GetExchangeRate whenever Currency or
        /// ExchangeRateType is set while a listener is attached.
        /// </summary>
        private decimal exchangeRate = 1;
        private int manualVoucher = 0;
        private int import = 0;
        private string lastVNo = string.Empty;
        private CommonMstData costCentre = new CommonMstData();
        private CommonMstData product = new CommonMstData();
        private string serialNo = string.Empty;
        private string transactedUser = string.Empty;
        private int getBarcodePurchaseRate = 0;
        /// <summary>
        /// Compared with StorageBin.Id in SetBodyProductBalanceByChangeOfBranchOrLocation. When the
        /// two match, each row's PendingRaisedQty is added to its looked-up balance.
        /// </summary>
        private long editBinId = 0;
        private string voucherSeries = string.Empty;
        private int voucherNo = 0;
        /// <summary>
        /// lh is used here only for GetExchangeRate, and _mph loads branch address and registration
        /// data. _viewModel gives access to the body rows and footer totals that header changes
        /// refresh.
        /// </summary>
        private ListHelper lh;
        private RetailStockTransferViewModel _viewModel;
        private MasterPropertiesHelper _mph;

        /// <summary>
        /// Only stores the view model and creates the helpers; no branch data or rate is loaded at
        /// this point. The view model is dereferenced without a check in the Date, PriceList,
        /// StorageBin and ExchangeRate handlers, so it must be non-null before those properties
        /// change while bound.
        /// </summary>
        public RetailStockTransferHeaderData(RetailStockTransferViewModel viewModel)
        {
            lh = new ListHelper();
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// Like every notifying setter here, this one raises PropertyChanged on each assignment,
        /// even when the value is unchanged. Changing it does not recompute balances; the new value
        /// only takes effect the next time StorageBin is set.
        /// </summary>
        public long EditBinId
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
        public int GetBarcodePurchaseRate
        {
            get
            {
                return getBarcodePurchaseRate;
            }
            set
            {
                getBarcodePurchaseRate = value;
                FirePropertyChanges("GetBarcodePurchaseRate");
            }
        }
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
        /// <summary>
        /// Product and SerialNo have no handler in FirePropertyChanges. Setting them only notifies
        /// listeners, and a null Product stays null.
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
        /// Import and ManualVoucher are plain int values with no side effect in this class.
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
        public CommonMstData ToStorageBin
        {
            get
            {
                return toStorageBin;
            }
            set
            {
                toStorageBin = value;
                FirePropertyChanges("ToStorageBin");
            }
        }
        /// <summary>
        /// Setting a positive rate while bound makes every body row that has a product and a
        /// positive Qty re-announce Rate, and then recomputes the footer. A rate of zero or less is
        /// stored but triggers no refresh.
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
        /// Assigning Currency while bound looks up a new ExchangeRate from the current Currency,
        /// ExchangeRateType and Date. A change to Date alone does not repeat this lookup.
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
        /// Unlike the other properties, this auto-property raises no PropertyChanged, so bound
        /// controls are not told when it changes.
        /// </summary>
        public string VoucherSeriesNo { get; set; }
        /// <summary>
        /// While bound, changing Date reruns the rate, MRP and discount-rate calculation for every
        /// body row that has a product, the same as a PriceList change does.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }
        /// <summary>
        /// Formats the date as a four-digit year, two-digit month and two-digit day joined by
        /// hyphens, dropping the time of day.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// While bound, setting Branch reloads the address, contact and registration properties
        /// below from the branch's Id, and each of those raises its own notification.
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
        /// While bound, a Location with a positive Id is discarded when Branch.Id is 0, so a
        /// location is only kept once a branch has been chosen.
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
        /// Setting ToBranch loads its address and registration data into the same Branch*
        /// properties that Branch fills. Those properties therefore hold the details of whichever
        /// of the two was set last.
        /// </summary>
        public CommonMstData ToBranch
        {
            get
            {
                return toBranch;
            }
            set
            {
                toBranch = value;
                FirePropertyChanges("ToBranch");
            }
        }
        /// <summary>
        /// These address, contact and registration properties are filled by SetBranchAddressData
        /// and SetBranchRegistrationInfoData when Branch or ToBranch changes while bound. Assigning
        /// them directly has no side effect beyond the notification.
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
        /// Follows the same rule as Location: a ToLocation with a positive Id is discarded while
        /// ToBranch.Id is 0.
        /// </summary>
        public CommonMstData ToLocation
        {
            get
            {
                return toLocation;
            }
            set
            {
                toLocation = value;
                FirePropertyChanges("ToLocation");
            }
        }
        /// <summary>
        /// A change here triggers the same body-row recalculation as a change to Date.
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
        /// Uses the same yyyy-MM-dd format as DateAsString. Neither string property raises its own
        /// notification when its source date changes, so listeners must watch Date or RefBillDate
        /// instead.
        /// </summary>
        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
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
        /// This event gates every side effect: while it has no subscriber, FirePropertyChanges
        /// returns at once and setters only store values.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the named property first, so listeners see the raw assignment
        /// before any normalization, and then runs that property's dependent update. Normalizing
        /// assignments such as replacing null go back through the setters and re-enter this method.
        /// Each handler must therefore cope with running more than once for a single user change.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name is neither forwarded to listeners nor matched by any
                // handler below.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Branch")
                    {
                        // Assigning a fresh object re-enters this method for Branch and loads data
                        // for its Id. The outer call then loads the same data a second time.
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }
                        // Both results are dereferenced by the Set methods without a null check,
                        // so the helper must return an object for any Id passed here, including
                        // the Id of an empty selection.
                        AccountAddressData addressData = _mph.GetMstAddressDataByGivenId(Branch.Id);
                        AccountRegistrationInfoData registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Branch.Id);
                        SetBranchAddressData(addressData);
                        SetBranchRegistrationInfoData(registrationInfoData);
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }
                        // Example: with Branch.Id 0, selecting a Location with Id 5 sets Location
                        // to null. That re-enters this method and replaces the null with a new
                        // CommonMstData, so the selection is discarded.
                        if (Branch.Id == 0)
                        {
                            if (Location.Id > 0)
                            {
                                Location = null;
                            }
                        }
                    }
                    else if (propertyName == "ToBranch")
                    {
                        if (ToBranch == null)
                        {
                            ToBranch = new CommonMstData();
                        }
                        // Reads the backing field toBranch, which the null check above has already
                        // made non-null.
                        AccountAddressData addressData = _mph.GetMstAddressDataByGivenId(toBranch.Id);
                        AccountRegistrationInfoData registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(toBranch.Id);
                        SetBranchAddressData(addressData);
                        SetBranchRegistrationInfoData(registrationInfoData);
                    }
                    else if (propertyName == "ToLocation")
                    {
                        if (ToLocation == null)
                        {
                            ToLocation = new CommonMstData();
                        }
                        if (ToBranch.Id == 0)
                        {
                            if (ToLocation.Id > 0)
                            {
                                ToLocation = null;
                            }
                        }
                    }
                    else if (propertyName == "Date" || propertyName == "PriceList")
                    {
                        // Date and PriceList share this handler. PriceList is normalized first,
                        // even when only Date changed, before the body rows are recalculated.
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                        if (_viewModel._bodyDataSource != null)
                        {
                            foreach (RetailStockTransferBodyData item in _viewModel._bodyDataSource)
                            {
                                // Rows whose product Id is 0 or less are skipped, so blank entry
                                // rows keep their values.
                                if (item.Product.Id > 0)
                                {
                                    item.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                }
                            }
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
                    else if (propertyName == "CostCentre")
                    {
                        if (CostCentre == null)
                        {
                            CostCentre = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                        // Assigning ExchangeRate re-enters this method. For a positive rate it
                        // then refreshes the body rates and the footer.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        if (ExchangeRateType == null)
                        {
                            ExchangeRateType = new CommonMstData();
                        }
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName == "StorageBin")
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }
                        // A bin is only kept once a location is chosen: while Location.Id is 0, a
                        // bin with a positive Id is set to null, and that null is then replaced by
                        // an empty selection.
                        if (Location.Id == 0)
                        {
                            if (StorageBin.Id > 0)
                            {
                                StorageBin = null;
                            }
                        }
                        // Balances are recomputed after every StorageBin change, including a bin
                        // just cleared above, from the currently selected branch and location Ids.
                        SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                    }
                    else if (propertyName == "ToStorageBin")
                    {
                        if (ToStorageBin == null)
                        {
                            ToStorageBin = new CommonMstData();
                        }
                        // Applies the same rule as StorageBin on the destination side, but no body
                        // balances are recomputed for the destination bin.
                        if (ToLocation.Id == 0)
                        {
                            if (ToStorageBin.Id > 0)
                            {
                                ToStorageBin = null;
                            }
                        }
                    }
                    else if (propertyName == "ExchangeRate")
                    {
                        if (ExchangeRate > 0 && _viewModel._bodyDataSource != null)
                        {
                            // Select with a side effect, followed by ToList, forces the lazy query
                            // to run. Without ToList no row would raise its Rate notification. The
                            // resulting list is discarded.
                            _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Where(y => y.Qty > 0).Select(z => { z.FirePropertyChanges("Rate"); return z; }).ToList();
                            // Footer totals are recomputed once, after all qualifying rows have
                            // re-announced Rate.
                            _viewModel.UpdateFooterData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets each product row's Balance from GetBarcodeProductBalanceByBranchAndLocation for the
        /// given branch and location and the current StorageBin. Example: when StorageBin.Id equals
        /// EditBinId, a row with a looked-up balance of 10 and a PendingRaisedQty of 3 shows 13; in
        /// any other bin it shows 10.
        /// </summary>
        private void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            if (_viewModel._bodyDataSource != null)
            {
                // As in the ExchangeRate handler, Select followed by ToList is what actually runs
                // the per-row assignment. Rows without a product keep their current Balance.
                if (StorageBin != null && StorageBin.Id == EditBinId)
                    _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x => { x.Balance = x.GetBarcodeProductBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product) + x.PendingRaisedQty; return x; }).ToList();
                else
                    _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x => { x.Balance = x.GetBarcodeProductBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product); return x; }).ToList();
            }
        }

        /// <summary>
        /// Copies the address fields one at a time through the public setters, so each raises its
        /// own PropertyChanged. The argument is dereferenced directly, so it must be non-null.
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
        /// Follows the same pattern for the registration numbers: seven setters and seven
        /// notifications. The argument is dereferenced directly, so it must be non-null.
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
    }
}
