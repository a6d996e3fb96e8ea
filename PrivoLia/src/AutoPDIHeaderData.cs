/*
 * Holds the header of the same document and pushes header changes into every body line in the view
 * model's _bodyDataSource. A new price list makes lines with a product reload their rate and
 * discount, and a new tax class makes them reload their tax rates. A new date does both, and each
 * reload restarts the body line's amount chain. Null assignments to the master-data properties are
 * swapped for empty instances. All of this runs inside FirePropertyChanged, which does nothing
 * unless a handler is subscribed to PropertyChanged.
 */
using TalleTor.Constants;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    public class AutoPDIHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Gives access to the body lines; the Date branch dereferences it without a null check.
        /// </summary>
        private AutoPDIViewModel _viewModel = null;
        /// <summary>
        /// Defaults to the current local date and time; body lookups compare EffectiveFrom values
        /// against this full value, time included.
        /// </summary>
        private System.DateTime date = System.DateTime.Now;

        private PartyMstData branch = new PartyMstData();
        private CommonMstData location = new CommonMstData();

        private CommonMstData vehicleModel = new CommonMstData();
        private CommonMstData color = new CommonMstData();

        private string jobcardNo = string.Empty;
        private long jobCardTransId = 0;
        private VehicleChassisData chassisNo = new VehicleChassisData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData taxclass = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        private PartyMstData party = new PartyMstData();

        private string remarks = string.Empty;

        private string lastVNo = string.Empty;

        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; this.FirePropertyChanged("LastVNo"); }
        }

        /// <summary>
        /// Plain auto-properties: unlike LastVNo, they raise no change notification.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }




        private CommonMstData storageBin = new CommonMstData();

        #region CTOR

        public AutoPDIHeaderData(AutoPDIViewModel viewModel)
        {
            this._viewModel = viewModel;
        }

        #endregion




        /// <summary>
        /// Not initialised, so it stays null until something subscribes; with no subscribers
        /// FirePropertyChanged returns early and none of the body refreshes below happen.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                // Null assignments are replaced by empty instances; the replacement re-enters this
                // method and raises a second notification.
                if (propertyName == "Branch")
                {
                    if (this.Branch == null)
                        this.Branch = new PartyMstData();
                }
                else if (propertyName == "Location")
                {
                    if (this.Location == null)
                        this.Location = new CommonMstData();
                }
                else if (propertyName == "StorageBin")
                {
                    if (this.StorageBin == null)
                        this.StorageBin = new CommonMstData();
                }
                else if (propertyName == "VehicleModel")
                {
                    if (this.VehicleModel == null)
                        this.VehicleModel = new CommonMstData();
                }
                else if (propertyName == "Color")
                {
                    if (this.Color == null)
                        this.Color = new CommonMstData();
                }
                else if (propertyName == "ChassisNo")
                {
                    if (this.ChassisNo == null)
                        this.ChassisNo = new VehicleChassisData();
                }
                else if (propertyName == "Executive")
                {
                    if (this.Executive == null)
                        this.Executive = new CommonMstData();
                }
                else if (propertyName == "Party")
                {
                    if (this.Party == null)
                        this.Party = new PartyMstData();
                }
                else if (propertyName == "PriceList")
                {
                    if (this.PriceList == null)
                        this.PriceList = new CommonMstData();

                    // PriceList is non-null here after the replacement above; rates reload only
                    // for lines whose product has a positive BaseData.Id, and each reload cascades
                    // through that line's amounts.
                    if (this.PriceList != null && this._viewModel != null && this._viewModel._bodyDataSource != null)
                    {
                        foreach (AutoPDIBodyData bodyData in this._viewModel._bodyDataSource)
                        {
                            if (bodyData.Product.BaseData.Id > 0)
                            {
                                bodyData.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                            }
                        }
                    }
                }
                else if (propertyName == "TaxClass")
                {
                    if (this.TaxClass == null)
                        this.TaxClass = new CommonMstData();

                    if (this.TaxClass != null && this._viewModel != null && this._viewModel._bodyDataSource != null)
                    {
                        // A tax class without a positive Id leaves the lines' current tax rates
                        // untouched.
                        if (this.TaxClass.Id > 0)
                        {
                            foreach (AutoPDIBodyData bodyData in this._viewModel._bodyDataSource)
                            {
                                if (bodyData.Product != null)
                                {
                                    if (bodyData.Product.BaseData.Id > 0)
                                    {
                                        bodyData.SetTaxRates();
                                    }
                                }
                            }
                        }
                    }
                }
                else if (propertyName == "Date")
                {
                    // Unlike the PriceList branch, a date change reloads rates and taxes for every
                    // line, including lines with no product chosen, but only when the price list
                    // or tax class has a positive Id.
                    if (this.PriceList != null && this.PriceList.Id > 0 && this._viewModel._bodyDataSource != null)
                    {
                        // Select is lazy; the ToList call is what runs the per-line refresh, and
                        // its result is discarded.
                        this._viewModel._bodyDataSource.Select(x =>
                        {
                            x.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                            return x;
                        }).ToList();
                    }

                    if (this.TaxClass != null && this.TaxClass.Id > 0 && this._viewModel._bodyDataSource != null)
                    {
                        this._viewModel._bodyDataSource.Select(x =>
                        {
                            x.SetTaxRates();
                            return x;
                        }).ToList();
                    }
                }
            }
        }

        public PartyMstData Branch
        {
            get { return branch; }
            set { this.branch = value; FirePropertyChanged("Branch"); }
        }

        public CommonMstData Location
        {
            get { return location; }
            set { this.location = value; FirePropertyChanged("Location"); }
        }

        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set { this.storageBin = value; FirePropertyChanged("StorageBin"); }
        }

        /// <summary>
        /// A date change raises only Date; DateAsyyyyMMdd, derived from it, gets no notification of
        /// its own.
        /// </summary>
        public System.DateTime Date
        {
            get { return this.date; }
            set { this.date = value; FirePropertyChanged("Date"); }
        }

        public string DateAsyyyyMMdd
        {
            get
            {
                // Fixed-width year-month-day text with a four-digit year and two-digit month and
                // day; the time part is dropped.
                return this.date.ToString("yyyy-MM-dd");
            }
        }

        public CommonMstData VehicleModel
        {
            get { return vehicleModel; }
            set { this.vehicleModel = value; FirePropertyChanged("VehicleModel"); }
        }

        public CommonMstData Color
        {
            get { return color; }
            set { this.color = value; FirePropertyChanged("Color"); }
        }

        public string JobcardNo
        {
            get { return this.jobcardNo; }
            set { this.jobcardNo = value; FirePropertyChanged("JobcardNo"); }
        }

        public VehicleChassisData ChassisNo
        {
            get { return chassisNo; }
            set { this.chassisNo = value; FirePropertyChanged("ChassisNo"); }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set { this.executive = value; FirePropertyChanged("Executive"); }
        }

        public CommonMstData TaxClass
        {
            get { return taxclass; }
            set { this.taxclass = value; FirePropertyChanged("TaxClass"); }
        }

        public CommonMstData PriceList
        {
            get { return priceList; }
            set { this.priceList = value; FirePropertyChanged("PriceList"); }
        }

        public PartyMstData Party
        {
            get { return party; }
            set { this.party = value; FirePropertyChanged("Party"); }
        }

        public string Remarks
        {
            get { return this.remarks; }
            set { this.remarks = value; FirePropertyChanged("Remarks"); }
        }

        public long JobcardTransId
        {
            get { return jobCardTransId; }
            set { this.jobCardTransId = value; FirePropertyChanged("JobcardTransId"); }
        }

    }
}
