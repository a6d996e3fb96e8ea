/*
 * Holds the header and summary state of a stock-transfer screen as bindable objects whose setters
 * raise PropertyChanged. ImportStockTransfersHeaderData does more than store values: its
 * notification routine reacts to chosen properties by replacing null selections with empty
 * CommonMstData objects, clearing a location or storage bin that has no parent selected, loading
 * branch address and registration fields through MasterPropertiesHelper, fetching an exchange rate
 * through ListHelper, and pushing balance, rate and footer updates into the body rows held by the
 * view model. These reactions run only while at least one handler is attached to PropertyChanged.
 * Several of them assign other properties, so one change can cascade through further
 * notifications. ImportStockTransfersSummaryData is a plain container of totals whose setters only
 * notify.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Linq;
using Newtonsoft.Json;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Header of one transfer: source and destination branch, location and storage bin, pricing and
    /// currency choices, transport details and voucher numbering, plus branch address and
    /// registration strings filled from master lookups.
    /// </summary>
    public class ImportStockTransfersHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Supplies exchange rates to the Currency and ExchangeRateType handlers.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// Owning view model. The handlers read its _bodyDataSource rows and call UpdateFooterData,
        /// so it must be non-null whenever a handler that touches body rows runs.
        /// </summary>
        ImportStockTransfersViewModel _viewModel;
        /// <summary>
        /// Looks up address and registration records by branch id for the Branch and ToBranch
        /// handlers.
        /// </summary>
        MasterPropertiesHelper _mph;

        /// <summary>
        /// Date, RefBillDate and LRDate start at the moment of construction, time of day included,
        /// not at midnight.
        /// </summary>
        DateTime date = DateTime.Now;
        DateTime refBillDate = DateTime.Now;
        /// <summary>
        /// Every CommonMstData selection starts as a non-null object, so handlers can read .Id
        /// before the user picks anything.
        /// </summary>
        PrivoLia.CommonMstData branch = new PrivoLia.CommonMstData();
        string branchAddress1 = string.Empty;
        string branchAddress2 = string.Empty;
        string branchCity = string.Empty;
        string branchPIN = string.Empty;
        string branchMobileNo = string.Empty;
        string branchOfficeNo = string.Empty;
        string branchResidenceNo = string.Empty;
        string branchContactPerson = string.Empty;
        string branchEmail = string.Empty;
        string branchPAN = string.Empty;
        string branchTIN = string.Empty;
        string branchGST = string.Empty;
        string branchCST = string.Empty;
        string branchLicenceNo = string.Empty;
        string branchCENo = string.Empty;
        string branchCEDivision = string.Empty;
        PrivoLia.CommonMstData toBranch = new PrivoLia.CommonMstData();
        PrivoLia.CommonMstData location = new PrivoLia.CommonMstData();
        PrivoLia.CommonMstData toLocation = new PrivoLia.CommonMstData();
        PrivoLia.CommonMstData priceList = new PrivoLia.CommonMstData();
        PrivoLia.CommonMstData voucherType = new PrivoLia.CommonMstData();
        PrivoLia.CommonMstData executive = new PrivoLia.CommonMstData();
        string refBillNo = string.Empty;
        string remarks = string.Empty;
        string broker = string.Empty;
        string waybill = string.Empty;
        string vehicle = string.Empty;
        string driver = string.Empty;
        PrivoLia.CommonMstData currency = new PrivoLia.CommonMstData();
        PrivoLia.CommonMstData exchangeRateType = new PrivoLia.CommonMstData();
        PrivoLia.CommonMstData storageBin = new PrivoLia.CommonMstData();
        PrivoLia.CommonMstData toStorageBin = new PrivoLia.CommonMstData();
        /// <summary>
        /// Starts at one and stays there until a Currency or ExchangeRateType change fetches a
        /// rate.
        /// </summary>
        decimal exchangeRate = decimal.One;
        int manualVoucher = 0;
        /// <summary>
        /// Backs the BulkImport property.
        /// </summary>
        int import = 0;
        string lastVNo = string.Empty;
        PrivoLia.CommonMstData costCentre = new PrivoLia.CommonMstData();
        PrivoLia.CommonMstData product = new PrivoLia.CommonMstData();
        string serialNo = string.Empty;
        string transactedUser = string.Empty;
        int getBarcodePurchaseRate = 0;
        PrivoLia.CommonMstData agent = new PrivoLia.CommonMstData();
        PrivoLia.CommonMstData transporter = new PrivoLia.CommonMstData();
        PrivoLia.CommonMstData division = new PrivoLia.CommonMstData();
        PrivoLia.CommonMstData reason = new PrivoLia.CommonMstData();
        string lrNo = string.Empty;
        DateTime lrDate = DateTime.Now;
        bool mvs = false;
        string voucherSeries = string.Empty;
        int voucherNo = 0;

        /// <summary>
        /// Creates its own helpers and keeps the view model reference. No lookups or notifications
        /// happen here, so the field initial values stand until the first setter call.
        /// </summary>
        public ImportStockTransfersHeaderData(ImportStockTransfersViewModel viewModel)
        {
            lh = new ListHelper();
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }

        public bool MVS
        {
            get { return mvs; }
            set
            {
                mvs = value;
                FirePropertyChanges("MVS");
            }
        }

        /// <summary>
        /// Auto-property with no notification and separate from VoucherSeries; bound views are not
        /// told when it changes.
        /// </summary>
        public string VoucherSeriesNo { get; set; }

        public PrivoLia.CommonMstData Reason
        {
            get { return reason; }
            set
            {
                reason = value;
                FirePropertyChanges("Reason");
            }
        }


        public PrivoLia.CommonMstData Division
        {
            get { return division; }
            set
            {
                division = value;
                FirePropertyChanges("Division");
            }
        }


        public PrivoLia.CommonMstData Agent
        {
            get { return agent; }
            set
            {
                agent = value;
                FirePropertyChanges("Agent");
            }
        }


        public PrivoLia.CommonMstData Transporter
        {
            get { return transporter; }
            set
            {
                transporter = value;
                FirePropertyChanges("Transporter");
            }
        }


        public DateTime LRDate
        {
            get { return lrDate; }
            set
            {
                lrDate = value;
                FirePropertyChanges("LRDate");
            }
        }

        /// <summary>
        /// Formats LRDate as a four-digit year, two-digit month and two-digit day joined by
        /// hyphens. It raises no notification of its own, so bindings to it are not refreshed when
        /// LRDate changes.
        /// </summary>
        public string LRDateAsyyyyMMdd
        {
            get
            {
                return lrDate.ToString("yyyy-MM-dd");
            }
        }


        public string LRNo
        {
            get { return lrNo; }
            set
            {
                lrNo = value;
                FirePropertyChanges("LRNo");
            }
        }


        public int GetBarcodePurchaseRate
        {
            get { return getBarcodePurchaseRate; }
            set
            {
                getBarcodePurchaseRate = value;
                FirePropertyChanges("GetBarcodePurchaseRate");
            }
        }


        public string TransactedUser
        {
            get { return transactedUser; }
            set
            {
                transactedUser = value;
                FirePropertyChanges("TransactedUser");
            }
        }

        public PrivoLia.CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanges("Product");
            }
        }

        public string SerialNo
        {
            get { return serialNo; }
            set
            {
                serialNo = value;
                FirePropertyChanges("SerialNo");
            }
        }

        public PrivoLia.CommonMstData CostCentre
        {
            get { return costCentre; }
            set
            {
                costCentre = value;
                FirePropertyChanges("CostCentre");
            }
        }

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
        /// Setter raises "BulkImport", a name no handler below reacts to, so it only informs
        /// listeners.
        /// </summary>
        public int BulkImport
        {
            get { return import; }
            set
            {
                import = value;
                FirePropertyChanges("BulkImport");
            }
        }

        public int ManualVoucher
        {
            get { return manualVoucher; }
            set
            {
                manualVoucher = value;
                FirePropertyChanges("ManualVoucher");
            }
        }

        /// <summary>
        /// Changing the bin refreshes body balances, because the balance lookup includes the bin
        /// id.
        /// </summary>
        public PrivoLia.CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanges("StorageBin");
            }
        }

        public PrivoLia.CommonMstData ToStorageBin
        {
            get { return toStorageBin; }
            set
            {
                toStorageBin = value;
                FirePropertyChanges("ToStorageBin");
            }
        }

        /// <summary>
        /// Setting this re-enters the notification routine, which re-raises Rate on priced body
        /// rows and refreshes the footer when the value is above zero.
        /// </summary>
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                FirePropertyChanges("ExchangeRate");
            }
        }

        /// <summary>
        /// Setting this triggers a new exchange-rate lookup that uses the current ExchangeRateType
        /// and Date.
        /// </summary>
        public PrivoLia.CommonMstData Currency
        {
            get { return currency; }
            set
            {
                currency = value;
                FirePropertyChanges("Currency");
            }
        }


        /// <summary>
        /// Setting this triggers the same lookup as Currency.
        /// </summary>
        public PrivoLia.CommonMstData ExchangeRateType
        {
            get { return exchangeRateType; }
            set
            {
                exchangeRateType = value;
                FirePropertyChanges("ExchangeRateType");
            }
        }


        public string Broker
        {
            get { return broker; }
            set
            {
                broker = value;
                FirePropertyChanges("Broker");
            }
        }

        public string Waybill
        {
            get { return waybill; }
            set
            {
                waybill = value;
                FirePropertyChanges("Waybill");
            }
        }


        public string Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }

        public string Driver
        {
            get { return driver; }
            set
            {
                driver = value;
                FirePropertyChanges("Driver");
            }
        }

        public string VoucherSeries
        {
            get { return voucherSeries; }
            set
            {
                voucherSeries = value;
                FirePropertyChanges("VoucherSeries");
            }
        }

        public int VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanges("VoucherNo");
            }
        }

        /// <summary>
        /// Besides notifying, a new Date re-prices body rows through the Date/PriceList handler.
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
        /// Same hyphenated year-month-day text as LRDateAsyyyyMMdd, with the same lack of its own
        /// notification.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Setting this reloads the branch address and registration fields and recomputes body
        /// balances.
        /// </summary>
        public PrivoLia.CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }


        /// <summary>
        /// Discarded when no branch is chosen; otherwise recomputes body balances.
        /// </summary>
        public PrivoLia.CommonMstData Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanges("Location");
            }
        }

        /// <summary>
        /// Setting this loads the destination branch's address into the same Branch* fields that
        /// Branch fills.
        /// </summary>
        public PrivoLia.CommonMstData ToBranch
        {
            get { return toBranch; }
            set
            {
                toBranch = value;
                FirePropertyChanges("ToBranch");
            }
        }


        /// <summary>
        /// The Branch* strings are filled by SetBranchAddressData and SetBranchRegistrationInfoData
        /// from whichever of Branch or ToBranch changed last.
        /// </summary>
        public string BranchAddress1
        {
            get { return branchAddress1; }
            set
            {
                branchAddress1 = value;
                FirePropertyChanges("BranchAddress1");
            }
        }

        public string BranchAddress2
        {
            get { return branchAddress2; }
            set
            {
                branchAddress2 = value;
                FirePropertyChanges("BranchAddress2");
            }
        }

        public string BranchCity
        {
            get { return branchCity; }
            set
            {
                branchCity = value;
                FirePropertyChanges("BranchCity");
            }
        }

        public string BranchMobileNo
        {
            get { return branchMobileNo; }
            set
            {
                branchMobileNo = value;
                FirePropertyChanges("BranchMobileNo");
            }
        }

        public string BranchPIN
        {
            get { return branchPIN; }
            set
            {
                branchPIN = value;
                FirePropertyChanges("BranchPIN");
            }
        }


        public string BranchOfficeNo
        {
            get { return branchOfficeNo; }
            set
            {
                branchOfficeNo = value;
                FirePropertyChanges("BranchOfficeNo");
            }
        }

        public string BranchResidenceNo
        {
            get { return branchResidenceNo; }
            set
            {
                branchResidenceNo = value;
                FirePropertyChanges("BranchResidenceNo");
            }
        }

        public string BranchContactPerson
        {
            get { return branchContactPerson; }
            set
            {
                branchContactPerson = value;
                FirePropertyChanges("BranchContactPerson");
            }
        }

        public string BranchEmail
        {
            get { return branchEmail; }
            set
            {
                branchEmail = value;
                FirePropertyChanges("BranchEmail");
            }
        }

        public string BranchPAN
        {
            get { return branchPAN; }
            set
            {
                branchPAN = value;
                FirePropertyChanges("BranchPAN");
            }
        }

        public string BranchTIN
        {
            get { return branchTIN; }
            set
            {
                branchTIN = value;
                FirePropertyChanges("BranchTIN");
            }
        }

        public string BranchGST
        {
            get { return branchGST; }
            set
            {
                branchGST = value;
                FirePropertyChanges("BranchGST");
            }
        }

        public string BranchCST
        {
            get { return branchCST; }
            set
            {
                branchCST = value;
                FirePropertyChanges("BranchCST");
            }
        }

        public string BranchLicenceNo
        {
            get { return branchLicenceNo; }
            set
            {
                branchLicenceNo = value;
                FirePropertyChanges("BranchLicenceNo");
            }
        }

        public string BranchCENo
        {
            get { return branchCENo; }
            set
            {
                branchCENo = value;
                FirePropertyChanges("BranchCENo");
            }
        }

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
        /// Discarded when no destination branch is chosen; no balances are recomputed.
        /// </summary>
        public PrivoLia.CommonMstData ToLocation
        {
            get { return toLocation; }
            set
            {
                toLocation = value;
                FirePropertyChanges("ToLocation");
            }
        }

        /// <summary>
        /// A new price list re-prices body rows the same way a new Date does.
        /// </summary>
        public PrivoLia.CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                FirePropertyChanges("PriceList");
            }
        }

        public PrivoLia.CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }

        public PrivoLia.CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }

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
        /// Hyphenated year-month-day text of RefBillDate, not refreshed by its own notification.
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
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }

        /// <summary>
        /// Subscribers are what enable the side effects in FirePropertyChanges; with none attached,
        /// setters only store values.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged and then runs a side effect chosen by property name. Nothing
        /// happens when no handler is attached or the name is null or empty, so the null
        /// replacement, lookups and body updates below depend on an active binding. Many branches
        /// assign a property, which calls back into this method for that name before the outer
        /// branch continues.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // Listeners are told first, so they see the raw new value, possibly null,
                    // before any replacement below.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Branch")
                    {
                        // A null Branch is replaced by an empty object. That assignment re-enters
                        // this method for Branch, which refreshes balances and address data, and
                        // the rest of this block then repeats the same work for the new object.
                        if (Branch == null)
                        {                            
                            Branch = new PrivoLia.CommonMstData();
                        }

                        if (Branch != null)
                        {
                            // Uses the fields directly: the current location and storage bin are
                            // kept while the branch changes, and each body row's balance is
                            // recomputed with them.
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                        }

                        // Address and registration for the new branch id feed the Branch* strings;
                        // the two setter helpers read members of these results directly.
                        AccountAddressData addressData = _mph.GetMstAddressDataByGivenId(Branch.Id);
                        AccountRegistrationInfoData registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Branch.Id);

                        SetBranchAddressData(addressData);
                        SetBranchRegistrationInfoData(registrationInfoData);
                    }

                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new PrivoLia.CommonMstData();
                        }

                        // A location needs a branch: with branch id 0, a chosen location with id
                        // above 0 is discarded. Setting null re-enters this method, whose null
                        // check turns it into a fresh object, so Location ends this block
                        // non-null.
                        if (Branch.Id == 0)
                        {
                            if (Location.Id > 0)
                            {
                                Location = null;
                            }
                        }

                        // After the clearing above, Location holds an object again, so balances
                        // are recomputed for the current branch and location.
                        if (Location != null)
                        {
                            SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                        }
                    }

                    else if (propertyName == "ToBranch")
                    {
                        if (ToBranch == null)
                        {                            
                            ToBranch = new PrivoLia.CommonMstData();
                        }

                        // Writes the destination branch's address and registration into the same
                        // Branch* properties the Branch handler fills, replacing the source
                        // branch's values until Branch changes again.
                        AccountAddressData addressData = _mph.GetMstAddressDataByGivenId(toBranch.Id);
                        AccountRegistrationInfoData registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(toBranch.Id);

                        SetBranchAddressData(addressData);
                        SetBranchRegistrationInfoData(registrationInfoData);
                    }

                    else if (propertyName == "ToLocation")
                    {
                        if (ToLocation == null)
                        {
                            ToLocation = new PrivoLia.CommonMstData();
                        }

                        // Same parent rule as Location. No balances are refreshed here because
                        // body balances are read only from the source branch, location and bin.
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
                        // Runs for Date changes as well, so a null PriceList is also replaced when
                        // only the date moved.
                        if (PriceList == null)
                        {                            
                            PriceList = new PrivoLia.CommonMstData();
                        }

                        // _bodyDataSource may be null before any rows exist; then only the null
                        // replacement happens.
                        if (_viewModel._bodyDataSource != null)
                        {
                            foreach (ImportStockTransfersBodyData dt in _viewModel._bodyDataSource)
                            {
                                if (dt.Product.Id > 0)
                                {
                                    dt.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                }
                            }
                        }
                    }

                    else if (propertyName == "VoucherType")
                    {
                        // This block and the following six only swap a null value for an empty
                        // object, so bindings and later .Id reads do not meet null.
                        if (VoucherType == null)
                        {
                            VoucherType = new PrivoLia.CommonMstData();
                        }                       
                    }

                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new PrivoLia.CommonMstData();
                        }
                    }

                    else if (propertyName == "CostCentre")
                    {
                        if (CostCentre == null)
                        {
                            CostCentre = new PrivoLia.CommonMstData();
                        }
                    }

                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new PrivoLia.CommonMstData();
                        }
                    }

                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            Transporter = new PrivoLia.CommonMstData();
                        }
                    }

                    else if (propertyName == "Division")
                    {
                        if (Division == null)
                        {
                            Division = new PrivoLia.CommonMstData();
                        }
                    }

                    else if (propertyName == "Reason")
                    {
                        if (Reason == null)
                        {
                            Reason = new PrivoLia.CommonMstData();
                        }
                    }

                    else if (propertyName == "Currency")
                    {
                        // Currency and ExchangeRateType both recompute the rate from the pair of
                        // ids and Date. The assignment to ExchangeRate re-enters this method under
                        // ExchangeRate and may re-price the rows.
                        if (Currency == null)
                        {
                            Currency = new PrivoLia.CommonMstData();
                        }

                        // Reads ExchangeRateType.Id, which holds an object from its field
                        // initializer or from the replacement in the ExchangeRateType branch.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }

                    else if (propertyName == "ExchangeRateType")
                    {
                        if (ExchangeRateType == null)
                        {
                            ExchangeRateType = new PrivoLia.CommonMstData();
                        }

                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }

                    else if (propertyName == "StorageBin")
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new PrivoLia.CommonMstData();
                        }

                        // A bin belongs to a location: with location id 0, a chosen bin is
                        // cleared, and the re-entrant call replaces the null with a fresh object
                        // before the refresh below.
                        if (Location.Id == 0)
                        {
                            if (StorageBin.Id > 0)
                            {
                                StorageBin = null;
                            }
                        }

                        // Refreshes balances unconditionally, because
                        // SetBodyProductBalanceByChangeOfBranchOrLocation reads StorageBin.Id
                        // itself rather than taking it as a parameter.
                        SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                    }

                    else if (propertyName == "ToStorageBin")
                    {
                        if (ToStorageBin == null)
                        {
                            ToStorageBin = new PrivoLia.CommonMstData();
                        }

                        // Same parent rule for the destination bin; like ToLocation, it triggers
                        // no balance refresh.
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
                        // A rate of zero or below, or no body rows, skips the refresh. Example:
                        // with three rows that have products, one of them with Qty 0, Rate is
                        // re-raised on two rows and then the footer is recalculated once.
                        if (ExchangeRate > 0 && _viewModel._bodyDataSource != null)
                        {
                            // Select is lazy; ToList forces it to run so each matching row raises
                            // Rate, and the resulting list is discarded.
                            _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.Qty > 0).Select(y => 
                            {
                                y.FirePropertyChanges("Rate");
                                return y;
                            }).ToList();

                            // Called after all rows have re-raised Rate, so the footer totals are
                            // computed once from the updated rows.
                            _viewModel.UpdateFooterData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes Balance for every body row with a product id above 0, using the given branch
        /// and location plus the current StorageBin id. Rows without a product keep their old
        /// balance, and nothing happens when the view model has no rows.
        /// </summary>
        private void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            if (_viewModel._bodyDataSource != null)
            {
                // The Select/ToList pair exists only to run the assignment on each row; the list
                // it builds is thrown away.
                _viewModel._bodyDataSource.Where(y => y.Product.Id > 0)
                    .Select(x =>
                    {
                        x.Balance = x.GetBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product.Id);

                        return x;
                    })
                    .ToList();
            }
        }

        /// <summary>
        /// Assigns the address members to the Branch* properties one by one, so each of the nine
        /// assignments raises its own notification.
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
        /// Seven registration members are assigned, each raising its own notification; none of
        /// these names triggers further side effects.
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

    /// <summary>
    /// Class for data transform between UI and Database for Import Stock Transfers.
    /// </summary>
    public class ImportStockTransfersSummaryData : INotifyPropertyChanged
    {
        /// <summary>
        /// All totals start at zero and change only through the setters; the class holds no
        /// calculation, so whoever updates the footer must set each value.
        /// </summary>
        decimal qty = decimal.Zero;
        decimal gross = decimal.Zero;
        decimal grossInCC = decimal.Zero;
        string lastVNo = string.Empty;
        decimal unitWeight = decimal.Zero;
        decimal totalWeight = decimal.Zero;

        int rowCount = 0;

        /// <summary>
        /// Ratio, discount, tax and net totals follow the same pattern: stored as given, then
        /// announced.
        /// </summary>
        decimal ratioWithVAT = decimal.Zero;
        decimal ratioWithoutVAT = decimal.Zero;
        decimal disc = decimal.Zero;
        decimal vat = decimal.Zero;
        decimal cst = decimal.Zero;
        decimal net = decimal.Zero;

        public ImportStockTransfersSummaryData()
        {
        }

        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanges("Disc");
            }
        }

        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanges("Net");
            }
        }

        public decimal CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanges("CST");
            }
        }

        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanges("VAT");
            }
        }

        public decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set
            {
                ratioWithVAT = value;
                FirePropertyChanges("RatioWithVAT");
            }
        }

        public decimal RatioWithoutVAT
        {
            get { return ratioWithoutVAT; }
            set
            {
                ratioWithoutVAT = value;
                FirePropertyChanges("RatioWithoutVAT");
            }
        }

        public int RowCount
        {
            get { return rowCount; }
            set
            {
                rowCount = value;
                FirePropertyChanges("RowCount");
            }
        }

        public decimal UnitWeight
        {
            get { return unitWeight; }
            set
            {
                unitWeight = value;
                FirePropertyChanges("UnitWeight");
            }
        }

        public decimal TotalWeight
        {
            get { return totalWeight; }
            set
            {
                totalWeight = value;
                FirePropertyChanges("TotalWeight");
            }
        }

        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }

        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanges("Gross");
            }
        }

        public decimal GrossInCC
        {
            get { return grossInCC; }
            set
            {
                grossInCC = value;
                FirePropertyChanges("GrossInCC");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Same guard as the header: without listeners or with an empty name nothing is raised, and
        /// unlike the header no side effects follow.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
