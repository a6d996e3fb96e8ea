/*
 * Holds the header of a physical stock check voucher as bindable properties. These cover
 * master-data selections (branch, location, party, accounts, price lists, product attributes),
 * voucher numbering, dates and running totals. Nearly every setter stores its value and then calls
 * FirePropertyChanges, which raises PropertyChanged. For most master-data properties it also swaps
 * a null value for an empty instance by assigning the property again. Setting Party recomputes
 * DueDate from Date, a Location with a positive Id is cleared while Branch.BaseData.Id is 0, and
 * setting PriceList makes each body row in the owning view model recalculate. These side effects
 * run only once something has subscribed to PropertyChanged.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.ComponentModel;


namespace PrivoLia
{
    /// <summary>
    /// Header state shared by the stock check screen; the body rows are held by the view model
    /// passed in, not here.
    /// </summary>
    public class PhysicalStockCheckHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model; FirePropertyChanges reads its _physicalStockDataSource when PriceList
        /// changes, so it must be non-null by the time PriceList is set with a listener attached.
        /// </summary>
        PhysicalStockCheckViewModel _viewModel;
        /// <summary>
        /// Backing fields for the master-data selections; the constructor fills each through its
        /// property, except unit, which is assigned directly because no Unit property exists.
        /// </summary>
        PartyMstData branch;
        CommonMstData location;
        ItemMstData product;
        PartyMstData party;
        SizeSetMstDataNew sizeSetNew;
        PartyMstData contraAccount;
        PartyMstData vatAccount;
        PartyMstData roundoffAccount;
        CommonMstData taxClass;
        CommonMstData priceList;
        CommonMstData salesPriceList;
        CommonMstData voucherType;
        CommonMstData executive;
        CommonMstData unit;

        /// <summary>
        /// Starts every master-data selection as a new empty instance rather than null, so the
        /// nested reads in FirePropertyChanges, such as Branch.BaseData.Id and
        /// party.PreferencesData.DueDays, begin from an object.
        /// </summary>
        public PhysicalStockCheckHeaderData(PhysicalStockCheckViewModel viewModel)
        {
            _viewModel = viewModel;
            // No handler can be attached yet, so these setter calls only store values;
            // FirePropertyChanges returns at once, and none of its null replacement or dependent
            // updates run during construction.
            Branch = new PartyMstData();
            Location = new CommonMstData();
            Party = new PartyMstData();
            ContraAccount = new PartyMstData();
            VATAccount = new PartyMstData();
            RoundoffAccount = new PartyMstData();
            TaxClass = new CommonMstData();
            PriceList = new CommonMstData();
            SalesPriceList = new CommonMstData();
            VoucherType = new CommonMstData();
            Executive = new CommonMstData();
            // Written through the field, since this class has no property for unit.
            unit = new CommonMstData();
            Product = new ItemMstData();
            // Brand and Size already have field initializers; these assignments replace those
            // instances with new empty ones.
            Brand = new CommonMstData();
            Size = new CommonMstData();
            SizeSetNew = new SizeSetMstDataNew();

            // Date comes from ListHelper.GetServerDate, replacing the DateTime.Now default.
            // Because no listener exists yet, DueDate is not derived from Party here and keeps its
            // DateTime.Now starting value until Party is set later.
            var date = new ListHelper().GetServerDate();
            this.Date = date;
        }

        #region Properties

        /// <summary>
        /// All three dates start at the local machine time; the constructor then overwrites date
        /// with the server date, while dueDate and refBillDate keep the local value until set.
        /// </summary>
        DateTime date = DateTime.Now;
        DateTime dueDate = DateTime.Now;
        DateTime refBillDate = DateTime.Now;
        string partyName = string.Empty;
        string partyAddress1 = string.Empty;
        string partyAddress2 = string.Empty;
        string partyCity = string.Empty;
        string partyMobileNo = string.Empty;
        string orderVNo = string.Empty;
        string deliveryVNo = string.Empty;
        string copyVNo = string.Empty;
        string refBillNo = string.Empty;
        string remarks = string.Empty;
        string lastVno = string.Empty;
        string barCode = string.Empty;

        bool isDoublePanel = false;

        int uniqueKey = 1;

        /// <summary>
        /// Running totals start at zero; their setters only raise notifications, and nothing in
        /// this class derives one total from another, so whoever sets them must keep them
        /// consistent.
        /// </summary>
        decimal billMargin = 0;
        decimal totalQty = 0;
        decimal totalGross = 0;
        decimal totalDisc = 0;
        decimal add = 0;
        decimal less = 0;
        decimal totalNet = 0;
        decimal totalValidationQty = 0;
        string voucherSeriesNo = string.Empty;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// These back VoucherNo and VoucherSeries, which with VoucherSeriesNo are the only settable
        /// properties in this class whose setters raise no PropertyChanged.
        /// </summary>
        int voucherNo = 0;
        string voucherSeries = string.Empty;

        CommonMstData brand = new CommonMstData();
        CommonMstData size = new CommonMstData();
        CommonMstData type = new CommonMstData();
        CommonMstData subType = new CommonMstData();
        CommonMstData style = new CommonMstData();
        CommonMstData variant = new CommonMstData();
        CommonMstData color = new CommonMstData();
        CommonMstData storageBin = new CommonMstData();
        string consignmentNo = string.Empty;
        string partNo2 = string.Empty;
        CommonMstData currency = new CommonMstData();

        decimal exchangeRate = 1;
        MstType productsGroupMstType = new MstType();
        CommonMstData psProduct = new CommonMstData();

        int isFSQTPQ = 0;

        CommonMstData supplier = new CommonMstData();

        CommonMstData hProduct = new CommonMstData();
        MstType pSProductsGroupMstType = new MstType();

        int import = 0;

        #region Inclusive
        /// <summary>
        /// Category and SubCategory get the same null-to-empty handling in FirePropertyChanges as
        /// the other master-data properties; Inclusive gets only the event.
        /// </summary>
        bool inclusive = false;
        CommonMstData category = new CommonMstData();
        CommonMstData subCategory = new CommonMstData();
        #endregion

        /// <summary>
        /// Import and IsFSQTPQ are plain int values; FirePropertyChanges raises the event for them
        /// and does nothing else.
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

        public MstType PSProductsGroupMstType
        {
            get
            {
                return pSProductsGroupMstType;
            }
            set
            {
                pSProductsGroupMstType = value;
                FirePropertyChanges("PSProductsGroupMstType");
            }
        }

        public CommonMstData HProduct
        {
            get
            {
                return hProduct;
            }
            set
            {
                hProduct = value;
                FirePropertyChanges("HProduct");
            }
        }

        public CommonMstData Supplier
        {
            get
            {
                return supplier;
            }
            set
            {
                supplier = value;
                FirePropertyChanges("Supplier");
            }
        }

        public int IsFSQTPQ
        {
            get
            {
                return isFSQTPQ;
            }
            set
            {
                isFSQTPQ = value;
                FirePropertyChanges("IsFSQTPQ");
            }
        }

        public CommonMstData PSProduct
        {
            get
            {
                return psProduct;
            }
            set
            {
                psProduct = value;
                FirePropertyChanges("PSProduct");
            }
        }

        public MstType ProductsGroupMstType
        {
            get
            {
                return productsGroupMstType;
            }
            set
            {
                productsGroupMstType = value;
                FirePropertyChanges("ProductsGroupMstType");
            }
        }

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
        /// Currency is not among the names FirePropertyChanges checks, so assigning null here
        /// leaves it null, unlike Brand, Color or Supplier.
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

        public string PartNo2
        {
            get
            {
                return partNo2;
            }
            set
            {
                partNo2 = value;
                FirePropertyChanges("PartNo2");
            }
        }

        public string ConsignmentNo
        {
            get
            {
                return consignmentNo;
            }
            set
            {
                consignmentNo = value;
                FirePropertyChanges("ConsignmentNo");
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

        public CommonMstData Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
                FirePropertyChanges("Type");
            }
        }

        public CommonMstData SubType
        {
            get
            {
                return subType;
            }
            set
            {
                subType = value;
                FirePropertyChanges("SubType");
            }
        }

        public CommonMstData Style
        {
            get
            {
                return style;
            }
            set
            {
                style = value;
                FirePropertyChanges("Style");
            }
        }

        public CommonMstData Variant
        {
            get
            {
                return variant;
            }
            set
            {
                variant = value;
                FirePropertyChanges("Variant");
            }
        }

        public CommonMstData Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
                FirePropertyChanges("Color");
            }
        }

        public decimal TotalValidationQty
        {
            get
            {
                return totalValidationQty;
            }
            set
            {
                totalValidationQty = value;
                FirePropertyChanges("TotalValidationQty");
            }
        }

        public decimal TotalQty
        {
            get
            {
                return totalQty;
            }
            set
            {
                totalQty = value;
                FirePropertyChanges("TotalQty");
            }
        }

        public decimal TotalGross
        {
            get
            {
                return totalGross;
            }
            set
            {
                totalGross = value;
                FirePropertyChanges("TotalGross");
            }
        }

        public decimal TotalDisc
        {
            get
            {
                return totalDisc;
            }
            set
            {
                totalDisc = value;
                FirePropertyChanges("TotalDisc");
            }
        }

        public decimal Add
        {
            get
            {
                return add;
            }
            set
            {
                add = value;
                FirePropertyChanges("Add");
            }
        }

        public decimal Less
        {
            get
            {
                return less;
            }
            set
            {
                less = value;
                FirePropertyChanges("Less");
            }
        }

        public decimal TotalNet
        {
            get
            {
                return totalNet;
            }
            set
            {
                totalNet = value;
                FirePropertyChanges("TotalNet");
            }
        }

        public decimal BillMargin
        {
            get
            {
                return billMargin;
            }
            set
            {
                billMargin = value;
                FirePropertyChanges("BillMargin");
            }
        }

        public int UniqueKey
        {
            get
            {
                return uniqueKey;
            }
            set
            {
                uniqueKey = value;
                FirePropertyChanges("UniqueKey");
            }
        }

        public bool IsDoublePanel
        {
            get
            {
                return isDoublePanel;
            }
            set
            {
                isDoublePanel = value;
                FirePropertyChanges("IsDoublePanel");
            }
        }

        /// <summary>
        /// No PropertyChanged is raised here, so a bound control does not refresh when code changes
        /// the series; VoucherNo and VoucherSeriesNo behave the same way.
        /// </summary>
        public string VoucherSeries
        {
            get
            {
                return voucherSeries;
            }
            set
            {
                voucherSeries = value;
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
            }
        }

        public string VoucherSeriesNo
        {
            get
            {
                return voucherSeriesNo;
            }
            set
            {
                voucherSeriesNo = value;
            }
        }

        /// <summary>
        /// Setting Date raises only Date. DueDate is not recomputed until Party is assigned again,
        /// and bindings to the DateAs string properties get no notification of their own.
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
        /// DateAsString and DateAsyyyyMMdd produce the same text. For the fifth of March both end
        /// in -03-05, while DateAsddMMyyyy starts with 05-03- and DateAsMMddyyyy starts with
        /// 03-05-.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        public string DateAsyyyyMMdd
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

        public string DateAsMMddyyyy
        {
            get
            {
                return date.ToString("MM-dd-yyyy");
            }
        }

        public DateTime DueDate
        {
            get
            {
                return dueDate;
            }
            set
            {
                dueDate = value;
                FirePropertyChanges("DueDate");
            }
        }

        /// <summary>
        /// Same yyyy-MM-dd form as DateAsString, applied to dueDate; RefBillDateAsString does the
        /// same for refBillDate.
        /// </summary>
        public string DueDateAsString
        {
            get
            {
                return dueDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// With a listener attached, assigning null here ends with an empty PartyMstData, because
        /// FirePropertyChanges sets the property a second time.
        /// </summary>
        public PartyMstData Branch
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
        /// An assignment can be undone: FirePropertyChanges clears a location with a positive Id
        /// while Branch.BaseData.Id is 0, so the branch must be chosen before the location.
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
        /// With a listener attached, each assignment moves DueDate to Date plus the party's
        /// PreferencesData.DueDays, overwriting any DueDate set by hand before.
        /// </summary>
        public PartyMstData Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
                FirePropertyChanges("Party");
            }
        }

        public string PartyName
        {
            get
            {
                return partyName;
            }
            set
            {
                partyName = value;
                FirePropertyChanges("PartyName");
            }
        }

        public string PartyAddress1
        {
            get
            {
                return partyAddress1;
            }
            set
            {
                partyAddress1 = value;
                FirePropertyChanges("PartyAddress1");
            }
        }

        public string PartyAddress2
        {
            get
            {
                return partyAddress2;
            }
            set
            {
                partyAddress2 = value;
                FirePropertyChanges("PartyAddress2");
            }
        }

        public string PartyCity
        {
            get
            {
                return partyCity;
            }
            set
            {
                partyCity = value;
                FirePropertyChanges("PartyCity");
            }
        }

        public string PartyMobileNo
        {
            get
            {
                return partyMobileNo;
            }
            set
            {
                partyMobileNo = value;
                FirePropertyChanges("PartyMobileNo");
            }
        }

        public PartyMstData ContraAccount
        {
            get
            {
                return contraAccount;
            }
            set
            {
                contraAccount = value;
                FirePropertyChanges("ContraAccount");
            }
        }

        public PartyMstData VATAccount
        {
            get
            {
                return vatAccount;
            }
            set
            {
                vatAccount = value;
                FirePropertyChanges("VATAccount");
            }
        }

        public PartyMstData RoundoffAccount
        {
            get
            {
                return roundoffAccount;
            }
            set
            {
                roundoffAccount = value;
                FirePropertyChanges("RoundoffAccount");
            }
        }

        public CommonMstData TaxClass
        {
            get
            {
                return taxClass;
            }
            set
            {
                taxClass = value;
                FirePropertyChanges("TaxClass");
            }
        }

        /// <summary>
        /// With a listener attached, each assignment calls
        /// SetRateMRPAndDiscRateByChangeOfProductOrUnit on every body row in the view model's
        /// _physicalStockDataSource.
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

        public CommonMstData SalesPriceList
        {
            get
            {
                return salesPriceList;
            }
            set
            {
                salesPriceList = value;
                FirePropertyChanges("SalesPriceList");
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

        public ItemMstData Product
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

        public SizeSetMstDataNew SizeSetNew
        {
            get
            {
                return sizeSetNew;
            }
            set
            {
                sizeSetNew = value;
                FirePropertyChanges("SizeSetNew");
            }
        }

        public string CopyVNo
        {
            get
            {
                return copyVNo;
            }
            set
            {
                copyVNo = value;
                FirePropertyChanges("CopyVNo");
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

        public string LastVNo
        {
            get
            {
                return lastVno;
            }
            set
            {
                lastVno = value;
                FirePropertyChanges("LastVNo");
            }
        }

        public bool Inclusive
        {
            get
            {
                return inclusive;
            }
            set
            {
                inclusive = value;
                FirePropertyChanges("Inclusive");
            }
        }

        public string Barcode
        {
            get
            {
                return barCode;
            }
            set
            {
                barCode = value;
                FirePropertyChanges("Barcode");
            }
        }

        public CommonMstData Brand
        {
            get
            {
                return brand;
            }
            set
            {
                brand = value;
                FirePropertyChanges("Brand");
            }
        }

        public CommonMstData Category
        {
            get
            {
                return category;
            }
            set
            {
                category = value;
                FirePropertyChanges("Category");
            }
        }

        public CommonMstData SubCategory
        {
            get
            {
                return subCategory;
            }
            set
            {
                subCategory = value;
                FirePropertyChanges("SubCategory");
            }
        }

        public CommonMstData Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
                FirePropertyChanges("Size");
            }
        }

        #endregion

        #region Extra

        /// <summary>
        /// Raises PropertyChanged for the given name, then applies per-property follow-up. For each
        /// master-data name checked below, a null value is replaced by a new empty instance through
        /// the property setter. That setter re-enters this method with the same name, raises the
        /// event a second time, finds a non-null value and stops. Names not listed, such as
        /// Currency or any decimal or string property, get only the event.
        /// </summary>
        void FirePropertyChanges(string propertyName)
        {
            // Without a subscriber the method does nothing, including the null replacement below,
            // so nulls assigned before a view binds stay null.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and triggers no follow-up.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before the null check, so handlers can briefly see a
                    // null value for a property that is replaced right after.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                            Branch = new PartyMstData();
                    }
                    else if (propertyName == "Location")
                    {
                        // Location is made non-null first because the Id check below reads it.
                        if (Location == null)
                            Location = new CommonMstData();
                        // Reads Branch.BaseData without a check, so it relies on Branch and its
                        // BaseData being non-null at this point.
                        if (Branch.BaseData.Id == 0)
                        {
                            if (Location.Id > 0)
                            {
                                // Setting null re-enters this method for Location, which replaces
                                // the null with a new CommonMstData. For example, with
                                // Branch.BaseData.Id 0 and Location.Id 7, the chosen location is
                                // replaced by an empty one.
                                Location = null;
                            }
                        }
                    }
                    else if (propertyName == "Product")
                    {
                        if (Product == null)
                            Product = new ItemMstData();
                    }
                    else if (propertyName == "StorageBin")
                    {
                        if (StorageBin == null)
                            StorageBin = new CommonMstData();
                    }
                    else if (propertyName == "Brand")
                    {
                        if (Brand == null)
                            Brand = new CommonMstData();
                    }
                    else if (propertyName == "Type")
                    {
                        if (Type == null)
                            Type = new CommonMstData();
                    }
                    else if (propertyName == "SubType")
                    {
                        if (SubType == null)
                            SubType = new CommonMstData();
                    }
                    else if (propertyName == "Style")
                    {
                        if (Style == null)
                            Style = new CommonMstData();
                    }
                    else if (propertyName == "Variant")
                    {
                        if (Variant == null)
                            Variant = new CommonMstData();
                    }
                    else if (propertyName == "SubCategory")
                    {
                        if (SubCategory == null)
                            SubCategory = new CommonMstData();
                    }
                    else if (propertyName == "Category")
                    {
                        if (Category == null)
                            Category = new CommonMstData();
                    }
                    else if (propertyName == "Color")
                    {
                        if (Color == null)
                            Color = new CommonMstData();
                    }
                    else if (propertyName == "Size")
                    {
                        if (Size == null)
                            Size = new CommonMstData();
                    }
                    else if (propertyName == "Party")
                    {
                        if (Party == null)
                            Party = new PartyMstData();
                        // Reads the field party, which by now holds either the assigned value or
                        // the empty instance from the line above. For example, DueDays 15 on a
                        // Date of the 1st gives the 16th of the same month, and DueDays 0 makes
                        // DueDate equal Date, time of day included.
                        DueDate = Date.AddDays(party.PreferencesData.DueDays);
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (ContraAccount == null)
                            ContraAccount = new PartyMstData();
                    }
                    else if (propertyName == "VATAccount")
                    {
                        if (VATAccount == null)
                            VATAccount = new PartyMstData();
                    }
                    else if (propertyName == "RoundoffAccount")
                    {
                        if (RoundoffAccount == null)
                            RoundoffAccount = new PartyMstData();
                    }
                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                            TaxClass = new CommonMstData();
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                            PriceList = new CommonMstData();

                        if (PriceList != null)
                        {
                            // Rows are refreshed only when the view model's list exists and has
                            // items; an empty or missing list makes this a no-op.
                            if (_viewModel._physicalStockDataSource != null && _viewModel._physicalStockDataSource.Count > 0)
                            {
                                // The setter stores the new value before this runs, so any row
                                // that reads the header during its recalculation sees the new
                                // PriceList.
                                foreach (PhysicalStockCheckBodyData obd in _viewModel._physicalStockDataSource)
                                    obd.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                            }
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                            VoucherType = new CommonMstData();
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                            Executive = new CommonMstData();
                    }
                    else if (propertyName == "SizeSetNew")
                    {
                        if (SizeSetNew == null)
                            SizeSetNew = new SizeSetMstDataNew();
                    }
                    else if (propertyName.Equals("ProductsGroupMstType"))
                    {
                        // These two names are compared with Equals rather than ==; for a non-null
                        // string both give the same result.
                        if (ProductsGroupMstType == null)
                            ProductsGroupMstType = new MstType();
                    }
                    else if (propertyName.Equals("PSProductsGroupMstType"))
                    {
                        if (PSProductsGroupMstType == null)
                            PSProductsGroupMstType = new MstType();
                    }
                    else if (propertyName == "PSProduct")
                    {
                        if (PSProduct == null)
                            PSProduct = new CommonMstData();
                    }
                    else if (propertyName == "Supplier")
                    {
                        if (Supplier == null)
                            Supplier = new CommonMstData();
                    }
                    else if (propertyName == "HProduct")
                    {
                        if (HProduct == null)
                            HProduct = new CommonMstData();
                    }
                }
            }
        }
        #endregion
    }
}
