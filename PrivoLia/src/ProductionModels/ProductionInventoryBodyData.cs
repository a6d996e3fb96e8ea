/*
 * Holds one editable line of a production inventory entry and keeps its dependent values in step
 * as properties change. Every setter goes through FirePropertyChanges, which raises
 * PropertyChanged and then runs a cascade chosen by the property name. Setting Product fills
 * description, balance, image, weight, attributes and unit, and the unit assignment in turn
 * resolves the conversion factor and looks up MRP and rate. Qty and Rate changes derive base
 * quantity, gross amounts and total weight and ask the owning view model to refresh its footer,
 * while InPutQty changes ask it to recompute raw material consumption. Master data comes from a
 * MasterPropertiesHelper created per line, and header values such as branch, location, bins, date,
 * price list and exchange rate are read from the view model given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;


using static TalleTor.Constants.LoginUserOptions;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;


namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// One row bound to the production inventory grids; the owning view model is expected to keep
    /// instances in its body, input or output collections, which the Product cascade searches.
    /// </summary>
    public class ProductionInventoryBodyData : INotifyPropertyChanged
    {

        #region Private Fields

        /// <summary>
        /// Owning view model; its header data and collections are read, and its footer and
        /// consumption methods are called, from inside the property cascade.
        /// </summary>
        ProductionInventoryViewModel _viewModel;
        /// <summary>
        /// Lookup helper for product masters (base unit, photo, attributes, preferences,
        /// alternative units, balances and rates), all queried by product Id.
        /// </summary>
        MasterPropertiesHelper _mph;

        decimal qty = 0.00m;
        /// <summary>
        /// Conversion factor from the line unit to the base unit; it stays 0 until a Unit is
        /// resolved, so QtyInBase is 0 before then.
        /// </summary>
        decimal cf = 0.00m;
        decimal qtyInBase = 0.00m;
        decimal mrp = 0.00m;
        decimal mrpAmount = 0.00m;
        decimal rate = 0.00m;
        decimal gross = 0.00m;

        string lineInfo = string.Empty;
        string imagePath = string.Empty;
        /// <summary>
        /// Starts as an empty instance rather than null so that Id lookups, including the
        /// collection searches in FirePropertyChanges, have an object to read before a product is
        /// chosen.
        /// </summary>
        CommonMstData product = new CommonMstData();
        string description = string.Empty;
        decimal balance = 0.00m;
        CommonMstData color = new CommonMstData();
        CommonMstData size = new CommonMstData();
        CommonMstData unit = new CommonMstData();
        CommonMstData baseUnit = new CommonMstData();
        CommonMstData executive = new CommonMstData();
        string productGroup = string.Empty;
        string productBrand= string.Empty;
        string productCategory= string.Empty;
        string productSubCategory = string.Empty;
        string productType = string.Empty;
        string productSubType = string.Empty;
        string productStyle = string.Empty;
        string productVariant = string.Empty;
        string barcodeNumber = string.Empty;
        CommonMstData storageBin = new CommonMstData();
        decimal grossInCC = 0.00m;
        MstType productsGroupMstType = new MstType();
        CommonMstData grade = new CommonMstData();
        decimal totalWeight = 0m;
        decimal unitWeight = 0m;
        decimal bOMQty = 0.00m;
        CommonMstData finishedGood = new CommonMstData();
        decimal inputQty = 0.00m;
        decimal outputQty = 0.00m;
        decimal rmBalance = 0.00m;
        decimal bOMPercentage = 0.00m;
        int rawMatBalCal = 0;
        decimal rawMatBalance = 0.00m;

        int isMasterBatch = 0;
        CommonMstData transitBin = new CommonMstData();
        CommonMstData fromLocation = new CommonMstData();
        long pendingId = 0;
        decimal vatRate = 0.00m;
        string pendingVNo = string.Empty;
        string narration1 = string.Empty;
        decimal pendingQty = 0.00m;
        decimal pendingBalanceQty = 0.00m;
        decimal unitCost = 0.00m;
        #endregion

        #region Public Events

        /// <summary>
        /// Initialised with an empty handler, so the event has at least one subscriber and the null
        /// check in FirePropertyChanges passes even when nothing outside has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, g) => { };

        #endregion

        #region Ctor

        /// <summary>
        /// The view model must already have its header data and collections set before Product,
        /// Unit, Qty, Rate or InPutQty are assigned, because those cascades dereference it.
        /// </summary>
        public ProductionInventoryBodyData(ProductionInventoryViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();

        }

        #endregion

        #region Public Properties

        public decimal UnitCost
        {
            get
            {
                return unitCost;
            }
            set
            {
                unitCost = value;
                FirePropertyChanges("UnitCost");
            }
        }
        public decimal PendingQty
        {
            get
            {
                return pendingQty;
            }
            set
            {
                pendingQty = value;
                FirePropertyChanges("PendingQty");
            }
        }
        public decimal PendingBalanceQty
        {
            get
            {
                return pendingBalanceQty;
            }
            set
            {
                pendingBalanceQty = value;
                FirePropertyChanges("PendingBalanceQty");
            }
        }
        public string Narration1
        {
            get
            {
                return narration1;
            }
            set
            {
                narration1 = value;
                FirePropertyChanges("Narration1");
            }
        }
        public string PendingVNo
        {
            get
            {
                return pendingVNo;
            }
            set
            {
                pendingVNo = value;
                FirePropertyChanges("PendingVNo");
            }
        }
        public decimal VATRate
        {
            get
            {
                return vatRate;
            }
            set
            {
                vatRate = value;
                FirePropertyChanges("VATRate");
            }
        }
        public long PendingId
        {
            get
            {
                return pendingId;
            }
            set
            {
                pendingId = value;
                FirePropertyChanges("PendingId");
            }
        }
        public CommonMstData FromLocation
        {
            get
            {
                return fromLocation;
            }
            set
            {
                fromLocation = value;
                FirePropertyChanges("FromLocation");
            }
        }
        public CommonMstData TransitBin
        {
            get
            {
                return transitBin;
            }
            set
            {
                transitBin = value;
                FirePropertyChanges("TransitBin");
            }
        }
        public int IsMasterBatch
        {
            get
            {
                return isMasterBatch;
            }
            set
            {
                isMasterBatch = value;
                FirePropertyChanges("IsMasterBatch");
            }
        }
        public decimal RawMatBalance
        {
            get
            {
                return rawMatBalance;
            }
            set
            {
                rawMatBalance = value;
                FirePropertyChanges("RawMatBalance");
            }
        }
        public int RawMatBalCal
        {
            get
            {
                return rawMatBalCal;
            }
            set
            {
                rawMatBalCal = value;
                FirePropertyChanges("RawMatBalCal");
            }
        }
        public decimal BOMPercentage
        {
            get
            {
                return bOMPercentage;
            }
            set
            {
                bOMPercentage = value;
                FirePropertyChanges("BOMPercentage");
            }
        }
        public decimal RMBalance
        {
            get
            {
                return rmBalance;
            }
            set
            {
                rmBalance = value;
                FirePropertyChanges("RMBalance");
            }
        }
        public decimal InPutQty
        {
            get
            {
                return inputQty;
            }
            set
            {
                inputQty = value;
                FirePropertyChanges("InPutQty");
            }
        }
        public decimal OutPutQty
        {
            get
            {
                return outputQty;
            }
            set
            {
                outputQty = value;
                FirePropertyChanges("OutPutQty");
            }
        }
        public CommonMstData FinishedGood
        {
            get
            {
                return finishedGood;
            }
            set
            {
                finishedGood = value;
                FirePropertyChanges("FinishedGood");
            }
        }
        public decimal BOMQty
        {
            get
            {
                return bOMQty;
            }
            set
            {
                bOMQty = value;
                FirePropertyChanges("BOMQty");
            }
        }
        public decimal UnitWeight
        {
            get
            {
                return unitWeight;
            }
            set
            {
                unitWeight = value;
                FirePropertyChanges("UnitWeight");
            }
        }
        public decimal TotalWeight
        {
            get
            {
                return totalWeight;
            }
            set
            {
                totalWeight = value;
                FirePropertyChanges("TotalWeight");
            }
        }

        public CommonMstData Grade
        {
            get
            {
                return grade;
            }
            set
            {
                grade = value;
                FirePropertyChanges("Grade");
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
        public decimal GrossInCC
        {
            get
            {
                return grossInCC;
            }
            set
            {
                grossInCC = value;
                FirePropertyChanges("GrossInCC");
            }
        }
        /// <summary>
        /// Plain auto property: unlike the other properties it raises no change notification and
        /// starts no cascade.
        /// </summary>
        public int RNo { get; set; }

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
        /// <summary>
        /// Assigning null is answered by the Product cascade, which replaces it with an empty
        /// instance and so raises Product a second time.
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
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                FirePropertyChanges("Description");
            }
        }
        /// <summary>
        /// Filled by the Product cascade from the stock balance table; if the product is found in
        /// none of the view model collections, the previous value is kept.
        /// </summary>
        public decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
                FirePropertyChanges("Balance");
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
        public CommonMstData BaseUnit
        {
            get
            {
                return baseUnit;
            }
            set
            {
                baseUnit = value;
                FirePropertyChanges("BaseUnit");
            }
        }
        public CommonMstData Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
                FirePropertyChanges("Unit");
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

        /// <summary>
        /// Changing CF recomputes QtyInBase only; Gross, TotalWeight and the footer are refreshed
        /// on the next Qty or Rate change.
        /// </summary>
        public decimal CF
        {
            get
            {
                return cf;
            }
            set
            {
                cf = value;
                FirePropertyChanges("CF");
            }
        }

        /// <summary>
        /// Setting Qty recomputes QtyInBase, Gross, GrossInCC and TotalWeight and refreshes the
        /// view model footer.
        /// </summary>
        public decimal Qty
        {
            get
            {
                
                return qty;
            }
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }

        /// <summary>
        /// Derived as Qty times CF; a value set directly here is overwritten the next time Qty,
        /// Rate or CF changes.
        /// </summary>
        public decimal QtyInBase
        {
            get
            {
                return qtyInBase;
            }
            set
            {
                qtyInBase = value;
                FirePropertyChanges("QtyInBase");
            }
        }

        public decimal MRP
        {
            get
            {
                return mrp;
            }
            set
            {
                mrp = value;
                FirePropertyChanges("MRP");
            }
        }

        public decimal MRPAmount
        {
            get
            {
                return mrpAmount;
            }
            set
            {
                mrpAmount = value;
                FirePropertyChanges("MRPAmount");
            }
        }
        /// <summary>
        /// Written by SetRateMRPAndDiscRateByChangeOfProductOrUnit, so a product or unit change
        /// also recomputes the gross amounts through the Qty/Rate cascade.
        /// </summary>
        public decimal Rate
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
                FirePropertyChanges("Rate");
            }
        }
        

        /// <summary>
        /// Qty times Rate in transaction currency; GrossInCC is this value times the header
        /// exchange rate.
        /// </summary>
        public decimal Gross
        {
            get
            {
                return gross;
            }
            set
            {
                gross = value;
                FirePropertyChanges("Gross");
            }
        }

        public string LineInfo
        {
            get
            {
                return lineInfo;
            }
            set
            {
                lineInfo = value;
                FirePropertyChanges("LineInfo");
            }
        }

        

        

        public string ImagePath
        {
            get
            {
                return imagePath;
            }
            set
            {
                imagePath = value;
                FirePropertyChanges("ImagePath");
            }
        }

        public string ProductGroup
        {
            get
            {
                return productGroup;
            }
            set
            {
                productGroup = value;
                FirePropertyChanges("ProductGroup");
            }
        }



        public string ProductBrand
        {
            get
            {
                return productBrand;
            }
            set
            {
                productBrand = value;
                FirePropertyChanges("ProductBrand");
            }
        }

        public string ProductCategory
        {
            get
            {
                return productCategory;
            }
            set
            {
                productCategory = value;
                FirePropertyChanges("ProductCategory");
            }
        }

        public string ProductSubCategory
        {
            get
            {
                return productSubCategory;
            }
            set
            {
                productSubCategory = value;
                FirePropertyChanges("ProductSubCategory");
            }
        }

        public string ProductType
        {
            get
            {
                return productType;
            }
            set
            {
                productType = value;
                FirePropertyChanges("ProductType");
            }
        }

        public string ProductSubType
        {
            get
            {
                return productSubType;
            }
            set
            {
                productSubType = value;
                FirePropertyChanges("ProductSubType");
            }
        }

        public string ProductStyle
        {
            get
            {
                return productStyle;
            }
            set
            {
                productStyle = value;
                FirePropertyChanges("ProductStyle");
            }
        }

        public string ProductVariant
        {
            get
            {
                return productVariant;
            }
            set
            {
                productVariant = value;
                FirePropertyChanges("ProductVariant");
            }
        }

        public string BarcodeNumber
        {
            get
            {
                return barcodeNumber;
            }
            set
            {
                barcodeNumber = value;
                FirePropertyChanges("BarcodeNumber");
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Raises PropertyChanged first and then updates dependent values, so listeners see the
        /// named property before its knock-on changes, each of which raises its own notification. A
        /// null or empty name raises nothing.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Product cascade; a null Product is swapped for an empty instance, whose own
                    // assignment re-enters this method and runs the lookups below against that
                    // instance.
                    if (propertyName.Equals("Product"))
                    {
                        if (Product == null) { Product = new CommonMstData(); }
                        else if (Product != null)
                        {

                            Description = product.Description;
                            // Balance source depends on which collection holds a line with the
                            // same product Id, checked in order body, input, output; body and
                            // input lines use the header StorageBin and output lines use the
                            // header ToStorageBin. A product present in both the input and output
                            // lists therefore gets the StorageBin balance.
                            if (_viewModel._bodyDataSource.Where(x => x.product.Id.Equals(product.Id)).Count() > 0)
                            {
                                Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product);
                            }
                            else if (_viewModel._inputDataSource.Where(x => x.product.Id.Equals(product.Id)).Count() > 0)
                            {
                                Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product);
                            }
                            else if (_viewModel._outputDataSource.Where(x => x.product.Id.Equals(product.Id)).Count() > 0)
                            {
                                Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.ToStorageBin.Id, Product);
                            }
                            // Base unit data supplies both the unit weight here and the fallback
                            // unit further down.
                            PrivoLia.MstBaseUnitData baseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                            ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);
                            // Setting UnitWeight does not itself recompute TotalWeight; that
                            // happens in the Qty/Rate cascade, which the rate lookup below
                            // triggers.
                            UnitWeight =
                           baseUnitData.Weight;
                            SetProductAttributes();
                            PrivoLia.ItemPreferencesData data = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                            // The preferred sales unit wins when its Id is positive, otherwise the
                            // product base unit is used. Either assignment runs the Unit cascade,
                            // which sets CF and looks up rates for that unit.
                            if (data.SalesUnit.Id > 0)
                            {
                                Unit = data.SalesUnit;
                            }
                            else
                            {
                                Unit = baseUnitData.BaseUnit;
                            }
                            // Runs the rate lookup again with the unit just chosen; the Unit
                            // assignment above has already done the same lookup once.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                        }

                    }
                    else if (propertyName.Equals("Color"))
                    {
                        // Null is replaced with an empty instance, so listeners get a Color
                        // notification with null and then one with the empty instance; Size,
                        // Grade, FromLocation, ProductsGroupMstType, FinishedGood, Executive and
                        // BaseUnit follow the same pattern.
                        if (Color == null) { Color = new CommonMstData(); }

                    }
                    else if (propertyName.Equals("Size"))
                    {
                        if (Size == null) { Size = new CommonMstData(); }

                    }

                    else if (propertyName.Equals("Grade"))
                    {
                        if (Grade == null) { Grade = new CommonMstData(); }

                    }
                    else if (propertyName == "FromLocation")
                    {
                        if (FromLocation == null) { FromLocation = new CommonMstData(); }
                    }
                    else if (propertyName.Equals("ProductsGroupMstType"))
                    {
                        if (ProductsGroupMstType == null) { ProductsGroupMstType = new MstType(); }

                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        // Unit cascade: resolves CF against the current Product's base and
                        // alternative units, then refreshes MRP and rate for the new unit.
                        if (Unit == null) { Unit = new CommonMstData(); }
                        else if (Unit != null)
                        {
                            var baseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                            var alternativeUnitsDataList =
                                _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                            // The base unit always converts with factor 1; setting CF re-enters
                            // the CF cascade and recomputes QtyInBase.
                            if (Unit.Id == baseUnitData.BaseUnit.Id)
                            {
                                this.CF = 1;
                            }
                            else
                            {

                                // The first alternative unit with a matching Id supplies the
                                // factor. For example a unit with factor 12 and a Qty of 3 gives
                                // QtyInBase 36. If no entry matches, CF keeps its previous value.
                                foreach (var item in alternativeUnitsDataList)
                                {
                                    if (item.AlternativeUnit.Id == unit.Id)
                                    {
                                        CF = item.ConversionFactor;
                                        break;
                                    }
                                }
                            }
                        }
                        // Sits outside the null check, so it also runs after a null Unit has been
                        // replaced, by which time the nested assignment has already looked up
                        // rates once.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("FinishedGood"))
                    {
                        if (FinishedGood == null) { FinishedGood = new CommonMstData(); }

                    }
                    else if (propertyName.Equals("CF"))
                    {
                        this.QtyInBase = qty * cf;
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // Order matters: QtyInBase is computed before TotalWeight reads it, and
                        // Gross before GrossInCC reads it. For example Qty 5, CF 12, Rate 2.5,
                        // exchange rate 1.2 and unit weight 0.4 give QtyInBase 60, Gross 12.5,
                        // GrossInCC 15 and TotalWeight 24, and the footer is refreshed last with
                        // all of them in place.
                        QtyInBase = qty * cf;
                        Gross = qty * rate;
                        GrossInCC = gross * _viewModel._headerData.ExchangeRate;
                        TotalWeight = qtyInBase * unitWeight;
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("InPutQty"))
                    {
                        // Input quantity changes drive the view model's two consumption
                        // recalculations, in this order, rather than any value on this line.
                        _viewModel.GetConsumedQtyOfRamaterials();
                        _viewModel.GetConsumedQtyOfRamaterialsForCaptiveInvoice();
                    }

                    else if (propertyName == "Executive")
                    {
                        if (Executive == null) { Executive = new CommonMstData(); }

                    }
                    else if (propertyName == "BaseUnit")
                    {
                        if (BaseUnit == null) { BaseUnit = new CommonMstData(); }

                    }

                }
            }
        }



        /// <summary>
        /// Copies the product's group name and its attribute names (brand, category, subcategory,
        /// type, subtype, style, variant) into display strings; each assignment raises its own
        /// notification. The group comes from the Product object itself, the rest from the
        /// attributes lookup.
        /// </summary>
        void SetProductAttributes()
        {
                var attributesData =
                 _mph.GetMstAttributesDataByGivenId(Product.Id);
                ProductGroup = product.Group.Name;
                ProductBrand = attributesData.Brand.Name;
                ProductCategory = attributesData.Category.Name;
                ProductSubCategory = attributesData.SubCategory.Name;
                ProductType = attributesData.Type.Name;
                ProductSubType = attributesData.SubType.Name;
                ProductStyle = attributesData.Style.Name;
                ProductVariant = attributesData.Variant.Name;

        }

        /// <summary>
        /// Returns the first stock balance row matching all three of branch, location and storage
        /// bin for the product. It returns 0 when the product Id or bin Id is not positive, when
        /// the product has no balance rows, or when no row matches; branch and location Ids are
        /// compared as given, without a positive check. For example, bin 0 gives 0 without any
        /// lookup.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId,long storageBinId, CommonMstData givenProduct )
        {
            if (givenProduct.Id > 0 && storageBinId > 0)
            {
                var balanceDataByp = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (balanceDataByp != null && balanceDataByp.Count > 0)
                {
                    var rateList = balanceDataByp.Where(x =>
                                                      x.BranchId.Equals(branchId)
                                                      && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();

                    if (rateList != null && rateList.Count > 0)
                    {
                        return rateList[0].Balance;
                    }
                }
            }
            return 0.00m;
        }



        /// <summary>
        /// Picks MRP and rate from the product's rate list for the header price list, the line's
        /// current unit and the header date. MRP and Rate are both set to 0 when there is no price
        /// list, when rate fetching is turned off in the login options, when the product has no
        /// rates, or when no entry matches.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {

            var dt = _viewModel._headerData.Date;
            var priceListId = _viewModel._headerData.PriceList.Id;
            if (priceListId > 0)
            {
                List<ItemRatesData> rateList = new List<ItemRatesData>();
                // With the login option set, the list stays empty and the zero branch below is
                // taken.
                if (!LoginUserOptions.DoNotFetchRatesFromProductMst)
                    rateList = _mph.GetMstRatesDataByGivenId(Product.Id);
                if (rateList.Count > 0)
                {
                    // Ordered newest first and then filtered, so the first survivor is the latest
                    // entry effective on or before the header date. With entries from an earlier
                    // and a later date and a header date between them, the earlier entry is
                    // chosen. Entries with equal dates keep their list order, because
                    // OrderByDescending is a stable sort.
                    var item = rateList.OrderByDescending(rd => rd.EffectiveFrom)
                                                     .Where(rd => rd.EffectiveFrom <= dt)
                                                     .Where(rd => rd.PriceList.Id.Equals(priceListId))
                                                     .Where(rd => rd.Unit.Id.Equals(unit.Id));
                    List<ItemRatesData> ratesData = item.ToList();
                    if (ratesData.Count > 0)
                    {
                        // MRP is written before Rate, so when Rate's cascade refreshes the footer
                        // the new MRP is already in place.
                        MRP = ratesData[0].MRP;
                        Rate = ratesData[0].Rate;
                    }
                    else
                    {
                        MRP = 0.00m;
                       
                        Rate = 0.00m;
                    }
                }
                else
                {
                    MRP = 0.00m;
                    
                    Rate = 0.00m;
                }
            }
            else
            {
                MRP = 0.00m;
                
                Rate = 0.00m;
            }
        }
       



        #endregion


    }
}
