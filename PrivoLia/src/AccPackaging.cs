/*
 * Holds the editable state of a packaging voucher: one header object with numbering, dates,
 * master-data selections, quantities and transport details, and row objects for each item line.
 * Both classes raise PropertyChanged from their notifying setters through a helper that, after
 * notifying, swaps a null master-data reference for an empty CommonMstData. On a row, assigning
 * Product fills the code, description, group, base unit and HSN. Assigning Qty recomputes FinalQty
 * and, unless the row is the footer, asks the owning AccPackagingViewModel to refresh its footer.
 */
namespace PrivoLia
{
    /// <summary>
    /// Header of the voucher; every master-data property starts as an empty CommonMstData instead
    /// of null, and the setters keep it that way.
    /// </summary>
    public class AccPackagingHeaderData : System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// The no-op default handler means PropertyChanged is non-null from construction, so the
        /// null check in FirePropertyChanges passes even when nothing has subscribed.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = (c, g) => { };
        public AccPackagingHeaderData()
        {
            // The server date replaces the DateTime.Now field initializer; it is written to the
            // field directly, so no Date notification is raised during construction.
            var date = new TalleTor.Helpers.ListHelper().GetServerDate();
            this.date = date;
        }
        public int ManualVoucher
        {
            get => manualVoucher;
            set
            {
                manualVoucher = value;
                FirePropertyChanges("ManualVoucher");
            }
        }
        public string VoucherSeries
        {
            get => voucherSeries;
            set
            {
                voucherSeries = value;
                FirePropertyChanges("VoucherSeries");
            }
        }
        public int VoucherNo
        {
            get => voucherNo;
            set
            {
                voucherNo = value;
                FirePropertyChanges("VoucherNo");
            }
        }

        /// <summary>
        /// Plain auto-property: unlike its neighbours it raises no PropertyChanged, so bindings do
        /// not see changes made to it in code.
        /// </summary>
        public string VoucherSeriesNo { get; set; }

        public string LastVNo
        {
            get => lastVNo;
            set
            {
                lastVNo = value;
                FirePropertyChanges("LastVNo");
            }
        }

        public System.DateTime Date
        {
            get => date;
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }
        /// <summary>
        /// Computed from the date field with a literal dash pattern (four-digit year, month, day);
        /// it has no notification of its own and is only refreshed when a binding re-reads it.
        /// </summary>
        public string DateAsString => date.ToString("yyyy-MM-dd");

        /// <summary>
        /// Same date in day-month-year order with dashes; like DateAsString it is not announced
        /// when Date changes.
        /// </summary>
        public string DateAsddMMyyyy => date.ToString("dd-MM-yyyy");

        /// <summary>
        /// Assigning null here ends up as an empty CommonMstData, because FirePropertyChanges
        /// replaces it after notifying.
        /// </summary>
        public PrivoLia.CommonMstData Branch
        {
            get => branch;
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }

        public PrivoLia.CommonMstData Location
        {
            get => location;
            set
            {
                location = value;
                FirePropertyChanges("Location");
            }
        }

        public PrivoLia.CommonMstData StorageBin
        {
            get => storageBin;
            set
            {
                storageBin = value;
                FirePropertyChanges("StorageBin");
            }
        }
        public PrivoLia.CommonMstData WastageBin
        {
            get => wastageBin;
            set
            {
                wastageBin = value;
                FirePropertyChanges("WastageBin");
            }
        }

        public PrivoLia.CommonMstData Currency
        {
            get => currency;
            set
            {
                currency = value;
                FirePropertyChanges("Currency");
            }
        }

        /// <summary>
        /// Defaults to 1 through its field initializer, so an untouched header converts amounts
        /// unchanged.
        /// </summary>
        public decimal ExchangeRate
        {
            get => exchangeRate;
            set
            {
                exchangeRate = value;
                FirePropertyChanges("ExchangeRate");
            }
        }

        public PrivoLia.CommonMstData Product
        {
            get => product;
            set
            {
                product = value;
                FirePropertyChanges("Product");
            }
        }

        /// <summary>
        /// On the header, Qty and WastageQty are plain stored values; nothing in this class derives
        /// one from the other.
        /// </summary>
        public decimal Qty
        {
            get => qty;
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }

        public decimal WastageQty
        {
            get => wastageQty;
            set
            {
                wastageQty = value;
                FirePropertyChanges("WastageQty");
            }
        }

        public PrivoLia.CommonMstData VoucherType
        {
            get => voucherType;
            set
            {
                voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }

        public PrivoLia.CommonMstData Executive
        {
            get => executive;
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }

        public PrivoLia.CommonMstData CostCentre
        {
            get => costCentre;
            set
            {
                costCentre = value;
                FirePropertyChanges("CostCentre");
            }
        }

        public string RefBillNo
        {
            get => refBillNo;
            set
            {
                refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }

        public System.DateTime RefBillDate
        {
            get => refBillDate;
            set
            {
                refBillDate = value;
                FirePropertyChanges("RefBillDate");
            }
        }
        /// <summary>
        /// Uses the same yyyy-MM-dd pattern as DateAsString; RefBillDate defaults to the time the
        /// object is created.
        /// </summary>
        public string RefBillDateAsString => refBillDate.ToString("yyyy-MM-dd");

        public string Remarks
        {
            get => remarks;
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }

        public string Broker
        {
            get => broker;
            set
            {
                broker = value;
                FirePropertyChanges("Broker");
            }
        }

        public string Waybill
        {
            get => waybill;
            set
            {
                waybill = value;
                FirePropertyChanges("Waybill");
            }
        }

        public string Vehicle
        {
            get => vehicle;
            set
            {
                vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }

        public string Driver
        {
            get => driver;
            set
            {
                driver = value;
                FirePropertyChanges("Driver");
            }
        }

        /// <summary>
        /// Backing fields; strings start empty and master-data references start as fresh instances,
        /// so consumers can read names and ids without null checks.
        /// </summary>
        private string lastVNo = string.Empty;
        /// <summary>
        /// Overwritten in the constructor by the server date.
        /// </summary>
        private System.DateTime date = System.DateTime.Now;
        private PrivoLia.CommonMstData branch = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData location = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData storageBin = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData wastageBin = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData currency = new PrivoLia.CommonMstData();
        private decimal exchangeRate = 1;
        private PrivoLia.CommonMstData product = new PrivoLia.CommonMstData();
        private decimal qty = 0;
        private decimal wastageQty = 0;
        private PrivoLia.CommonMstData voucherType = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData executive = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData costCentre = new PrivoLia.CommonMstData();
        private string refBillNo = string.Empty;
        private System.DateTime refBillDate = System.DateTime.Now;
        private string remarks = string.Empty;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private int voucherNo = 0;
        private string voucherSeries = string.Empty;
        private int manualVoucher = 0;

        /// <summary>
        /// Raises PropertyChanged for the given name, then repairs a null master-data property by
        /// assigning a new empty instance through its own setter.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before the null repair. Setting Branch = null
                    // therefore produces two "Branch" notifications: one while the value is null,
                    // then a re-entrant one after the setter stores the empty instance. The nested
                    // call sees a non-null value and stops.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

                    // Only these nine names get the null repair; the string names must match the
                    // setters' arguments exactly, or the repair is silently skipped.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "StorageBin")
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "WastageBin")
                    {
                        if (WastageBin == null)
                        {
                            WastageBin = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Product")
                    {
                        if (Product == null)
                        {
                            Product = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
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
                }
            }
        }
    }

    /// <summary>
    /// One line item of the voucher; holds the owning view model so that quantity edits can update
    /// the footer totals.
    /// </summary>
    public class AccPackagingBodyData : System.ComponentModel.INotifyPropertyChanged
    {

        private PrivoLia.CommonMstData product = new PrivoLia.CommonMstData();
        private PrivoLia.CommonMstData unit = new PrivoLia.CommonMstData();
        private string code = string.Empty;
        private string description = string.Empty;
        private string hSN = string.Empty;
        private string barcodeNumber = string.Empty;
        private string skuCode = string.Empty;
        private string eanCode = string.Empty;
        private string pluCode = string.Empty;
        private string consignmentNo = string.Empty;
        private string partNo2 = string.Empty;
        private string styleNo = string.Empty;
        /// <summary>
        /// Starts at the session's default date rather than the current time.
        /// </summary>
        private System.DateTime expiryDate = TalleTor.Constants.LoginUserSession._defaultDate;
        private decimal qty = 0;
        private decimal packagQty = 0;
        private decimal finalQty = 0;
        private string lineInfo = string.Empty;
        private string narration = string.Empty;
        private decimal mrp = 0;
        private decimal pRate = 0;
        private decimal salesRate = 0;
        private int rNo = 0;

        /// <summary>
        /// Public field, not a property, so it raises no notification. A row with it set does not
        /// call UpdateFooterData when its Qty changes.
        /// </summary>
        public bool isFooter = false;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = (c, g) => { };

        /// <summary>
        /// Required for non-footer rows: a Qty change calls UpdateFooterData on it, which throws if
        /// the row was built with a null view model.
        /// </summary>
        private AccPackagingViewModel _viewModel;

        /// <summary>
        /// Created per row and used only when Product is assigned, to look up the base unit and HSN
        /// by product id.
        /// </summary>
        private PrivoLia.MasterPropertiesHelper _mph;

        /// <summary>
        /// Rows can only be built with a view model reference; the helper is created here so every
        /// row has its own instance.
        /// </summary>
        public AccPackagingBodyData(AccPackagingViewModel viewModel) 
        {
            _mph = new PrivoLia.MasterPropertiesHelper();
            _viewModel = viewModel;
        }

        public string ProductGroup
        {
            get => productGroup;
            set
            {
                productGroup = value;
                FirePropertyChanged("ProductGroup");
            }
        }

        /// <summary>
        /// Assigning a product cascades through FirePropertyChanged into Code, Description,
        /// ProductGroup, Unit and HSN, each raising its own notification.
        /// </summary>
        public PrivoLia.CommonMstData Product
        {
            get => product;
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }
        public PrivoLia.CommonMstData Unit
        {
            get => unit;
            set
            {
                unit = value;
                FirePropertyChanged("Unit");
            }
        }
        public string Code
        {
            get => code;
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
        }
        public string Description
        {
            get => description;
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }
        public string HSN
        {
            get => hSN;
            set
            {
                hSN = value;
                FirePropertyChanged("HSN");
            }
        }
        public string BarcodeNumber
        {
            get => barcodeNumber;
            set
            {
                barcodeNumber = value;
                FirePropertyChanged("BarcodeNumber");
            }
        }
        public string SKUCode
        {
            get => skuCode;
            set
            {
                skuCode = value;
                FirePropertyChanged("SKUCode");
            }
        }
        public string EANCode
        {
            get => eanCode;
            set
            {
                eanCode = value;
                FirePropertyChanged("EANCode");
            }
        }
        public string PLUCode
        {
            get => pluCode;
            set
            {
                pluCode = value;
                FirePropertyChanged("PLUCode");
            }
        }
        public string ConsignmentNo
        {
            get => consignmentNo;
            set
            {
                consignmentNo = value;
                FirePropertyChanged("ConsignmentNo");
            }
        }
        public string PartNo2
        {
            get => partNo2;
            set
            {
                partNo2 = value;
                FirePropertyChanged("PartNo2");
            }
        }
        public string StyleNo
        {
            get => styleNo;
            set
            {
                styleNo = value;
                FirePropertyChanged("StyleNo");
            }
        }
        public System.DateTime ExpiryDate
        {
            get => expiryDate;
            set
            {
                expiryDate = value;
                FirePropertyChanged("ExpiryDate");
            }
        }
        /// <summary>
        /// ExpiryDateAsString and ExpiryDateAsyyyyMMdd yield the same text; the other two reorder
        /// day, month and year, all with dash separators.
        /// </summary>
        public string ExpiryDateAsString => expiryDate.ToString("yyyy-MM-dd");
        public string ExpiryDateAsddMMyyyy => expiryDate.ToString("dd-MM-yyyy");
        public string ExpiryDateAsMMddyyyy => expiryDate.ToString("MM-dd-yyyy");
        public string ExpiryDateAsyyyyMMdd => expiryDate.ToString("yyyy-MM-dd");

        public decimal Qty
        {
            get => qty;
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        /// <summary>
        /// Changing PackagQty alone does not recompute FinalQty; only a Qty assignment does, so set
        /// PackagQty before Qty.
        /// </summary>
        public decimal PackagQty
        {
            get => packagQty;
            set
            {
                packagQty = value;
                FirePropertyChanged("PackagQty");
            }
        }

        /// <summary>
        /// Can be set directly, but the next Qty assignment overwrites it with Qty times PackagQty.
        /// </summary>
        public decimal FinalQty
        {
            get => finalQty;
            set
            {
                finalQty = value;
                FirePropertyChanged("FinalQty");
            }
        }

        public string LineInfo
        {
            get => lineInfo;
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }
        public string Narration
        {
            get => narration;
            set
            {
                narration = value;
                FirePropertyChanged("Narration");
            }
        }
        public decimal MRP
        {
            get => mrp;
            set
            {
                mrp = value;
                FirePropertyChanged("MRP");
            }
        }
        public decimal PRate
        {
            get => pRate;
            set
            {
                pRate = value;
                FirePropertyChanged("PRate");
            }
        }

        public decimal SalesRate
        {
            get => salesRate;
            set
            {
                salesRate = value;
                FirePropertyChanged("SalesRate");
            }
        }

        public int RNo
        {
            get => rNo;
            set
            {
                rNo = value;
                FirePropertyChanged("RNo");
            }
        }

        /// <summary>
        /// Public so callers can raise a notification by name; it also carries the row's side
        /// effects for Product, Unit and Qty.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Notification goes out first, so listeners of "Product" or "Qty" see the new
                    // value before the dependent fields are updated.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("Product"))
                    {
                        // A null product is replaced with an empty one. The nested call then runs
                        // the lookup below, and this outer call runs it once more.
                        if (Product == null)
                        {
                            Product = new PrivoLia.CommonMstData();
                        }

                        // Always true at this point, because of the replacement just above.
                        if (Product != null)
                        {
                            Code = Product.Code;
                            Description = Product.Description;

                            // Reads the product's group name, so the product must carry a Group
                            // object.
                            ProductGroup = Product.Group.Name;

                            // The lookup result is used without a null check; Unit and HSN come
                            // from it rather than from the product itself.
                            PrivoLia.MstBaseUnitData mstBaseUnitData = this._mph.GetMstBaseUnitDataByGivenId(Product.Id);

                            // This assignment goes through the Unit branch below, so a null base
                            // unit becomes an empty CommonMstData.
                            Unit = mstBaseUnitData.BaseUnit;

                            HSN = mstBaseUnitData.HSN;
                        }
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        if (Unit == null)
                        {
                            Unit = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Qty"))
                    {
                        // Uses the backing fields. For example, Qty 3 with PackagQty 12 gives
                        // FinalQty 36; with PackagQty still 0 the result is 0.
                        FinalQty = this.qty * packagQty;
                        // Runs after FinalQty is updated, so the view model sees the new final
                        // quantity when it recalculates.
                        if(!isFooter) this._viewModel.UpdateFooterData();
                    }
                };
            }
        }

        /// <summary>
        /// Backs ProductGroup; it is filled from the product's group name whenever Product is
        /// assigned.
        /// </summary>
        private string productGroup = string.Empty;
    }
}
