/*
 * Holds one output row of a stock conversion as a bindable object: each setter stores its value
 * and calls FirePropertyChanged, which raises PropertyChanged and then updates dependent
 * properties. Choosing a Product pulls master data through MasterPropertiesHelper (barcode flags,
 * HSN, attributes, default unit) and then looks up Rate and MRP for the header date and output
 * price list of the owning StockConversionViewModel. Changing Unit sets the conversion factor CF.
 * Changes to Qty or Rate recompute BaseQty, whose own notification recomputes Gross.
 * LoginUserOptions flags decide whether PRate and SalesRate come from the input rows, from MRP or
 * from ratios.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    public class StockConversionOutputData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model, which supplies the header date and price list, the input rows and the
        /// batch barcode check. Only the one-argument constructor sets it, so rows built with the
        /// parameterless constructor skip the rate lookup in
        /// SetRateByChangeOfHeaderDateOrHeaderOutputPriceListOrOutputProduct.
        /// </summary>
        public StockConversionViewModel _viewModel;
        /// <summary>
        /// Master data lookup helper, created in both constructors and used for every product,
        /// unit, rate and attribute lookup keyed by Product.Id.
        /// </summary>
        MasterPropertiesHelper _mph;

        private string errorLabel = string.Empty;
        public string ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                errorLabel = value;
                this.FirePropertyChanged("ErrorLabel");
            }
        }

        private string toolTip = string.Empty;
        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                this.FirePropertyChanged("ToolTip");
            }
        }

        private CommonMstData product = new CommonMstData();
        public CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                this.FirePropertyChanged("Product");
            }
        }

        private CommonMstData unit = new CommonMstData();
        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                this.FirePropertyChanged("Unit");
            }
        }

        /// <summary>
        /// Number of base units in one of the selected Unit: 1 when Unit is the base unit,
        /// otherwise the matching alternative unit's factor. Setting CF recomputes nothing, so
        /// BaseQty follows only on the next Qty or Rate change.
        /// </summary>
        private decimal cf = decimal.Zero;
        public decimal CF
        {
            get { return cf; }
            set
            {
                cf = value;
                this.FirePropertyChanged("CF");
            }
        }

        private decimal mgrQty = decimal.Zero;
        public decimal MGRQty
        {
            get
            {
                return mgrQty;
            }
            set
            {
                mgrQty = value;
                this.FirePropertyChanged("MGRQty");
            }
        }

        private decimal mgrBaseQty = decimal.Zero;
        public decimal MGRBaseQty
        {
            get
            {
                return mgrBaseQty;
            }
            set
            {
                mgrBaseQty = value;
                this.FirePropertyChanged("MGRBaseQty");
            }
        }

        private decimal qty = decimal.Zero;
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                this.FirePropertyChanged("Qty");
            }
        }

        /// <summary>
        /// Qty expressed in base units (Qty * CF). Its notification recomputes Gross.
        /// </summary>
        private decimal baseQty = decimal.Zero;
        public decimal BaseQty
        {
            get { return baseQty; }
            set
            {
                baseQty = value;
                this.FirePropertyChanged("BaseQty");
            }
        }

        /// <summary>
        /// Read from rates filtered on the product's base unit, so Gross multiplies it by BaseQty
        /// rather than Qty.
        /// </summary>
        private decimal rate = decimal.Zero;
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                this.FirePropertyChanged("Rate");
            }
        }

        private decimal gross = decimal.Zero;
        public decimal Gross
        {
            get
            {
                return gross;
            }
            set
            {
                gross = value;
                this.FirePropertyChanged("Gross");
            }
        }

        private string lineInfo = string.Empty;
        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                this.FirePropertyChanged("LineInfo");
            }
        }

        /// <summary>
        /// Written straight to the field when Product changes, so no IsNonInventory notification is
        /// raised at that point.
        /// </summary>
        private bool isNonInventory = false;

        /// <summary>
        /// Barcode type id from base unit data, compared with PrivoLia.BarcodeTypeId values when a
        /// product is chosen.
        /// </summary>
        private long isSerialNoProduct = 0;
        public long IsSerialNoProduct
        {
            get
            {
                return isSerialNoProduct;
            }
            set
            {
                isSerialNoProduct = value;
                this.FirePropertyChanged("IsSerialNoProduct");
            }
        }

        private string productGroup = string.Empty;
        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private string productSubCategory = string.Empty;
        private string productType = string.Empty;
        private string productSubType = string.Empty;
        private string productStyle = string.Empty;
        private string productVariant = string.Empty;

        private string barcodeNumber = string.Empty;
        /// <summary>
        /// Zero/one flags set from the barcode type in the Product branch. Changing either one
        /// replaces the RMA rows and clears LineInfo.
        /// </summary>
        private int manualBarcode = 0;
        private int isUnique = 0;
        private string narration1 = string.Empty;
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private CommonMstData subCategory = new CommonMstData();

        private decimal pRate = decimal.Zero;
        private decimal ratioWithVAT = decimal.Zero;
        private decimal ratioWithoutVAT = decimal.Zero;
        private decimal salesRate = decimal.Zero;
        private string consignmentNo = string.Empty;
        private string partNo2 = string.Empty;
        /// <summary>
        /// Starts at the session default date rather than DateTime.MinValue.
        /// </summary>
        private DateTime expiryDate = LoginUserSession._defaultDate;

        private bool isBarcodeEditable = true;
        private decimal mrp = decimal.Zero;
        private ObservableCollection<RMAData> rmaDataSource = new ObservableCollection<RMAData>();
        private CommonMstData rack = new CommonMstData();

        private string styleNo = string.Empty;
        private string hSN = string.Empty;
        /// <summary>
        /// Plain members with no change notification.
        /// </summary>
        public bool IsDuplicate = false;
        public int RNo { get; set; }

        public bool IsBarcodeEditable
        {
            get
            {
                return isBarcodeEditable;
            }
            set
            {
                isBarcodeEditable = value;
                this.FirePropertyChanged("IsBarcodeEditable");
            }
        }

        public DateTime ExpiryDate
        {
            get
            { return expiryDate; }
            set
            {
                expiryDate = value;
                this.FirePropertyChanged("ExpiryDate");
            }
        }
        /// <summary>
        /// Formatted from expiryDate on every read. Setting ExpiryDate raises a notification only
        /// for ExpiryDate itself, not for these formatted forms.
        /// </summary>
        public string ExpiryDateAsString
        {
            get
            {
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }
        public string ExpiryDateAsddMMyyyy
        {
            get
            {
                return expiryDate.ToString("dd-MM-yyyy");
            }
        }
        public string ExpiryDateAsMMddyyyy
        {
            get
            {
                return expiryDate.ToString("MM-dd-yyyy");
            }
        }
        /// <summary>
        /// Uses the same format as ExpiryDateAsString.
        /// </summary>
        public string ExpiryDateAsyyyyMMdd
        {
            get
            {
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Kept separately from expiryDate; nothing here parses it into ExpiryDate or fills it from
        /// ExpiryDate.
        /// </summary>
        string expiryDateString = string.Empty;
        public string ExpiryDateString
        {
            get { return expiryDateString; }
            set
            {
                expiryDateString = value;
                this.FirePropertyChanged("ExpiryDateString");
            }
        }

        public decimal PRate
        { get { return pRate; } set { pRate = value; FirePropertyChanged("PRate"); } }

        public decimal SalesRate
        { get { return salesRate; } set { salesRate = value; FirePropertyChanged("SalesRate"); } }

        decimal salesRateInCC = decimal.Zero;
        public decimal SalesRateInCC
        { get { return salesRateInCC; } set { salesRateInCC = value; FirePropertyChanged("SalesRateInCC"); } }

        /// <summary>
        /// When EnableRatioWiseCalculations is on, a change to either ratio sets SalesRate = PRate
        /// * RatioWithVAT. For example, PRate 80 and RatioWithVAT 1.25 give SalesRate 100.
        /// </summary>
        public decimal RatioWithVAT
        { get { return ratioWithVAT; } set { ratioWithVAT = value; FirePropertyChanged("RatioWithVAT"); } }

        public decimal RatioWithoutVAT
        { get { return ratioWithoutVAT; } set { ratioWithoutVAT = value; FirePropertyChanged("RatioWithoutVAT"); } }

        public string ConsignmentNo
        { get { return consignmentNo; } set { consignmentNo = value; FirePropertyChanged("ConsignmentNo"); } }

        public string PartNo2
        { get { return partNo2; } set { partNo2 = value; FirePropertyChanged("PartNo2"); } }

        public CommonMstData Color
        { get { return color; } set { color = value; FirePropertyChanged("Color"); } }

        public CommonMstData Size
        { get { return size; } set { size = value; FirePropertyChanged("Size"); } }

        public decimal MRP
        { get { return mrp; } set { mrp = value; FirePropertyChanged("MRP"); } }

        public string ProductGroup
        { get { return productGroup; } set { productGroup = value; FirePropertyChanged("ProductGroup"); } }

        public string ProductBrand
        { get { return productBrand; } set { productBrand = value; FirePropertyChanged("ProductBrand"); } }

        public string ProductCategory
        { get { return productCategory; } set { productCategory = value; FirePropertyChanged("ProductCategory"); } }

        public string ProductSubCategory
        { get { return productSubCategory; } set { productSubCategory = value; FirePropertyChanged("ProductSubCategory"); } }

        public string ProductType
        { get { return productType; } set { productType = value; FirePropertyChanged("ProductType"); } }

        public string ProductSubType
        { get { return productSubType; } set { productSubType = value; FirePropertyChanged("ProductSubType"); } }
        public string ProductStyle
        { get { return productStyle; } set { productStyle = value; FirePropertyChanged("ProductStyle"); } }
        public string ProductVariant
        { get { return productVariant; } set { productVariant = value; FirePropertyChanged("ProductVariant"); } }
        public string BarcodeNumber
        { get { return barcodeNumber; } set { barcodeNumber = value; FirePropertyChanged("BarcodeNumber"); } }

        public int ManualBarcode { get { return manualBarcode; } set { manualBarcode = value; FirePropertyChanged("ManualBarcode"); } }
        public int IsUnique { get { return isUnique; } set { isUnique = value; FirePropertyChanged("IsUnique"); } }
        public string Narration1 { get { return narration1; } set { narration1 = value; FirePropertyChanged("Narration1"); } }

        public bool IsNonInventory { get { return isNonInventory; } set { isNonInventory = value; FirePropertyChanged("IsNonInventory"); } }

        public CommonMstData Brand
        { get { return brand; } set { brand = value; FirePropertyChanged("Brand"); } }

        public CommonMstData Category
        { get { return category; } set { category = value; FirePropertyChanged("Category"); } }

        public CommonMstData SubCategory
        {
            get { return subCategory; }
            set { subCategory = value; FirePropertyChanged("SubCategory"); }
        }

        /// <summary>
        /// Replacing the collection raises no notification. A Product change clears it, and a
        /// ManualBarcode or IsUnique change replaces it with an empty collection.
        /// </summary>
        public ObservableCollection<RMAData> RMADataSource
        {
            get { return rmaDataSource; }
            set { rmaDataSource = value; }
        }

        public string StyleNo
        { get { return styleNo; } set { styleNo = value; FirePropertyChanged("StyleNo"); } }

        public CommonMstData Rack
        { get { return rack; } set { rack = value; FirePropertyChanged("Rack"); } }

        /// <summary>
        /// Initialised with an empty delegate, so the event can be raised before anyone subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// The view model is needed for header-based rate lookup, input-row PRate filling and the
        /// batch barcode check.
        /// </summary>
        public StockConversionOutputData(StockConversionViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }
        public StockConversionOutputData()
        {
            _mph = new MasterPropertiesHelper();
        }
        /// <summary>
        /// Raises PropertyChanged and then branches on the name to update dependent properties.
        /// Those setters re-enter this method, so one change can chain: setting Rate recomputes
        /// BaseQty, and BaseQty's notification recomputes Gross. A null or empty name returns
        /// before both steps.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged == null)
                return;
            if (string.IsNullOrEmpty(propertyName))
                return;

            // Raised before the dependent updates, so a listener sees the new value while derived
            // values such as BaseQty or Gross still hold their old values.
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

            if (propertyName == "Product")
            {
                // A null product is replaced by an empty CommonMstData. That nested assignment
                // re-enters this method and runs the Product branch for the empty object, and this
                // call then continues the same branch.
                if (Product == null)
                {
                    Product = new CommonMstData();
                }
                var ipr = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                var pi = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                if (Product != null)
                {
                    // With RMA on, the barcode type decides ManualBarcode and IsUnique. Each
                    // assignment re-enters this method, which replaces RMADataSource and clears
                    // LineInfo.
                    if (LoginUserOptions.EnableRMA)
                    {
                        RMADataSource.Clear();
                        // SI type: ManualBarcode 0, IsUnique 1.
                        if (pi.IsSerialNoProduct.Equals((long)(int)PrivoLia.BarcodeTypeId.SI))
                        {
                            ManualBarcode = 0;
                            IsUnique = 1;
                        }
                        else if (pi.IsSerialNoProduct.Equals((long)(int)PrivoLia.BarcodeTypeId.SM))
                        {
                            // SM type: manual entry, with uniqueness taken from
                            // DoNotAllowDuplicateBarcode.
                            if (LoginUserOptions.DoNotAllowDuplicateBarcode)
                            {
                                ManualBarcode = 1;
                                IsUnique = 1;
                            }
                            else
                            {
                                ManualBarcode = 1;
                                IsUnique = 0;
                            }
                        }
                        else if (_viewModel.bvh.ValidationForBatchBarcodeTypes(pi.IsSerialNoProduct))
                        {
                            // Batch types and all other types both end with 0 for both flags.
                            ManualBarcode = 0;
                            IsUnique = 0;
                        }
                        else
                        {
                            ManualBarcode = 0;
                            IsUnique = 0;
                        }

                    }

                    HSN = pi.HSN;
                    isNonInventory = Convert.ToBoolean(pi.IsNonInventory);
                    IsSerialNoProduct = pi.IsSerialNoProduct;

                    // Copies group and attribute names onto the row.
                    SetProductAttributes();

                    var ipd = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                    // A sales unit preference wins when its Id > 0; otherwise the base unit is
                    // used. The Unit setter then sets CF and refreshes the rate in its own branch.
                    if (ipd.SalesUnit.Id > 0)
                    {
                        Unit = ipd.SalesUnit;
                    }
                    else
                    {
                        Unit = pi.BaseUnit;
                    }

                    SetRateByChangeOfHeaderDateOrHeaderOutputPriceListOrOutputProduct();
                }
                else
                {
                    Unit = new CommonMstData();
                    CF = decimal.Zero;
                    Qty = decimal.Zero;
                    Rate = decimal.Zero;
                }
            }
            else if (propertyName == "Unit")
            {
                if (Unit == null)
                {
                    Unit = new CommonMstData();
                }

                // For example, with base unit PCS and alternative unit BOX at factor 12, choosing
                // BOX gives CF 12 and choosing PCS gives 1. If no alternative unit matches, CF
                // keeps its previous value.
                var pi = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                if (pi.BaseUnit.Id == Unit.Id)
                {
                    CF = decimal.One;
                }
                else
                {
                    var au = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                    foreach (var item in au)
                    {
                        if (item.AlternativeUnit.Id == Unit.Id)
                        {
                            CF = (decimal)item.ConversionFactor;
                            break;
                        }
                    }
                }
                // When a view model is present, the Rate assignment inside this call re-enters the
                // Qty/Rate branch, so BaseQty and Gross pick up the new CF.
                SetRateByChangeOfHeaderDateOrHeaderOutputPriceListOrOutputProduct();
            }
            else if (propertyName == "Qty" || propertyName == "Rate")
            {
                // For example, Qty 3 with CF 12 gives BaseQty 36, and Rate 5 then gives Gross 180.
                // The BaseQty setter notifies even when its value is unchanged, so a Rate change
                // alone still refreshes Gross.
                BaseQty = Qty * CF;
                if (LoginUserOptions.EnableRMA)
                {
                    // Each input row with Product.Id > 0 has its PRate and SalesRate divided by
                    // BaseQty. The loop overwrites on every pass, so the last such row decides.
                    // For example, an input PRate of 360 over BaseQty 36 gives PRate 10.
                    if (_viewModel._headerData.FillPRateAndSalesRate)
                    {
                        List<StockConversionInputData> currentStockRecords = _viewModel._inputDataSource.Where(x => x.Product.Id > 0).ToList();
                        foreach (var current in currentStockRecords)
                        {
                            if (Qty > 0)
                            {
                                PRate = (decimal)(current.PRate / BaseQty);
                                SalesRate = (decimal)(current.SalesRate / BaseQty);
                            }
                        }
                    }
                    else
                    { PRate = Rate; }
                }
            }
            else if (propertyName == "BaseQty")
            {
                // Uses the Rate already stored, so this runs correctly whether Qty or Rate started
                // the chain.
                Gross = BaseQty * Rate;
            }
            else if (propertyName.Equals("MRP"))
            {
                // When the option is on, each MRP change, including one made by the rate lookup,
                // overwrites SalesRate.
                if (LoginUserOptions.CopyMRPToSRate)
                {
                    SalesRate = MRP;
                }
            }
            else if (propertyName.Equals("ManualBarcode") || propertyName.Equals("IsUnique"))
            {
                // Any change of barcode mode drops the RMA rows entered so far and the line text.
                RMADataSource = new ObservableCollection<RMAData>();
                LineInfo = string.Empty;
            }
            else if (propertyName.Equals("Brand"))
            {
                // Null is replaced by an empty object. The nested assignment re-enters this method
                // once with a non-null value and stops there; the same applies to Category,
                // SubCategory, Color, Size and Rack.
                if (Brand == null)
                {
                    Brand = new CommonMstData();
                }
            }
            else if (propertyName.Equals("Category"))
            {
                if (Category == null)
                {
                    Category = new CommonMstData();
                }
            }
            else if (propertyName.Equals("SubCategory"))
            {
                if (SubCategory == null)
                {
                    SubCategory = new CommonMstData();
                }
            }
            else if (propertyName.Equals("Color"))
            {
                if (Color == null)
                {
                    Color = new CommonMstData();
                }
            }
            else if (propertyName.Equals("Size"))
            {
                if (Size == null)
                {
                    Size = new CommonMstData();
                }
            }
            else if (propertyName == "PRate")
            { if (LoginUserOptions.EnableRatioWiseCalculations) SalesRate = pRate * ratioWithVAT; }
            else if (propertyName == "RatioWithoutVAT" || propertyName == "RatioWithVAT")
            { if (LoginUserOptions.EnableRatioWiseCalculations) SalesRate = pRate * ratioWithVAT; }
            else if (propertyName.Equals("Rack"))
            {
                if (Rack == null)
                {
                    Rack = new CommonMstData();
                }
            }
        }

        /// <summary>
        /// Sets Rate and MRP from the product's rate list for the header date and output price
        /// list. Both become zero when the header has no price list, the product has no rates or no
        /// rate fits. With no view model nothing is changed.
        /// </summary>
        public void SetRateByChangeOfHeaderDateOrHeaderOutputPriceListOrOutputProduct()
        {
            if (_viewModel != null)
            {
                var headerDate = _viewModel._headerData.Date;
                var headerOutputPriceListId = _viewModel._headerData.OutputPriceList.Id;
                if (headerOutputPriceListId > 0)
                {
                    var rr = new List<ItemRatesData>();
                    rr = _mph.GetMstRatesDataByGivenId(Product.Id);
                    if (rr.Count > 0)
                    {
                        var pi = _mph.GetMstBaseUnitDataByGivenId(product.Id);
                        // Keeps rates effective on or before the header date, for the header price
                        // list and the product's base unit, with the latest first. For example,
                        // rates effective from day 1 and day 10 with a header on day 5 yield the
                        // day 1 rate. The query runs only at ToList, and ties keep the order
                        // returned by the helper.
                        var asyncTask = rr
                            .OrderByDescending(rd => rd.EffectiveFrom)
                            .Where(rd => rd.EffectiveFrom <= headerDate)
                            .Where(rd => rd.PriceList.Id.Equals(headerOutputPriceListId))
                            .Where(rd => rd.Unit.Id.Equals(pi.BaseUnit.Id));

                        List<ItemRatesData> latestRates = asyncTask.ToList();

                        if (latestRates.Count > 0)
                        {
                            // Setting Rate cascades to BaseQty and Gross. Setting MRP may copy the
                            // value into SalesRate.
                            Rate = latestRates[0].Rate;
                            MRP = latestRates[0].MRP;
                        }
                        else
                        {
                            Rate = decimal.Zero;
                            MRP = decimal.Zero;
                        }
                    }
                    else
                    {
                        Rate = decimal.Zero;
                        MRP = decimal.Zero;
                    }
                }
                else
                {
                    Rate = decimal.Zero;
                    MRP = decimal.Zero;
                }
            }
        }

        /// <summary>
        /// The group name comes from Product itself and the other names from the attribute lookup.
        /// These setters only notify and trigger no further updates.
        /// </summary>
        private void SetProductAttributes()
        {
            var att = _mph.GetMstAttributesDataByGivenId(Product.Id);
            ProductGroup = product.Group.Name;
            ProductBrand = att.Brand.Name;
            ProductCategory = att.Category.Name;
            ProductSubCategory = att.SubCategory.Name;
            ProductType = att.Type.Name;
            ProductSubType = att.SubType.Name;
            ProductStyle = att.Style.Name;
            ProductVariant = att.Variant.Name;
        }

        /// <summary>
        /// Set from base unit data when Product changes. It has no dependent updates.
        /// </summary>
        public string HSN
        {
            get
            {
                return hSN;
            }
            set
            {
                hSN = value;
                this.FirePropertyChanged("HSN");
            }
        }
        /// <summary>
        /// This and the properties after it only store and notify; FirePropertyChanged has no
        /// branch for them.
        /// </summary>
        private decimal marginPercentage = decimal.Zero;
        public decimal MarginPercentage
        {
            get
            {
                return marginPercentage;
            }
            set
            {
                marginPercentage = value;
                this.FirePropertyChanged("MarginPercentage");
            }
        }

        private decimal saleDiscPercentage = decimal.Zero;
        public decimal SaleDiscPercentage
        {
            get
            {
                return saleDiscPercentage;
            }
            set
            {
                saleDiscPercentage = value;
                this.FirePropertyChanged("SaleDiscPercentage");
            }
        }

        private decimal addlCommissionRate = decimal.Zero;
        public decimal AddlCommissionRate
        {
            get
            {
                return addlCommissionRate;
            }
            set
            {
                addlCommissionRate = value;
                this.FirePropertyChanged("AddlCommissionRate");
            }
        }

        private decimal previousQty = decimal.Zero;
        public decimal PreviousQty
        {
            get
            {
                return previousQty;
            }
            set
            {
                previousQty = value;
                this.FirePropertyChanged("PreviousQty");
            }
        }

        private decimal validAvailableQty = decimal.Zero;
        public decimal ValidAvailableQty
        {
            get
            {
                return validAvailableQty;
            }
            set
            {
                validAvailableQty = value;
                this.FirePropertyChanged("ValidAvailableQty");
            }
        }

        private int addNewRowInModify = 0;
        public int AddNewRowInModify
        {
            get
            {
                return addNewRowInModify;
            }
            set
            {
                addNewRowInModify = value;
                this.FirePropertyChanged("AddNewRowInModify");
            }
        }

        private decimal currentRowSoldQty = decimal.Zero;
        public decimal CurrentRowSoldQty
        {
            get
            {
                return currentRowSoldQty;
            }
            set
            {
                currentRowSoldQty = value;
                this.FirePropertyChanged("CurrentRowSoldQty");
            }
        }
    }
}
