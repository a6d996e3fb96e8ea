/*
 * Holds the header fields of a medicines opening-stock voucher for data binding and keeps them
 * consistent as they change. Each full property setter stores its value and calls
 * FirePropertyChanges. That method first raises PropertyChanged, then runs a side effect chosen by
 * property name. Master selections set to null are swapped for an empty CommonMstData, and
 * choosing a branch loads its address and registration details. Location and storage-bin choices
 * with an id are cleared when their parent choice has a zero id, and currency, rate-type or date
 * changes reload the exchange rate. Several side effects reach into the view model passed to the
 * constructor, updating its body rows and footer.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia.HospitalManagementModel
{
    /// <summary>
    /// Setters assign the backing field before notifying, so subscribers and the name-based side
    /// effects in FirePropertyChanges always read the new value.
    /// </summary>
    public class MedicinesOpeningStockHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// The as-at date keeps its local-clock default; only Date is replaced by the server date
        /// in the constructor.
        /// </summary>
        private DateTime asAtDate = DateTime.Now;
        public DateTime AsAtDate
        {
            get { return asAtDate; }
            set { asAtDate = value; FirePropertyChanges("AsAtDate"); }
        }

        /// <summary>
        /// Starts as local time but is overwritten in the constructor with the server date. That
        /// write goes straight to the field, so no price-list or exchange-rate work runs during
        /// construction.
        /// </summary>
        private DateTime date = DateTime.Now;
        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanges("Date"); }
        }

        private DateTime refBillDate = DateTime.Now;
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; FirePropertyChanges("RefBillDate"); }
        }

        /// <summary>
        /// Setting Branch reloads all the Branch* address and registration strings below from
        /// master data, so anything written into them directly is replaced on the next branch
        /// change.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        public CommonMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanges("Branch"); }
        }


        private CommonMstData account = new CommonMstData();
        public CommonMstData Account
        {
            get { return account; }
            set { account = value; FirePropertyChanges("Account"); }
        }

        private CommonMstData contraAccount = new CommonMstData();
        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; FirePropertyChanges("ContraAccount"); }
        }


        /// <summary>
        /// Filled from the branch's address record by SetBranchAddressData; each assignment raises
        /// its own change notification.
        /// </summary>
        private string branchAddress1 = string.Empty;
        public string BranchAddress1
        {
            get { return branchAddress1; }
            set { branchAddress1 = value; FirePropertyChanges("BranchAddress1"); }
        }

        private string branchAddress2 = string.Empty;
        public string BranchAddress2
        {
            get { return branchAddress2; }
            set { branchAddress2 = value; FirePropertyChanges("BranchAddress2"); }
        }

        private string branchCity = string.Empty;
        public string BranchCity
        {
            get { return branchCity; }
            set { branchCity = value; FirePropertyChanges("BranchCity"); }
        }

        private string branchMobileNo = string.Empty;
        public string BranchMobileNo
        {
            get { return branchMobileNo; }
            set { branchMobileNo = value; FirePropertyChanges("BranchMobileNo"); }
        }

        private string branchPIN = string.Empty;
        public string BranchPIN
        {
            get { return branchPIN; }
            set { branchPIN = value; FirePropertyChanges("BranchPIN"); }
        }

        private string branchOfficeNo = string.Empty;
        public string BranchOfficeNo
        {
            get { return branchOfficeNo; }
            set { branchOfficeNo = value; FirePropertyChanges("BranchOfficeNo"); }
        }

        private string branchResidenceNo = string.Empty;
        public string BranchResidenceNo
        {
            get { return branchResidenceNo; }
            set { branchResidenceNo = value; FirePropertyChanges("BranchResidenceNo"); }
        }

        private string branchContactPerson = string.Empty;
        public string BranchContactPerson
        {
            get { return branchContactPerson; }
            set { branchContactPerson = value; FirePropertyChanges("BranchContactPerson"); }
        }

        private string branchEmail = string.Empty;
        public string BranchEmail
        {
            get { return branchEmail; }
            set { branchEmail = value; FirePropertyChanges("BranchEmail"); }
        }

        /// <summary>
        /// This and the following identifiers up to BranchCEDivision are filled from the branch's
        /// registration record by SetBranchRegistrationInfoData.
        /// </summary>
        private string branchPAN = string.Empty;
        public string BranchPAN
        {
            get { return branchPAN; }
            set { branchPAN = value; FirePropertyChanges("BranchPAN"); }
        }

        private string branchTIN = string.Empty;
        public string BranchTIN
        {
            get { return branchTIN; }
            set { branchTIN = value; FirePropertyChanges("BranchTIN"); }
        }

        private string branchGST = string.Empty;
        public string BranchGST
        {
            get { return branchGST; }
            set { branchGST = value; FirePropertyChanges("BranchGST"); }
        }

        private string branchCST = string.Empty;
        public string BranchCST
        {
            get { return branchCST; }
            set { branchCST = value; FirePropertyChanges("BranchCST"); }
        }

        private string branchLicenceNo = string.Empty;
        public string BranchLicenceNo
        {
            get { return branchLicenceNo; }
            set { branchLicenceNo = value; FirePropertyChanges("BranchLicenceNo"); }
        }

        private string branchCENo = string.Empty;
        public string BranchCENo
        {
            get { return branchCENo; }
            set { branchCENo = value; FirePropertyChanges("BranchCENo"); }
        }

        private string branchCEDivision = string.Empty;
        public string BranchCEDivision
        {
            get { return branchCEDivision; }
            set { branchCEDivision = value; FirePropertyChanges("BranchCEDivision"); }
        }

        /// <summary>
        /// A location with an id is kept only while Branch has a nonzero id; see the Location case
        /// in FirePropertyChanges.
        /// </summary>
        private CommonMstData location = new CommonMstData();
        public CommonMstData Location
        {
            get { return location; }
            set { location = value; FirePropertyChanges("Location"); }
        }

        /// <summary>
        /// Changing the price list, or Date, makes every body row with a product reload its rate,
        /// MRP and discount rate.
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

        private string refBillNo = string.Empty;
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanges("RefBillNo"); }
        }
        /// <summary>
        /// Computed on each read from the date field as a year-first, hyphen-separated string. No
        /// notification is raised under this name, so bindings are not told when Date changes.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Same date with the day first, for display.
        /// </summary>
        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }
        /// <summary>
        /// RefBillDateAsString and AsAtDateAsString use the same year-first pattern as
        /// DateAsString.
        /// </summary>
        public string RefBillDateAsString
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

        public string AsAtDateAsString
        {
            get { return asAtDate.ToString("yyyy-MM-dd"); }
        }

        private string remarks = string.Empty;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanges("Remarks"); }
        }

        private string broker = string.Empty;
        public string Broker
        {
            get { return broker; }
            set { broker = value; FirePropertyChanges("Broker"); }
        }

        private string waybill = string.Empty;
        public string Waybill
        {
            get { return waybill; }
            set { waybill = value; FirePropertyChanges("Waybill"); }
        }

        private string vehicle = string.Empty;
        public string Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; FirePropertyChanges("Vehicle"); }
        }

        private string driver = string.Empty;
        public string Driver
        {
            get { return driver; }
            set { driver = value; FirePropertyChanges("Driver"); }
        }

        /// <summary>
        /// Currency and ExchangeRateType are the two inputs to the exchange-rate lookup; changing
        /// either one reloads ExchangeRate for the current Date.
        /// </summary>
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

        /// <summary>
        /// A bin with an id is kept only while Location has a nonzero id, and any change recomputes
        /// the body rows' balances.
        /// </summary>
        private CommonMstData storageBin = new CommonMstData();
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set { storageBin = value; FirePropertyChanges("StorageBin"); }
        }

        /// <summary>
        /// Starts at 1. Only values above zero make body rows re-notify Rate and the footer
        /// refresh.
        /// </summary>
        private decimal exchangeRate = 1;
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanges("ExchangeRate"); }
        }

        private int manualVoucher = 0;
        public int ManualVoucher
        {
            get { return manualVoucher; }
            set
            {
                manualVoucher = value;
                FirePropertyChanges("ManualVoucher");
            }
        }

        private int _import = 0;
        public int Import
        {
            get { return _import; }
            set { _import = value; FirePropertyChanges("Import"); }
        }

        private string lastVNo = string.Empty;
        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanges("LastVNo"); }
        }

        private BarcodePolicyMstData barcodePolicyData = new BarcodePolicyMstData();
        public BarcodePolicyMstData BarcodePolicyData
        {
            get { return barcodePolicyData; }
            set { barcodePolicyData = value; FirePropertyChanges("BarcodePolicyData"); }
        }

        private CommonMstData costCentre = new CommonMstData();
        public CommonMstData CostCentre
        {
            get { return costCentre; }
            set { costCentre = value; FirePropertyChanges("CostCentre"); }
        }

        private CommonMstData product = new CommonMstData();
        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanges("Product"); }
        }
        
        private string serialNo = string.Empty;
        public string SerialNo
        {
            get { return serialNo; }
            set { serialNo = value; FirePropertyChanges("SerialNo"); }
        }

        private string transactedUser = string.Empty;
        public string TransactedUser
        {
            get { return transactedUser; }
            set { transactedUser = value; FirePropertyChanges("TransactedUser"); }
        }

        private int dNIP = 0;
        public int DNIP
        {
            get { return dNIP; }
            set { dNIP = value; FirePropertyChanges("DNIP"); }
        }

        /// <summary>
        /// Compared with StorageBin.Id when balances are recomputed; on a match each row's
        /// PendingRaisedQty is added to the looked-up balance.
        /// </summary>
        private long editBinId = 0; // In edit mode, to get the bin id.
        public long EditBinId
        {
            get { return editBinId; }
            set { editBinId = value; FirePropertyChanges("EditBinId"); }
        }

        private string consignmentNo = string.Empty;
        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set { consignmentNo = value; FirePropertyChanges("ConsignmentNo"); }
        }

        private decimal ratioWithVAT = 0;
        public decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set { ratioWithVAT = value; FirePropertyChanges("RatioWithVAT"); }
        }

        private decimal ratioWithoutVAT = 0;
        public decimal RatioWithoutVAT
        {
            get { return ratioWithoutVAT; }
            set { ratioWithoutVAT = value; FirePropertyChanges("RatioWithoutVAT"); }
        }

        private bool isRatioPropertiesFill = false;
        public bool IsRatioPropertiesFill
        {
            get { return isRatioPropertiesFill; }
            set { isRatioPropertiesFill = value; FirePropertyChanges("IsRatioPropertiesFill"); }
        }

        private CommonMstData rack = new CommonMstData();
        public CommonMstData Rack
        {
            get { return rack; }
            set { rack = value; FirePropertyChanges("Rack"); }
        }

        private string styleNo = string.Empty;
        public string StyleNo
        {
            get { return styleNo; }
            set { styleNo = value; FirePropertyChanges("StyleNo"); }
        }

        private bool amltsr = false;
        public bool AMLTSR
        {
            get { return amltsr; }
            set { amltsr = value; FirePropertyChanges("AMLTSR"); }
        }

        private bool sMarkUp = false;
        public bool SMarkUp 
        {
            get { return sMarkUp; }
            set { sMarkUp = value; FirePropertyChanges("SMarkUp"); }
        }

        private DateTime expiryDate = LoginUserSession._defaultDate;
        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; FirePropertyChanges("ExpiryDate"); }
        }

        private bool fetchMRP = false;
        public bool FetchMRP
        {
            get { return fetchMRP; }
            set { fetchMRP = value; FirePropertyChanges("FetchMRP"); }
        }

        private bool fillSR = false;
        public bool FillSR
        {
            get { return fillSR; }
            set { fillSR = value; FirePropertyChanges("FillSR"); }
        }

        private string voucherSeries = string.Empty;
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set { voucherSeries = value; FirePropertyChanges("VoucherSeries"); }
        }

        private int voucherNo = 0;
        public int VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; FirePropertyChanges("VoucherNo"); }
        }

        /// <summary>
        /// Auto-property: unlike the other settable properties, setting it raises no
        /// PropertyChanged.
        /// </summary>
        public string VoucherSeriesNo { get; set; }

        /// <summary>
        /// Starts with an empty handler, so the null check in FirePropertyChanges passes even when
        /// nothing has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Supplies the server date in the constructor and every exchange-rate lookup.
        /// </summary>
        private ListHelper lh;
        
        /// <summary>
        /// Reads a branch's address, registration and bank records by branch id.
        /// </summary>
        private MasterPropertiesHelper _mph;

        /// <summary>
        /// Source of the body rows (_bodyDataSource) and of the footer refresh that header changes
        /// drive.
        /// </summary>
        private HSPMedicinesOpeningStockViewModel _viewModel;

        /// <summary>
        /// The helpers are created here, before any setter runs, because the Branch, Currency,
        /// ExchangeRateType and Date side effects call them.
        /// </summary>
        public MedicinesOpeningStockHeaderData(HSPMedicinesOpeningStockViewModel viewModel)
        {
            _viewModel = viewModel;

            lh = new ListHelper();
            _mph = new MasterPropertiesHelper();
            date = lh.GetServerDate();
        }

        /// <summary>
        /// Raises PropertyChanged before any normalisation, so subscribers may first see a null
        /// value. When a case below swaps null for an empty object, it does so through the setter.
        /// That re-enters this method and notifies a second time, now with the empty object. Names
        /// without a case here only notify.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Branch")
                    {
                        // Keeps Branch non-null so Branch.Id can be read here and by the Location
                        // case.
                        if (Branch == null)
                            Branch = new CommonMstData();

                        // Looks up the branch's master records by its id.
                        AccountAddressData addressData = _mph.GetMstAddressDataByGivenId(Branch.Id);
                        AccountRegistrationInfoData registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Branch.Id);
                        AccountBankInfoData bankInfoData = _mph.GetMstBankInfoDataByGivenId(Branch.Id);

                        // Only the address and registration records are copied; each copy notifies
                        // per Branch* property.
                        SetBranchAddressData(addressData);
                        SetBranchRegistrationInfoData(registrationInfoData);

                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                            Location = new CommonMstData();

                        // A location cannot be kept without a branch. If Branch.Id is 0 and the
                        // chosen location has an id above zero, Location is set to null. That
                        // re-enters this method and ends as an empty CommonMstData. Example:
                        // Branch.Id 0 and Location.Id 7 leave Location as an empty object.
                        if (Branch.Id == 0)
                        {
                            if (Location.Id > 0)
                                Location = null;
                        }
                    }
                    else if (propertyName == "Account")
                    {
                        if (Account == null)
                            Account = new CommonMstData();
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (ContraAccount == null)
                            ContraAccount = new CommonMstData();
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                            VoucherType = new CommonMstData();
                    }
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                            Currency = new CommonMstData();

                        // Uses the current ExchangeRateType and Date. Assigning ExchangeRate then
                        // fires its own case below, which refreshes rows and footer.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        if (ExchangeRateType == null)
                            ExchangeRateType = new CommonMstData();
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName.Equals("StorageBin"))
                    {
                        if (StorageBin == null)
                            StorageBin = new CommonMstData();

                        // Mirrors the Location rule: a bin with an id is dropped when Location.Id
                        // is 0. Clearing it re-enters this method, so the balance update below
                        // also runs in that nested call.
                        if (Location.Id == 0)
                        {
                            if (StorageBin.Id > 0)
                                StorageBin = null;

                        }

                        // Passes the branch and location fields; balances are recomputed only when
                        // both ids are above zero.
                        SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                            Executive = new CommonMstData();
                    }
                    else if (propertyName == "CostCentre")
                    {
                        if (CostCentre == null)
                            CostCentre = new CommonMstData();
                    }
                    else if (propertyName == "Date" || propertyName == "PriceList")
                    {
                        if (PriceList == null)
                            PriceList = new CommonMstData();

                        // After the null swap above PriceList is never null here, so body values
                        // are recalculated on every Date or PriceList change.
                        if (PriceList != null)
                        {
                            SetBodyValuesByChangeOfPriceList();
                        }

                        // Only a Date change reloads the exchange rate; a PriceList change does
                        // not.
                        if (propertyName == "Date")
                            ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName == "BarcodePolicyData")
                    {
                        if (BarcodePolicyData == null)
                            BarcodePolicyData = new BarcodePolicyMstData();
                    }
                    else if (propertyName == "ExchangeRate")
                    {
                        // A rate of zero or less is ignored, and rows and footer keep their
                        // previous values.
                        if (ExchangeRate > 0)
                        {
                            // Select followed by ToList is used only to run the callback on each
                            // matching row. Rows with no product id above zero, or with quantity
                            // of zero or less, are skipped.
                            _viewModel._bodyDataSource
                           .Where(x => x.Product.Id > 0 && x.Qty > 0)
                           .Select(y =>
                           {
                               // Raises the row's own Rate change notification; the footer totals
                               // are refreshed once after all rows.
                               y.FirePropertyChanges("Rate");
                               return y;

                           }).ToList();

                            _viewModel.UpdateFooterData();
                        }
                    }
                    else if (propertyName == "Rack")
                    {
                        if (Rack == null)
                            Rack = new CommonMstData();
                    }
                    else if (propertyName == "Product")
                    {
                        if (Product == null)
                            Product = new CommonMstData();
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes Balance for every body row with a product for the given branch, location and
        /// current StorageBin. It does nothing when the body list is null or either id is zero or
        /// less.
        /// </summary>
        private void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            if (this._viewModel._bodyDataSource != null)
            {
                if (branchId > 0 && locationId > 0)
                {
                    // This braceless if/else selects one of two whole statements. When the
                    // selected bin is the bin being edited, the row's PendingRaisedQty is added
                    // back. Example: a lookup of 10 with 3 pending gives Balance 13, while any
                    // other bin gives 10.
                    if(StorageBin != null && StorageBin.Id == EditBinId)
                    _viewModel._bodyDataSource
                    .Where(y => y.Product.Id > 0)
                    .Select(x =>
                    {
                        x.Balance = x.GetBarcodeProductBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product) + x.PendingRaisedQty;
                        return x;
                    }).ToList();
                    else
                        _viewModel._bodyDataSource
                    .Where(y => y.Product.Id > 0)
                    .Select(x =>
                    {
                        x.Balance = x.GetBarcodeProductBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product);
                        return x;
                    }).ToList();
                }
            }
        }

        /// <summary>
        /// Asks each body row whose product id is above zero to reload its rate, MRP and discount
        /// rate; other rows are left unchanged.
        /// </summary>
        private void SetBodyValuesByChangeOfPriceList()
        {
            if (this._viewModel._bodyDataSource != null)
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
        /// Copies the nine address fields one by one, each setter raising its own notification.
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
        /// Copies the seven registration identifiers into the matching Branch* properties.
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
