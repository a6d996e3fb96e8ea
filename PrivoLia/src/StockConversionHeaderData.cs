/*
 * Holds the header fields of a stock conversion entry and raises PropertyChanged when most of them
 * are set. After it notifies listeners, FirePropertyChanged also cleans up and cascades: it
 * replaces a null reference with an empty object, clears a location or storage bin whose parent
 * selection is empty, and makes the owning view model's input and output rows recalculate their
 * rates or balances. All of this follow-up work happens only while at least one PropertyChanged
 * subscriber is attached.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    public class StockConversionHeaderData : INotifyPropertyChanged
    {
        #region local variable
        /// <summary>
        /// The constructor overwrites this with the server date, so the local clock value is only a
        /// field initializer.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Reference fields start as empty objects so that Id checks such as Branch.Id == 0 never
        /// start from null, and the change handler puts an empty object back when a bound control
        /// assigns null.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        private CommonMstData location = new CommonMstData();
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData inputPriceList = new CommonMstData();
        private CommonMstData outputPriceList = new CommonMstData();
        string lastVNo = string.Empty;
        string remarks = string.Empty;
        ConversionProcessMstData conversionProcess = new ConversionProcessMstData();
        decimal inputQty = 0;
        CommonMstData executive = new CommonMstData();

        Int32 manualVoucher = 0;
        String transactedUser = String.Empty;
        CommonMstData currency = new CommonMstData();
        BarcodePolicyMstData barcodePolicyData = new BarcodePolicyMstData();
        Boolean reqQtyValid = false;
        Decimal diff = 0;
        /// <summary>
        /// Compared with StorageBin.Id during balance recalculation: when they match, each row's
        /// PendingRaisedQty is added back onto its balance.
        /// </summary>
        Int64 editBinId = 0;
        String serialNo = String.Empty;
        CommonMstData product = new CommonMstData();
        String oPserialNo = String.Empty;
        CommonMstData oPproduct = new CommonMstData();
        /// <summary>
        /// Starts at the session's shared default date rather than a real expiry.
        /// </summary>
        DateTime expiryDate = LoginUserSession._defaultDate;
        String consignmentNo = String.Empty;
        Boolean fillPRateAndSalesRate = false;
        #endregion
        #region property

        public bool FillPRateAndSalesRate
        {
            get { return fillPRateAndSalesRate; }
            set { fillPRateAndSalesRate = value; FirePropertyChanged("FillPRateAndSalesRate"); }
        }

        public String ConsignmentNo
        {
            get { return consignmentNo; }
            set { consignmentNo = value; FirePropertyChanged("ConsignmentNo"); }
        }

        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; FirePropertyChanged("ExpiryDate"); }
        }

        public CommonMstData OPproduct
        {
            get { return oPproduct; }
            set { oPproduct = value; FirePropertyChanged("OPproduct"); }
        }

        public string OPserialNo
        {
            get { return oPserialNo; }
            set { oPserialNo = value; FirePropertyChanged("OPserialNo"); }
        }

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

        public Int64 EditBinId
        {
            get { return editBinId; }
            set { editBinId = value; FirePropertyChanged("EditBinId"); }
        }

        public Decimal Diff
        {
            get { return diff; }
            set { diff = value; FirePropertyChanged("Diff"); }
        }

        public Boolean ReqQtyValid
        {
            get { return reqQtyValid; }
            set { reqQtyValid = value; FirePropertyChanged("ReqQtyValid"); }
        }

        public BarcodePolicyMstData BarcodePolicyData
        {
            get { return barcodePolicyData; }
            set { barcodePolicyData = value; FirePropertyChanged("BarcodePolicyData"); }
        }

        public CommonMstData Currency
        {
            get { return currency; }
            set { currency = value; FirePropertyChanged("Currency"); }
        }

        public string TransactedUser
        {
            get { return transactedUser; }
            set { transactedUser = value; FirePropertyChanged("TransactedUser"); }
        }

        /// <summary>
        /// These three voucher properties are auto-properties that raise no change notification, so
        /// a bound control does not refresh when code sets them.
        /// </summary>
        public string VoucherSeries { get; set; }

        public Int32 VoucherNo { get; set; }

        public string VoucherSeriesNo { get; set; }

        public Int32 ManualVoucher
        {
            get { return manualVoucher; }
            set { manualVoucher = value; FirePropertyChanged("ManualVoucher"); }
        }
        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }

        /// <summary>
        /// This and DateAsString return the same yyyy-MM-dd text. None of the formatted date
        /// properties raise a notification when Date changes, so bindings to them keep their old
        /// value until something re-reads them.
        /// </summary>
        public String DateAsyyyyMMdd
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        public string DateAsddMMyyyy
        {
            get
            {
                // Day-first form of the same date, using the same digits as the other formats in a
                // different order.
                return date.ToString("dd-MM-yyyy");
            }
        }

        public string DateAsMMddyyyy
        {
            get
            {
                return date.ToString("MM-dd-yyyy");
            }
        }

        public CommonMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
        }
        public CommonMstData Location
        {
            get { return location; }
            set { location = value; FirePropertyChanged("Location"); }
        }
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set { storageBin = value; FirePropertyChanged("StorageBin"); }
        }
        public CommonMstData InputPriceList
        {
            get { return inputPriceList; }
            set { inputPriceList = value; FirePropertyChanged("InputPriceList"); }
        }
        public CommonMstData OutputPriceList
        {
            get { return outputPriceList; }
            set { outputPriceList = value; FirePropertyChanged("OutputPriceList"); }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }
        public ConversionProcessMstData ConversionProcess
        {
            get { return conversionProcess; }
            set { conversionProcess = value; FirePropertyChanged("ConversionProcess"); }
        }
        public decimal InputQty
        {
            get { return inputQty; }
            set { inputQty = value; FirePropertyChanged("InputQty"); }
        }
        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }
        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanged("LastVNo"); }
        }

        #endregion

        #region construction
        /// <summary>
        /// Gives the handler access to the input and output row collections it walks when price
        /// lists or the storage bin change.
        /// </summary>
        private StockConversionViewModel _viewModel;
        private PrivoLia.MasterPropertiesHelper _mph;
        public StockConversionHeaderData(StockConversionViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new PrivoLia.MasterPropertiesHelper();
            // No handler can be subscribed yet, so this assignment raises nothing and triggers
            // none of the cascades in FirePropertyChanged.
            Date = new TalleTor.Helpers.ListHelper().GetServerDate();
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the notification first and then runs per-property follow-up keyed by the literal
        /// property name. A new property needs its string here to get null replacement or cascades.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscriber, the whole method is skipped, including the null replacement, so
            // a null assigned before binding stays null.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners receive this event while the value may still be null. When the
                    // handler then replaces the null, they receive a second event carrying the
                    // empty object.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            // Assigning through the property re-enters this method with "Branch".
                            // The value is no longer null, so that second pass only notifies and
                            // stops. Changing Branch does not itself clear Location.
                            Branch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }

                        // A location is kept only under a chosen branch. Trace: Branch.Id 0 and
                        // Location.Id 7 set Location to null, the re-entrant call swaps in an
                        // empty object with Id 0, and the check then passes without further
                        // change.
                        if (Branch.Id == 0)
                        {
                            if (Location.Id > 0)
                            {
                                Location = null;
                            }
                        }
                    }
                    else if (propertyName == "InputPriceList")
                    {
                        if (InputPriceList == null)
                        {
                            InputPriceList = new CommonMstData();
                        }

                        // Each input row that has a product recalculates its rate against the new
                        // header price list. Rows whose Product.Id is 0 are skipped.
                        if (InputPriceList != null && _viewModel._inputDataSource != null)
                        {
                            foreach (StockConversionInputData BP in _viewModel._inputDataSource)
                            {
                                if (BP.Product.Id > 0)
                                {
                                    BP.SetRateByChangeOfHeaderDateOrHeaderInputPriceListOrInputProduct();
                                }
                            }
                        }
                    }
                    else if (propertyName == "OutputPriceList")
                    {
                        if (OutputPriceList == null)
                        {
                            OutputPriceList = new CommonMstData();
                        }

                        // Mirrors the input case for output rows, using the output price list and
                        // the output rate method.
                        if (OutputPriceList != null && _viewModel._outputDataSource != null)
                        {
                            foreach (StockConversionOutputData CI in _viewModel._outputDataSource)
                            {
                                if (CI.Product.Id > 0)
                                {
                                    CI.SetRateByChangeOfHeaderDateOrHeaderOutputPriceListOrOutputProduct();
                                }
                            }
                        }
                    }

                    else if (propertyName.Equals("ConversionProcess"))
                    {
                        // Keeps ConversionProcess non-null so code reading its members after a
                        // cleared selection does not dereference null.
                        if (ConversionProcess == null)
                        {
                            ConversionProcess = new ConversionProcessMstData();
                        }
                    }
                    else if (propertyName.Equals("StorageBin"))
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }

                        // A bin is kept only under a chosen location. Trace: Location.Id 0 and
                        // StorageBin.Id 4 set StorageBin to null, which re-enters and replaces it
                        // with an empty bin.
                        if (Location.Id == 0)
                        {
                            if (StorageBin.Id > 0)
                            {
                                StorageBin = null;
                            }
                        }

                        // Runs on every StorageBin change, including each re-entrant pass. In the
                        // trace above, the recalculation therefore runs more than once, every time
                        // with bin 0. It uses the branch and location fields as they stand at that
                        // moment.
                        SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                    }

                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "BarcodePolicyData")
                    {
                        if (BarcodePolicyData == null)
                        {
                            BarcodePolicyData = new BarcodePolicyMstData();
                        }
                    }
                    else if (propertyName == "Product")
                    {
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }
                    else if (propertyName == "OPproduct")
                    {
                        if (OPproduct == null)
                        {
                            OPproduct = new CommonMstData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the on-hand balance of each input row that has a product, for the given branch
        /// and location and the current StorageBin.
        /// </summary>
        private void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            if (_viewModel._inputDataSource != null)
            {
                // When the bin equals EditBinId, PendingRaisedQty is added to the looked-up
                // balance; otherwise the raw balance is used. For example, a lookup of 10 with a
                // pending quantity of 3 gives 13 in the first case and 10 in the second. Select is
                // used only for its assignment side effect, and ToList forces it to run, because
                // without ToList the lazy query would never execute and no balance would change.
                if (StorageBin != null && StorageBin.Id == EditBinId)
                    _viewModel._inputDataSource.Where(y => y.Product.Id > 0).Select(x => { x.Balance = x.GetBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product) + x.PendingRaisedQty; return x; }).ToList();
                else
                    _viewModel._inputDataSource.Where(y => y.Product.Id > 0).Select(x => { x.Balance = x.GetBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product); return x; }).ToList();

            }
        }

    }
}
