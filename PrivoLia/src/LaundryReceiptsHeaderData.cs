 /*
  * Holds the header fields of a laundry receipt as bindable properties and keeps the receipt's
  * body rows in step with them. Each notifying setter stores its value and calls
  * FirePropertyChanged. That method first notifies listeners. Then, by property name, it either
  * swaps a null master-data value for a fresh empty object or pushes the change into the rows held
  * in the view model's _bodyDataSource. A change of Date, PriceList or TaxClass makes those rows
  * reload rates or tax rates, so the row collection should be filled before such changes are
  * expected to reprice anything.
  */
 using System;
using System.ComponentModel;
using TalleTor.Helpers;
using TalleTor.Constants;




namespace PrivoLia
{
    public class LaundryReceiptsHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Used only by the constructor, to read the server date.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// Owning view model; FirePropertyChanged reads its _bodyDataSource in the TaxClass, Date
        /// and PriceList branches to reach the body rows.
        /// </summary>
        LaundryReceiptsViewModel _viewModel;
        /// <summary>
        /// Starts at the local clock time, but the constructor overwrites it with the server date.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Master-data fields start as empty objects rather than null, so members such as
        /// TaxClass.Id and PriceList.Id can be read at once; FirePropertyChanged restores an empty
        /// object when a null is assigned later.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData room = new CommonMstData();
        private CommonMstData taxClass = new CommonMstData();
        /// <summary>
        /// Text fields start empty rather than null.
        /// </summary>
        private string name = string.Empty;
        private string remarks = string.Empty;
        private string lastVNo = string.Empty;
        private CommonMstData roomType = new CommonMstData();
        private bool inclusive = false;
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData location = new CommonMstData();
        private string checkInDate = string.Empty;
        private string checkInTime = string.Empty;
        private CommonMstData agent = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        private CommonMstData voucherType = new CommonMstData();
        private PartyMstData customerAccount = new PartyMstData();
        private PartyMstData incomeAccount = new PartyMstData();
        private PartyMstData roundoffAccount = new PartyMstData();
        private CommonMstData storageBin = new CommonMstData();
        private string refKOTBillNo = string.Empty;
        private CommonMstData currency = new CommonMstData();
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;

        /// <summary>
        /// Writes the server date into the field rather than through Date, so no notification is
        /// raised and no body-row repricing runs during construction.
        /// </summary>
        public LaundryReceiptsHeaderData(LaundryReceiptsViewModel viewModel)
        {
            _viewModel = viewModel;
            lh = new ListHelper();
            date  = lh.GetServerDate();
        }

        /// <summary>
        /// Broker, Waybill, Vehicle and Driver are plain text; their notifications trigger no
        /// follow-up work in FirePropertyChanged.
        /// </summary>
        public string Broker
        {
            get { return broker; }
            set { broker = value;
            FirePropertyChanged("Broker");
            }
        }

        public string Waybill
        {
            get { return waybill; }
            set
            {
                waybill = value;
                FirePropertyChanged("Waybill");
            }
        }

        public string Vehicle
        {
            get { return vehicle; }
            set { vehicle = value;
            FirePropertyChanged("Vehicle");
            }
        }

        public string Driver
        {
            get { return driver; }
            set { driver = value;
            FirePropertyChanged("Driver");
            }
        }


        /// <summary>
        /// Assigning null here is undone by FirePropertyChanged, which replaces it with an empty
        /// CommonMstData, but only while PropertyChanged has at least one subscriber.
        /// </summary>
        public CommonMstData Currency
        {
            get { return currency; }
            set {
                currency = value;
                FirePropertyChanged("Currency");
            }
        }

        public string RefKOTBillNo
        {
            get { return refKOTBillNo; }
            set { refKOTBillNo = value;
            FirePropertyChanged("RefKOTBillNo");
            }
        }

        /// <summary>
        /// RoundoffAccount, IncomeAccount and CustomerAccount are PartyMstData rather than
        /// CommonMstData, and each is null-guarded in FirePropertyChanged like the other
        /// master-data properties.
        /// </summary>
        public PartyMstData RoundoffAccount
        {
            get { return roundoffAccount; }
            set {
                roundoffAccount = value;
                FirePropertyChanged("RoundoffAccount");
            }
        }


        public PartyMstData IncomeAccount
        {
            get { return incomeAccount; }
            set { incomeAccount = value;
            FirePropertyChanged("IncomeAccount");
            }
        }

        public PartyMstData CustomerAccount
        {
            get { return customerAccount; }
            set { customerAccount = value;
            FirePropertyChanged("CustomerAccount");
            }
        }


        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set { voucherType = value;
            FirePropertyChanged("VoucherType");
            }
        }

        public CommonMstData Transporter
        {
            get { return transporter; }
            set { transporter = value;
            FirePropertyChanged("Transporter");
            }
        }

        public CommonMstData Agent
        {
            get { return agent; }
            set { agent = value;
            FirePropertyChanged("Agent");
            }
        }
        /// <summary>
        /// Check-in date and time are kept as free text, with no parsing or validation in this
        /// class.
        /// </summary>
        public string CheckInDate
        {
            get { return checkInDate; }
            set { checkInDate = value;
            FirePropertyChanged("CheckInDate");
            }
        }

        public string CheckInTime
        {
            get { return checkInTime; }
            set { checkInTime = value;
                FirePropertyChanged("CheckInTime");
            }
        }

        public CommonMstData Location
        {
            get { return location; }
            set { location = value;
                FirePropertyChanged("Location");
            }
        }

        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set {
                storageBin = value;
                FirePropertyChanged("StorageBin");
            }
        }

        /// <summary>
        /// Assigning a price list reprices every body row that has a product with a positive Id;
        /// see the PriceList branch of FirePropertyChanged.
        /// </summary>
        public CommonMstData PriceList
        {
            get { return priceList; }
            set {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }

        /// <summary>
        /// Only raises a notification; toggling it does not reprice or re-tax rows in this class.
        /// </summary>
        public bool Inclusive
        {
            get { return inclusive; }
            set { inclusive = value;
            FirePropertyChanged("Inclusive");
            }
        }

       

        public CommonMstData RoomType
        {
            get { return roomType; }
            set { roomType = value;
            FirePropertyChanged("RoomType");
            }
        }


        /// <summary>
        /// Changing the date can re-derive prices and tax rates on the body rows; see the Date
        /// branch of FirePropertyChanged.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set {
                date = value;
                FirePropertyChanged("Date");

            }
        }
        /// <summary>
        /// These three are auto-properties, so assigning them raises no PropertyChanged event and
        /// triggers no follow-up work.
        /// </summary>
        public string VoucherSeries { get; set;}
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }


        /// <summary>
        /// Assigning a tax class with a positive Id re-applies tax rates to every body row whose
        /// product has a positive Id.
        /// </summary>
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set {
                taxClass = value;
                FirePropertyChanged("TaxClass");
            }
        }

        /// <summary>
        /// Both string forms are computed from date on each read and raise no notification of their
        /// own when Date changes, so a view bound only to them is not told to refresh.
        /// </summary>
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
                return date.ToString("dd-MM-yyyy");
            }

        }

        /// <summary>
        /// Branch, Executive and Room are each replaced by an empty object if set to null while
        /// listeners are attached.
        /// </summary>
        public PartyMstData Branch
        {
            get { return branch; }
            set {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }

        public CommonMstData Room
        {
            get { return room; }
            set {
                room = value;
                FirePropertyChanged("Room");
            }
        }
       

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value;
            FirePropertyChanged("Remarks");
            }
        }


        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value;
            FirePropertyChanged("LastVNo");
            }
        }

        public string Name
        {
            get { return name; }
            set { name = value;
            FirePropertyChanged("Name");
            }
        }

        /// <summary>
        /// Raised before any follow-up work, so a listener sees the assigned value, even a null,
        /// before FirePropertyChanged replaces it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Central hook for every notifying setter: it raises PropertyChanged, then runs
        /// per-property follow-up work. All of that follow-up sits inside the subscriber check, so
        /// with no listeners nulls are stored as they are and rows are not repriced or re-taxed.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Null guard: assigning the replacement goes back through the setter, which
                    // re-enters this method and raises a second notification that carries the
                    // empty object.
                    if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Room")
                    {
                        if (Room == null)
                        {
                            Room = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            Transporter = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CustomerAccount")
                    {
                        if (CustomerAccount == null)
                        {
                            CustomerAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "IncomeAccount")
                    {
                        if (IncomeAccount == null)
                        {
                            IncomeAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                    }
                    else if (propertyName == "RoundoffAccount")
                    {
                        if (RoundoffAccount == null)
                        {
                            RoundoffAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("StorageBin"))
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TaxClass")
                    {
                        // A null tax class is replaced first; the assignment re-enters this method
                        // and runs this same branch with the empty object before control returns
                        // here.
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }
                        if (TaxClass != null)
                        {
                            if (_viewModel._bodyDataSource != null)
                            {
                                // Only a real tax class (Id above zero) re-taxes rows, and only
                                // rows whose product has a positive Id, so rows still waiting for
                                // a product are left unchanged.
                                if (TaxClass.Id > 0)
                                {
                                    foreach (LaundryReceiptsBodyData d1 in _viewModel._bodyDataSource)
                                    {
                                        if (d1.Product != null && d1.Product.BaseData.Id > 0)
                                        {
                                            d1.SetTaxRates();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName == "RoomType")
                    {
                        if (RoomType == null)
                        {
                            RoomType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Date")
                    {
                        // A new date can change which rates apply, so when a price list is chosen
                        // (Id above zero), every row with a product reloads its rate, MRP and
                        // discount rate.
                        if (PriceList != null)
                        {
                            if (PriceList.Id > 0)
                            {
                                if (_viewModel._bodyDataSource != null)
                                {
                                    foreach (LaundryReceiptsBodyData d1 in _viewModel._bodyDataSource)
                                    {
                                        if (d1.Product.BaseData.Id > 0)
                                        {
                                            d1.SetRateMRPAndDiscRateByChangeOfProductOrUnit();

                                        }
                                    }
                                }
                            }
                        }

                        // Tax rates are re-applied under the same conditions as in the TaxClass
                        // branch; this step runs after the repricing above.
                        if (TaxClass != null)
                        {
                            if (TaxClass.Id > 0)
                            {
                                if (_viewModel._bodyDataSource != null)
                                {
                                    foreach (LaundryReceiptsBodyData d1 in _viewModel._bodyDataSource)
                                    {
                                        if (d1.Product != null && d1.Product.BaseData.Id > 0)
                                        {
                                            d1.SetTaxRates();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        // Unlike the Date branch, rows are repriced here even when PriceList.Id is
                        // zero, as long as the price list is non-null. When a null is replaced,
                        // the re-entrant call from the assignment reprices the rows, and this call
                        // then reprices them again.
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                        if (PriceList != null)
                        {
                            if (_viewModel._bodyDataSource != null)
                            {
                                foreach (LaundryReceiptsBodyData d1 in _viewModel._bodyDataSource)
                                {
                                    if (d1.Product.BaseData.Id > 0)
                                    {
                                        d1.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                        
                                    }
                                }
                            }
                        }
                    }
                }
            }
            }
    }

}
