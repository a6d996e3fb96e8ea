/*
 * Holds the header fields of a production inventory voucher as bindable properties and keeps the
 * values that depend on them in step. Each setter, except the one for VoucherSeriesNo, stores its
 * value and calls FirePropertyChanges. That method raises PropertyChanged and then runs a
 * follow-up chosen by the property name: it replaces a null master entry with an empty
 * CommonMstData, reloads branch details, recomputes the exchange rate, or pushes balance, rate and
 * price-list changes into the body rows of the view model given to the constructor. Follow-ups
 * often assign other properties, or their own, so one assignment can set off a chain of nested
 * notifications.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    public class ProductionFENTAZAInventoryHeaderData : INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Each date field reads the clock on its own when the object is built, so all three start
        /// at the current date and time, not midnight, and may differ by a few ticks.
        /// </summary>
        private DateTime asAtDate = DateTime.Now;
        private DateTime date = DateTime.Now;
        private DateTime refBillDate = DateTime.Now;

        /// <summary>
        /// Assigning AsAtDate raises only "AsAtDate" and has no follow-up; AsAtDateAsString is not
        /// notified.
        /// </summary>
        public DateTime AsAtDate
        {
            get { return asAtDate; }
            set
            {
                asAtDate = value;
                FirePropertyChanges("AsAtDate");
            }
        }

        /// <summary>
        /// A new Date makes the handler refresh every body row's price-list values and look up the
        /// exchange rate again for that date.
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
        /// Four-digit year first, then two-digit month and day, joined by hyphens. Being computed,
        /// it raises no notification of its own, so bindings see a new value only when they read it
        /// again.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Same parts as DateAsString, but day first and year last.
        /// </summary>
        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }

        /// <summary>
        /// Master selections start as empty CommonMstData objects rather than null, and for most of
        /// them the change handler puts an empty one back when null is assigned, so callers can
        /// usually read .Id directly.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        /// <summary>
        /// Assigning a branch makes the handler load that branch's address and registration details
        /// into the Branch* text properties below.
        /// </summary>
        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }

        private CommonMstData account = new CommonMstData();
        public CommonMstData Account
        {
            get { return account; }
            set
            {
                account = value;
                FirePropertyChanges("Account");
            }
        }

        private CommonMstData contraAccount = new CommonMstData();
        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set
            {
                contraAccount = value;
                FirePropertyChanges("ContraAccount");
            }
        }

        /// <summary>
        /// The Branch* text fields are overwritten from the branch master each time Branch changes,
        /// so a value typed in by hand lasts only until the next branch assignment.
        /// </summary>
        private string branchAddress1 = string.Empty;
        public string BranchAddress1
        {
            get { return branchAddress1; }
            set
            {
                branchAddress1 = value;
                FirePropertyChanges("BranchAddress1");
            }
        }

        private string branchAddress2 = string.Empty;
        public string BranchAddress2
        {
            get { return branchAddress2; }
            set
            {
                branchAddress2 = value;
                FirePropertyChanges("BranchAddress2");
            }
        }

        private string branchCity = string.Empty;
        public string BranchCity
        {
            get { return branchCity; }
            set
            {
                branchCity = value;
                FirePropertyChanges("BranchCity");
            }
        }

        private string branchPIN = string.Empty;
        public string BranchPIN
        {
            get { return branchPIN; }
            set
            {
                branchPIN = value;
                FirePropertyChanges("BranchPIN");
            }
        }

        private string branchMobileNo = string.Empty;
        public string BranchMobileNo
        {
            get { return branchMobileNo; }
            set
            {
                branchMobileNo = value;
                FirePropertyChanges("BranchMobileNo");
            }
        }

        private string branchOfficeNo = string.Empty;
        public string BranchOfficeNo
        {
            get { return branchOfficeNo; }
            set
            {
                branchOfficeNo = value;
                FirePropertyChanges("BranchOfficeNo");
            }
        }

        private string branchResidenceNo = string.Empty;
        public string BranchResidenceNo
        {
            get { return branchResidenceNo; }
            set
            {
                branchResidenceNo = value;
                FirePropertyChanges("BranchResidenceNo");
            }
        }

        private string branchContactPerson = string.Empty;
        public string BranchContactPerson
        {
            get { return branchContactPerson; }
            set
            {
                branchContactPerson = value;
                FirePropertyChanges("BranchContactPerson");
            }
        }

        private string branchEmail = string.Empty;
        public string BranchEmail
        {
            get { return branchEmail; }
            set
            {
                branchEmail = value;
                FirePropertyChanges("BranchEmail");
            }
        }

        private string branchPAN = string.Empty;
        public string BranchPAN
        {
            get { return branchPAN; }
            set
            {
                branchPAN = value;
                FirePropertyChanges("BranchPAN");
            }
        }

        private string branchTIN = string.Empty;
        public string BranchTIN
        {
            get { return branchTIN; }
            set
            {
                branchTIN = value;
                FirePropertyChanges("BranchTIN");
            }
        }

        private string branchGST = string.Empty;
        public string BranchGST
        {
            get { return branchGST; }
            set
            {
                branchGST = value;
                FirePropertyChanges("BranchGST");
            }
        }

        private string branchCST = string.Empty;
        public string BranchCST
        {
            get { return branchCST; }
            set
            {
                branchCST = value;
                FirePropertyChanges("BranchCST");
            }
        }

        private string branchLicenceNo = string.Empty;
        public string BranchLicenceNo
        {
            get { return branchLicenceNo; }
            set
            {
                branchLicenceNo = value;
                FirePropertyChanges("BranchLicenceNo");
            }
        }

        private string branchCENo = string.Empty;
        public string BranchCENo
        {
            get { return branchCENo; }
            set
            {
                branchCENo = value;
                FirePropertyChanges("BranchCENo");
            }
        }

        private string branchCEDivision = string.Empty;
        public string BranchCEDivision
        {
            get { return branchCEDivision; }
            set
            {
                branchCEDivision = value;
                FirePropertyChanges("BranchCEDivision");
            }
        }

        /// <summary>
        /// A location only stays set under a chosen branch: while Branch.Id is 0, a location with a
        /// positive Id is dropped and replaced by an empty entry.
        /// </summary>
        private CommonMstData location = new CommonMstData();
        public CommonMstData Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanges("Location");
            }
        }

        /// <summary>
        /// A new price list makes every body row that has a product recompute its rate, MRP and
        /// discount.
        /// </summary>
        private CommonMstData priceList = new CommonMstData();
        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                FirePropertyChanges("PriceList");
            }
        }

        private CommonMstData voucherType = new CommonMstData();
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }

        private CommonMstData executive = new CommonMstData();
        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }

        private string refBillNo = string.Empty;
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
        /// RefBillDate has no follow-up, and RefBillDateAsString is not notified when it changes.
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
        /// Same year-first hyphenated format as DateAsString.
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
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }

        private string broker = string.Empty;
        // Transport Details
        public string Broker
        {
            get { return broker; }
            set
            {
                broker = value;
                FirePropertyChanges("Broker");
            }
        }

        private string waybill = string.Empty;
        public string Waybill
        {
            get { return waybill; }
            set
            {
                waybill = value;
                FirePropertyChanges("Waybill");
            }
        }

        private string vehicle = string.Empty;
        public string Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }

        private string driver = string.Empty;
        public string Driver
        {
            get { return driver; }
            set
            {
                driver = value;
                FirePropertyChanges("Driver");
            }
        }
        // Transport Details

        private CommonMstData currency = new CommonMstData();
        //Currency And Exchange Rate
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
        /// Changing either Currency or ExchangeRateType recomputes ExchangeRate from both Ids
        /// together with Date.
        /// </summary>
        private CommonMstData exchangeRateType = new CommonMstData();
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
        /// A bin only stays set under a chosen location. A bin with a positive Id also triggers a
        /// balance recalculation on every body row.
        /// </summary>
        private CommonMstData storageBin = new CommonMstData();
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanges("StorageBin");
            }
        }

        /// <summary>
        /// Starts at 1, and the handler turns an assigned 0 back into 1, so after its follow-up the
        /// rate is never zero.
        /// </summary>
        private decimal exchangeRate = decimal.One;
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                FirePropertyChanges("ExchangeRate");
            }
        }
        // Currency And Exchange Rate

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

        private int import = 0;
        public int Import
        {
            get { return import; }
            set
            {
                import = value;
                FirePropertyChanges("Import");
            }
        }

        private string lastVNo = string.Empty;
        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanges("LastVNo");
            }
        }

        /// <summary>
        /// Null is replaced with a new BarcodePolicyMstData, so readers can rely on an instance
        /// being present.
        /// </summary>
        private BarcodePolicyMstData barcodePolicyData = new BarcodePolicyMstData();
        public BarcodePolicyMstData BarcodePolicyData
        {
            get { return barcodePolicyData; }
            set
            {
                barcodePolicyData = value;
                FirePropertyChanges("BarcodePolicyData");
            }
        }

        /// <summary>
        /// _viewModel supplies the body rows (_bodyDataSource) and the footer refresh used by the
        /// StorageBin, Date, PriceList and ExchangeRate handlers. _mph serves the branch lookups
        /// and lh the exchange-rate lookups. All three are assigned only in the constructor.
        /// </summary>
        private ProductionFENTAZAInventoryViewModel _viewModel;
        private MasterPropertiesHelper _mph;
        private ListHelper lh;

        private CommonMstData costCentre = new CommonMstData();
        public CommonMstData CostCentre
        {
            get { return costCentre; }
            set
            {
                costCentre = value;
                FirePropertyChanges("CostCentre");
            }
        }

        /// <summary>
        /// Product, like the serial number and user fields below, has no follow-up, so an assigned
        /// null stays null.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        public CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanges("Product");
            }
        }

        private string serialNo = string.Empty;
        public string SerialNo
        {
            get { return serialNo; }
            set
            {
                serialNo = value;
                FirePropertyChanges("SerialNo");
            }
        }

        private string transactedUser = string.Empty;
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
        /// The destination fields only get their null replaced; unlike Location and StorageBin,
        /// they are not checked against the destination branch or location.
        /// </summary>
        private CommonMstData toBranch = new CommonMstData();
        public CommonMstData ToBranch
        {
            get { return toBranch; }
            set
            {
                toBranch = value;
                FirePropertyChanges("ToBranch");
            }
        }

        private CommonMstData toLocation = new CommonMstData();
        public CommonMstData ToLocation
        {
            get { return toLocation; }
            set
            {
                toLocation = value;
                FirePropertyChanges("ToLocation");
            }
        }

        private CommonMstData toStorageBin = new CommonMstData();
        public CommonMstData ToStorageBin
        {
            get { return toStorageBin; }
            set
            {
                toStorageBin = value;
                FirePropertyChanges("ToStorageBin");
            }
        }

        private string voucherSeries = string.Empty;
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set
            {
                voucherSeries = value;
                FirePropertyChanges("VoucherSeries");
            }
        }

        private int voucherNo = 0;
        public int VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanges("VoucherNo");
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Field initializers write the backing fields directly, so no change handler runs while
        /// the object is built. The helpers must exist before any setter is used, because the
        /// Branch, Currency, ExchangeRateType and Date handlers call them.
        /// </summary>
        public ProductionFENTAZAInventoryHeaderData(ProductionFENTAZAInventoryViewModel viewModel)
        {
            this._viewModel = viewModel;
            this.lh = new ListHelper();
            this._mph = new MasterPropertiesHelper();
        }
        #endregion

        #region FirePropertyChanges

        /// <summary>
        /// Plain auto-property: unlike the others it raises no change notification and has no
        /// follow-up.
        /// </summary>
        public string VoucherSeriesNo { get; set; }

        /// <summary>
        /// Starting with an empty handler keeps the event non-null even with no subscribers, so it
        /// can always be raised.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Listeners are notified before the follow-up runs, so they first see the raw assigned
        /// value. For example, Account = null raises "Account" with a null value. The follow-up
        /// then assigns a new CommonMstData, which re-enters here, raises "Account" again, finds a
        /// non-null value and ends the chain.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                // A null or empty name raises nothing and runs no follow-up.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Branch")
                    {
                        // Assigning the replacement re-enters this method for "Branch", which
                        // loads details for the empty entry. The outer call then continues and
                        // loads them a second time.
                        if (this.Branch == null)
                        {
                            this.Branch = new CommonMstData();
                        }

                        // All lookups use the current branch Id. The copies below assign each
                        // Branch* property, and each of those raises its own notification.
                        AccountAddressData addressData = this._mph.GetMstAddressDataByGivenId(this.Branch.Id);
                        AccountRegistrationInfoData registrationInfoData = this._mph.GetMstRegistrationInfoDataByGivenId(this.Branch.Id);
                        AccountBankInfoData bankInfoData = this._mph.GetMstBankInfoDataByGivenId(this.Branch.Id);

                        SetBranchAddressData(addressData);
                        SetBranchRegistrationInfoData(registrationInfoData);
                    }
                    else if (propertyName == "Location")
                    {
                        // The empty entry assigned here re-enters with "Location"; because it is
                        // not null, it then goes through the branch check in the else part.
                        if (this.Location == null)
                        {
                            this.Location = new CommonMstData();
                        }
                        else
                        {
                            // With no branch chosen (Branch.Id 0), a location with a positive Id
                            // is set to null. That re-enters with "Location", and the null case
                            // installs an empty entry.
                            if (this.Branch.Id == 0)
                            {
                                if (this.Location.Id > 0)
                                {
                                    this.Location = null;
                                }
                            }
                        }
                    }
                    else if (propertyName == "Account")
                    {
                        // Account, ContraAccount, VoucherType, Executive and CostCentre get only
                        // this null replacement and no other follow-up.
                        if (this.Account == null)
                        {
                            this.Account = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (this.ContraAccount == null)
                        {
                            this.ContraAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (this.VoucherType == null)
                        {
                            this.VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        if (this.Currency == null)
                        {
                            this.Currency = new CommonMstData();
                        }

                        // The rate is recomputed from the current currency, rate type and Date.
                        // Assigning ExchangeRate runs its own follow-up, which refreshes row rates
                        // and the footer.
                        this.ExchangeRate = this.lh.GetExchangeRate(this.Currency.Id, this.ExchangeRateType.Id, this.Date);
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        if (this.ExchangeRateType == null)
                        {
                            this.ExchangeRateType = new CommonMstData();
                        }

                        // The same lookup as for Currency, so the rate follows whichever of the
                        // two keys changed last.
                        this.ExchangeRate = this.lh.GetExchangeRate(this.Currency.Id, this.ExchangeRateType.Id, this.Date);
                    }
                    else if (propertyName.Equals("StorageBin"))
                    {
                        if (this.StorageBin == null)
                        {
                            this.StorageBin = new CommonMstData();
                        }
                        else
                        {
                            // The same rule as for Location, one level down: with no location
                            // (Location.Id 0), a bin with a positive Id is dropped and becomes an
                            // empty entry through the null case.
                            if (this.Location.Id == 0)
                            {
                                if (this.StorageBin.Id > 0)
                                {
                                    this.StorageBin = null;
                                }
                            }
                        }


                        // Checked again because the lines above may have replaced the bin. Only a
                        // bin that is still set, with a positive Id, triggers the balance refresh.
                        if (this.StorageBin != null)
                        {
                            if(this.StorageBin.Id > 0)
                            {
                                foreach (ProductionFENTAZAInventoryBodyData item in this._viewModel._bodyDataSource)
                                {
                                    // Each row's Balance is recalculated for the current branch,
                                    // location and bin. Rows are not filtered by product here,
                                    // unlike the price-list and rate refreshes.
                                    item.Balance = item.GetBalanceByBranchAndLocation(this.Branch.Id, this.Location.Id, this.StorageBin.Id, item.Product);
                                }
                            }
                        }
                    }

                    else if (propertyName == "Executive")
                    {
                        if (this.Executive == null)
                        {
                            this.Executive = new CommonMstData();
                        }
                    }

                    else if (propertyName == "CostCentre")
                    {
                        if (this.CostCentre == null)
                        {
                            this.CostCentre = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Date" || propertyName == "PriceList")
                    {
                        if (this.PriceList == null)
                        {
                            this.PriceList = new CommonMstData();
                        }

                        if (this.PriceList != null)
                        {
                            SetBodyValuesByChangeOfPriceList();
                        }

                        // Only a date change recomputes the rate, because rates are looked up per
                        // date; a price-list change leaves the rate as it is.
                        if (propertyName == "Date")
                        {
                            this.ExchangeRate = this.lh.GetExchangeRate(this.Currency.Id, this.ExchangeRateType.Id, this.Date);
                        }
                    }

                    else if (propertyName == "BarcodePolicyData")
                    {
                        // Keeps BarcodePolicyData non-null in the same way the master fields are.
                        if (this.BarcodePolicyData == null)
                        {
                            this.BarcodePolicyData = new BarcodePolicyMstData();
                        }
                    }
                    else if (propertyName == "ExchangeRate")
                    {
                        // A zero rate becomes 1. That assignment re-enters, refreshes the rows and
                        // footer, and the outer call refreshes them again because the rate is now
                        // positive. A negative rate skips the refresh.
                        if (this.ExchangeRate == decimal.Zero)
                        {
                            this.ExchangeRate = decimal.One;
                        }

                        if (this.ExchangeRate > decimal.Zero)
                        {
                            // Raising "Rate" on each row that has a product (Id > 0) and a
                            // positive Qty lets those rows re-evaluate against the new rate. The
                            // final ToList only forces the lazy Select to run, and its result is
                            // discarded.
                            this._viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.Qty > decimal.Zero).ToList().Select(y => { y.FirePropertyChanges("Rate"); return y; }).ToList();

                            // Footer totals are rebuilt only after the affected rows have been
                            // notified.
                            this._viewModel.UpdateFooterData();
                        }
                    }
                    else if(propertyName == "ToBranch")
                    {
                        if(this.ToBranch == null)
                        {
                            this.ToBranch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ToLocation")
                    {
                        if (this.ToLocation == null)
                        {
                            this.ToLocation = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ToStorageBin")
                    {
                        if (this.ToStorageBin == null)
                        {
                            this.ToStorageBin = new CommonMstData();
                        }
                    }
                }
            }
        }
        #endregion

        #region SetBodyProductBalanceByChangeOfBranchOrLocation Method
        private void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            if (this._viewModel._bodyDataSource != null)
            {
                if (branchId > 0 && locationId > 0)
                {
                    this._viewModel._bodyDataSource.Where(y => y.Product.Id > 0).ToList().Select(x => { x.Balance = x.GetBalanceByBranchAndLocation(branchId, locationId, this.StorageBin.Id, x.Product); return x; }).ToList();
                }
            }   
        }
        #endregion

        #region SetBodyValuesByChangeOfPriceList methods

        /// <summary>
        /// Asks every row with a product to recompute its rate, MRP and discount; rows with
        /// Product.Id 0 are skipped, and a null row source does nothing.
        /// </summary>
        private void SetBodyValuesByChangeOfPriceList()
        {
            if (this._viewModel._bodyDataSource != null)
            {
                foreach (ProductionFENTAZAInventoryBodyData item in this._viewModel._bodyDataSource)
                {
                    if (item.Product.Id > 0)
                    {
                        item.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                }
            }
        }
        #endregion

        #region SetBranchAddressData methods

        /// <summary>
        /// Copies the address fields one by one, and each assignment raises its own notification. A
        /// null addressData throws a NullReferenceException at the first read.
        /// </summary>
        private void SetBranchAddressData(AccountAddressData addressData)
        {
            this.BranchAddress1 = addressData.Address1;
            this.BranchAddress2 = addressData.Address2;
            this.BranchCity = addressData.City;
            this.BranchMobileNo = addressData.MobileNo;
            this.BranchPIN = addressData.PIN;
            this.BranchOfficeNo = addressData.OfficeNo;
            this.BranchResidenceNo = addressData.ResidenceNo;
            this.BranchContactPerson = addressData.ContactPerson;
            this.BranchEmail = addressData.Email;
        }

        /// <summary>
        /// Copies the registration fields in the same way; a null registrationInfoData throws at
        /// the first read.
        /// </summary>
        private void SetBranchRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            this.BranchPAN = registrationInfoData.PAN;
            this.BranchTIN = registrationInfoData.TIN;
            this.BranchGST = registrationInfoData.GST;
            this.BranchCST = registrationInfoData.CST;
            this.BranchLicenceNo = registrationInfoData.LicenceNo;
            this.BranchCENo = registrationInfoData.CENo;
            this.BranchCEDivision = registrationInfoData.CEDivision;
        }
        #endregion

    }
}
