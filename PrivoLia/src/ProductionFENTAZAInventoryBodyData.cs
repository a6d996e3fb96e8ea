/*
 * Holds one line of a production inventory voucher and keeps its derived values in step as the
 * user edits it. Every property setter stores its value and calls FirePropertyChanges, which
 * raises PropertyChanged and then runs follow-up work chosen by the property name. Choosing a
 * product loads its description, weight, stock balance, image, attributes, pack setting, size set,
 * unit and price. A unit change picks the conversion factor and reprices. Quantity and rate
 * changes recompute base quantity, gross, converted gross and weight, then ask the owning view
 * model to refresh its footer totals. Header values such as branch, location, storage bin, date,
 * price list and exchange rate come from that view model, and master data comes through
 * MasterPropertiesHelper and database calls that return XML.
 */
using TalleTor;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Newtonsoft.Json;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    public class ProductionFENTAZAInventoryBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// The quantity and money fields feed each other through FirePropertyChanges: Qty and CF
        /// give QtyInBase, and Qty and Rate give Gross.
        /// </summary>
        private decimal qty = 0;
        private decimal cf = 0;
        private decimal qtyInBase = 0;
        private decimal mrp = 0;
        private decimal mrpAmount = 0;
        private decimal rate = 0;
        private decimal gross = 0;
        private string lineInfo = string.Empty;

        private string imagePath = string.Empty;
        /// <summary>
        /// Starts as an empty CommonMstData, so reading Product.Id works before any product is
        /// chosen; FirePropertyChanges also swaps a null assignment for a new empty object here and
        /// for several other master-data properties, but not for StorageBin or Account.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        private string description = string.Empty;
        private decimal balance = 0;
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        private CommonMstData baseUnit = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        /// <summary>
        /// These attribute names are filled by SetProductAttributes each time Product changes. They
        /// are not kept in step with the Brand, Category and SubCategory objects below.
        /// </summary>
        string productGroup = string.Empty, productBrand = string.Empty, productCategory = string.Empty;
        string productSubCategory = string.Empty, productType = string.Empty, productSubType = string.Empty, productStyle = string.Empty;
        string productVariant = string.Empty;
        string barcodeNumber = string.Empty;
        private CommonMstData storageBin = new CommonMstData();
        /// <summary>
        /// FirePropertyChanges replaces this with a fresh empty collection whenever ManualBarcode
        /// or IsUnique changes.
        /// </summary>
        private ObservableCollection<RMAData> rmaDataSource = new ObservableCollection<RMAData>();

        private decimal grossInCC = 0;
        private decimal unitWeight = 0;
        private decimal totalWeight = 0;
        /// <summary>
        /// Every date field takes the clock time at the moment the row is constructed, until
        /// something assigns it.
        /// </summary>
        private DateTime date = DateTime.Now;
        private DateTime refBillDate = DateTime.Now;
        private CommonMstData voucherType = new CommonMstData();
        private string lrNo = string.Empty;
        private DateTime lrDate = DateTime.Now;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private string remarks = string.Empty;
        private CommonMstData party = new CommonMstData();
        private CommonMstData agent = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        private string refBillNo = string.Empty;
        private DateTime dueDate = DateTime.Now;

        /// <summary>
        /// Kept as ints rather than bools; a change to either one clears RMADataSource and
        /// LineInfo.
        /// </summary>
        private int manualBarcode = 0, isUnique = 0;
        private string narration1 = string.Empty;
        private string consignmentNo = string.Empty;
        private string partNo2 = string.Empty;
        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private CommonMstData subCategory = new CommonMstData();
        private decimal pRate = 0;
        private decimal ratioWithVAT = 0;
        private decimal ratioWithoutVAT = 0;
        private decimal salesRate = 0;

        private int add = 0;
        private decimal sRate = 0;
        private decimal availableQty = 0;
        /// <summary>
        /// Starts at 1, and FirePropertyChanges puts it back to 1 when a positive value exceeds
        /// AvailableQty.
        /// </summary>
        private decimal qtyIssued = 1;
        private bool isBarcodeEditable = true;
        private bool isNonInventory = false;
        private long isSerialNoProduct = 0;
        private long currencyId = 0;
        private decimal exchangeRate = 0;
        private CommonMstData sizeSet = new CommonMstData();
        /// <summary>
        /// SetSizeWiseQtys only builds the per-size split when this equals 1. It is reloaded from
        /// the database on each Product change.
        /// </summary>
        private long isPacksWiseOrder = 0;
        private decimal noofPacks = 0;
        /// <summary>
        /// A plain List rather than an observable collection, so the rebuild in SetSizeWiseQtys
        /// raises no collection-change events. Each entry holds one size of the chosen size set,
        /// and Qty is set to the sum of the entries' quantities.
        /// </summary>
        public List<ProductsSizeWiseQtyData> SizesDataSource = new List<ProductsSizeWiseQtyData>();
        private long refRowNo = 0;
        private decimal previousQty = 0;
        private decimal addlCommissionRate = 0;
        private CommonMstData account = new CommonMstData();
        /// <summary>
        /// The owning view model. It supplies _headerData (branch, location, storage bin, date,
        /// price list, exchange rate) and _menuItemId, and its UpdateFooterData is called after
        /// quantity, rate or ratio changes.
        /// </summary>
        private ProductionFENTAZAInventoryViewModel _viewModel;
        /// <summary>
        /// Lookup helper for product master data: base unit, photo, attributes, preferences,
        /// alternative units, balances and rates. Each row creates its own instance.
        /// </summary>
        private MasterPropertiesHelper _mph;
        /// <summary>
        /// Starting with an empty delegate means the event is never null, so raising it needs no
        /// subscriber.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// The view model must not be null, because the Product, Unit, Qty, Rate, ratio and
        /// size-set branches read from it.
        /// </summary>
        public ProductionFENTAZAInventoryBodyData(ProductionFENTAZAInventoryViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }

        public decimal PreviousQty
        {
            get
            {
                return previousQty;
            }

            set
            {
                previousQty = value;
                FirePropertyChanges("PreviousQty");
            }
        }

        public long RefRowNo
        {
            get
            {
                return refRowNo;
            }

            set
            {
                refRowNo = value;
                FirePropertyChanges("RefRowNo");
            }
        }

        public long IsPacksWiseOrder
        {
            get
            {
                return isPacksWiseOrder;
            }

            set
            {
                isPacksWiseOrder = value;
                FirePropertyChanges("IsPacksWiseOrder");
            }
        }

        /// <summary>
        /// Each change reruns SetSizeWiseQtys. When the pack conditions hold, that rescales every
        /// size quantity and Qty.
        /// </summary>
        public decimal NoofPacks
        {
            get
            {
                return noofPacks;
            }

            set
            {
                noofPacks = value;
                FirePropertyChanges("NoofPacks");
            }
        }

        /// <summary>
        /// Each change reruns SetSizeWiseQtys, including a change that replaces a null value with
        /// an empty set.
        /// </summary>
        public CommonMstData SizeSet
        {
            get
            {
                return sizeSet;
            }

            set
            {
                sizeSet = value;
                FirePropertyChanges("SizeSet");
            }
        }

        /// <summary>
        /// This row-level value is not what GrossInCC uses; that calculation multiplies by the
        /// header's ExchangeRate.
        /// </summary>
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

        public long CurrencyId
        {
            get
            {
                return currencyId;
            }

            set
            {
                currencyId = value;
                FirePropertyChanges("CurrencyId");
            }
        }

        public bool IsNonInventory
        {
            get
            {
                return isNonInventory;
            }

            set
            {
                isNonInventory = value;
                FirePropertyChanges("IsNonInventory");
            }
        }

        public long IsSerialNoProduct
        {
            get
            {
                return isSerialNoProduct;
            }

            set
            {
                isSerialNoProduct = value;
                FirePropertyChanges("IsSerialNoProduct");
            }
        }

        public bool IsBarcodeEditable
        {
            get
            {
                return isBarcodeEditable;
            }

            set
            {
                isBarcodeEditable = value;
                FirePropertyChanges("IsBarcodeEditable");
            }
        }

        /// <summary>
        /// The setter accepts any value and raises PropertyChanged with it. The check against
        /// AvailableQty runs afterwards in FirePropertyChanges and may reset the value to 1.
        /// </summary>
        public decimal QtyIssued
        {
            get
            {
                return qtyIssued;
            }

            set
            {
                qtyIssued = value;
                FirePropertyChanges("QtyIssued");
            }
        }

        /// <summary>
        /// This is the upper bound for QtyIssued, but it is checked only when QtyIssued changes.
        /// Lowering AvailableQty later does not re-check an already issued quantity.
        /// </summary>
        public decimal AvailableQty
        {
            get
            {
                return availableQty;
            }

            set
            {
                availableQty = value;
                FirePropertyChanges("AvailableQty");
            }
        }

        public decimal SRate
        {
            get
            {
                return sRate;
            }

            set
            {
                sRate = value;
                FirePropertyChanges("SRate");
            }
        }

        public int Add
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

        public decimal PRate
        {
            get
            {
                return pRate;
            }

            set
            {
                pRate = value;
                FirePropertyChanges("PRate");
            }
        }

        public decimal SalesRate
        {
            get
            {
                return salesRate;
            }

            set
            {
                salesRate = value;
                FirePropertyChanges("SalesRate");
            }
        }

        /// <summary>
        /// A change to either ratio has no row-level effect beyond asking the view model to refresh
        /// its footer.
        /// </summary>
        public decimal RatioWithVAT
        {
            get
            {
                return ratioWithVAT;
            }

            set
            {
                ratioWithVAT = value;
                FirePropertyChanges("RatioWithVAT");
            }
        }

        public decimal RatioWithoutVAT
        {
            get
            {
                return ratioWithoutVAT;
            }

            set
            {
                ratioWithoutVAT = value;
                FirePropertyChanges("RatioWithoutVAT");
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

        public decimal AddlCommissionRate
        {
            get
            {
                return addlCommissionRate;
            }

            set
            {
                addlCommissionRate = value;
                FirePropertyChanges("AddlCommissionRate");
            }
        }

        /// <summary>
        /// Unlike the other properties, this setter raises no PropertyChanged, so a binding to the
        /// old collection is not told of the replacement.
        /// </summary>
        public ObservableCollection<RMAData> RMADataSource
        {
            get
            {
                return rmaDataSource;
            }

            set
            {
                rmaDataSource = value;
            }
        }

        /// <summary>
        /// Formats the date as yyyy-MM-dd. The Date setter notifies only "Date", so a binding to
        /// this string is not refreshed when the date changes.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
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

        public string Driver
        {
            get
            {
                return driver;
            }

            set
            {
                driver = value;
                FirePropertyChanges("Driver");
            }
        }

        public string Vehicle
        {
            get
            {
                return vehicle;
            }

            set
            {
                vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }

        public string Waybill
        {
            get
            {
                return waybill;
            }

            set
            {
                waybill = value;
                FirePropertyChanges("Waybill");
            }
        }

        public string Broker
        {
            get
            {
                return broker;
            }

            set
            {
                broker = value;
                FirePropertyChanges("Broker");
            }
        }

        public DateTime LRDate
        {
            get
            {
                return lrDate;
            }

            set
            {
                lrDate = value;
                FirePropertyChanges("LRDate");
            }
        }

        public string LRNo
        {
            get
            {
                return lrNo;
            }

            set
            {
                lrNo = value;
                FirePropertyChanges("LRNo");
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

        public CommonMstData Party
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

        public CommonMstData Agent
        {
            get
            {
                return agent;
            }

            set
            {
                agent = value;
                FirePropertyChanges("Agent");
            }
        }

        public CommonMstData Account
        {
            get
            {
                return account;
            }

            set
            {
                account = value;
                FirePropertyChanges("Account");
            }
        }

        public CommonMstData Transporter
        {
            get
            {
                return transporter;
            }

            set
            {
                transporter = value;
                FirePropertyChanges("Transporter");
            }
        }

        /// <summary>
        /// Taken from the product's base-unit data when Product changes. TotalWeight is
        /// recalculated only on Qty or Rate changes, so setting UnitWeight alone leaves TotalWeight
        /// as it was.
        /// </summary>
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

        /// <summary>
        /// Holds QtyInBase times UnitWeight, as worked out in the Qty and Rate branch; an assigned
        /// value stays only until the next Qty or Rate change.
        /// </summary>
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

        /// <summary>
        /// Holds Gross times the header's ExchangeRate. It is recalculated together with Gross.
        /// </summary>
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
        /// A plain auto-property that raises no change notification.
        /// </summary>
        public int RNo
        {
            get;
            set;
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

        /// <summary>
        /// Assigning a product runs the whole product load in FirePropertyChanges, which in turn
        /// sets many of the other properties on this row.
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
        /// Filled from GetBalanceByBranchAndLocation when Product changes. It reads 0 when any
        /// header id is missing or no balance row matches.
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

        /// <summary>
        /// Set last in the product load, from the same base-unit lookup used for UnitWeight.
        /// </summary>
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

        /// <summary>
        /// Each assignment recalculates CF against the product's base unit and reprices the row.
        /// </summary>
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
        /// Multiplier from Unit to the base unit. It is 1 when Unit is the base unit, or else the
        /// matching alternative unit's ConversionFactor.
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
        /// Each change recomputes QtyInBase, Gross, GrossInCC and TotalWeight and refreshes the
        /// footer. SetSizeWiseQtys also overwrites Qty with the sum of the per-size quantities.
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
        /// Set either by the price lookup in SetRateMRPAndDiscRateByChangeOfProductOrUnit or
        /// directly; either way it triggers the same recalculation as Qty.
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
        /// Holds Qty times Rate. A value assigned directly is overwritten on the next Qty or Rate
        /// change.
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

        public int ManualBarcode
        {
            get
            {
                return manualBarcode;
            }

            set
            {
                manualBarcode = value;
                FirePropertyChanges("ManualBarcode");
            }
        }

        public int IsUnique
        {
            get
            {
                return isUnique;
            }

            set
            {
                isUnique = value;
                FirePropertyChanges("IsUnique");
            }
        }
        /// <summary>
        /// Central change handler used by every setter. It first notifies listeners, then runs the
        /// follow-up work for that property name. Many branches assign other properties, so their
        /// setters re-enter this method; the order inside a branch decides which values a nested
        /// branch sees.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and triggers no follow-up work.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners see the new value before any dependent property is updated and
                    // notified.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // The product load. The order matters: the pack flag is read before SizeSet is
                    // assigned, and Unit is settled before the final price lookup.
                    if (propertyName.Equals("Product"))
                    {
                        // Assigning an empty product re-enters this method under "Product", so the
                        // full load runs for the empty item before this outer call continues with
                        // it.
                        if (Product == null)
                            Product = new CommonMstData();
                        // Looked up once and used three times: for the weight, as the fallback
                        // unit, and for BaseUnit.
                        MstBaseUnitData baseUnitProds = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        if (Product != null)
                        {
                            Description = product.Description;
                            UnitWeight = baseUnitProds.Weight;
                            // Uses the header's branch, location and storage bin, not this row's
                            // StorageBin.
                            Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product);
                            ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);
                            SetProductAttributes();
                            // Provides the size set and the sales unit applied below.
                            ItemPreferencesData itemPreferencesData = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                            // Queried from the database on every product change rather than taken
                            // from the preferences object above.
                            IsPacksWiseOrder = CheckProductOrdersArePacksWiseOrNot();
                            // This assignment runs SetSizeWiseQtys at once, using the
                            // IsPacksWiseOrder value refreshed just above. A later change to
                            // IsPacksWiseOrder alone does not redo the pack split.
                            SizeSet = itemPreferencesData.SizeSets;
                            // A sales unit with a positive Id wins; otherwise the product's base
                            // unit is used. Either assignment fires the Unit branch, which sets CF
                            // and reprices.
                            if (itemPreferencesData.SalesUnit.Id > 0)
                            {
                                Unit = itemPreferencesData.SalesUnit;
                            }
                            else //set Product base unit
                            {
                                Unit = baseUnitProds.BaseUnit;
                            }
                            // Prices are filtered by unit, so the lookup runs here after Unit has
                            // been settled for the new product.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                        }
                        // Set after the inner block, from the same base-unit lookup taken before
                        // it.
                        BaseUnit = baseUnitProds.BaseUnit;
                    }
                    else if (propertyName.Equals("Brand"))
                    {
                        // The same null guard is used by the branches below: the empty object
                        // re-enters this method once with a non-null value, which ends the chain.
                        if (Brand == null)
                            Brand = new CommonMstData();
                    }
                    else if (propertyName.Equals("Category"))
                    {
                        if (Category == null)
                            Category = new CommonMstData();
                    }
                    else if (propertyName.Equals("SubCategory"))
                    {
                        if (SubCategory == null)
                            SubCategory = new CommonMstData();
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        if (Color == null)
                            Color = new CommonMstData();
                    }
                    else if (propertyName.Equals("Size"))
                    {
                        if (Size == null)
                            Size = new CommonMstData();
                    }                    
                    else if (propertyName.Equals("VoucherType"))
                    {
                        if (VoucherType == null)
                            VoucherType = new CommonMstData();
                    }
                    else if (propertyName.Equals("Party"))
                    {
                        if (Party == null)
                            Party = new CommonMstData();
                    }
                    else if (propertyName.Equals("Agent"))
                    {
                        if (Agent == null)
                            Agent = new CommonMstData();
                    }
                    else if (propertyName.Equals("SizeSet"))
                    {
                        // A new empty set has Id 0, so the SetSizeWiseQtys call leaves
                        // SizesDataSource and Qty untouched.
                        if (SizeSet == null)
                            SizeSet = new CommonMstData();
                        SetSizeWiseQtys();
                    }                    
                    else if (propertyName.Equals("NoofPacks"))
                    {
                        // A new pack count rescales every size quantity and Qty, as long as the
                        // pack-wise conditions in SetSizeWiseQtys hold.
                        SetSizeWiseQtys();
                    }
                    else if (propertyName.Equals("Transporter"))
                    {
                        if (Transporter == null)
                            Transporter = new CommonMstData();
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        // A null unit becomes an empty one, which re-enters this branch to
                        // recalculate CF and prices for Id 0.
                        if (Unit == null)
                            Unit = new CommonMstData();
                        else if (Unit != null)
                        {
                            // Units are compared by Id against the base unit recorded for the
                            // product, not against the BaseUnit property.
                            MstBaseUnitData bUnit = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                            if (Unit.Id == bUnit.BaseUnit.Id)
                                CF = 1;
                            else
                            {
                                // Takes the first alternative unit whose Id matches. If none
                                // matches, CF keeps its previous value. For example, a matching
                                // ConversionFactor of 12 sets CF to 12, and with Qty 3 this gives
                                // QtyInBase 36.
                                List<ItemAlternativeUnitsData> aRelUnits = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                                foreach (ItemAlternativeUnitsData alt in aRelUnits)
                                {
                                    if (alt.AlternativeUnit.Id == unit.Id)
                                    {
                                        CF = alt.ConversionFactor;
                                        break;
                                    }
                                }
                            }
                        }
                        // Runs for every unit change, because a rate row is chosen only when its
                        // unit equals the current unit.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        // Only QtyInBase follows a CF change. Gross, TotalWeight and the footer
                        // wait for the next Qty or Rate change.
                        QtyInBase = Qty * CF;
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // Example: Qty 2, CF 6, Rate 50, header exchange rate 1.5 and UnitWeight
                        // 0.25 give QtyInBase 12, Gross 100, GrossInCC 150 and TotalWeight 3.
                        QtyInBase = Qty * CF;
                        Gross = Qty * Rate;
                        GrossInCC = Gross * _viewModel._headerData.ExchangeRate;
                        TotalWeight = QtyInBase * UnitWeight;
                        // The footer is refreshed only after every row value above has been
                        // updated, so its totals read the new figures.
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("Executive"))
                    {
                        if (Executive == null)
                            Executive = new CommonMstData();
                    }
                    else if (propertyName.Equals("BaseUnit"))
                    {
                        if (BaseUnit == null)
                            BaseUnit = new CommonMstData();
                    }
                    else if (propertyName.Equals("ManualBarcode") || propertyName.Equals("IsUnique"))
                    {
                        // Either barcode flag change discards the RMA entries and clears LineInfo.
                        // The new collection is not announced, because the RMADataSource setter
                        // raises nothing.
                        RMADataSource = new ObservableCollection<RMAData>();
                        LineInfo = string.Empty;
                    }
                    else if (propertyName == "QtyIssued")
                    {
                        // Zero or negative values are left as entered. A positive value above
                        // AvailableQty is reset to 1; for example, with AvailableQty 5, an entry
                        // of 8 becomes 1. When AvailableQty is 0, any positive value is reset.
                        if(QtyIssued > 0)
                        {
                            if(QtyIssued > AvailableQty)
                            {
                                // Writes the field directly so the setter and this branch are not
                                // re-entered, then raises the notification so bindings show 1.
                                qtyIssued = 1;
                                PropertyChanged(this, new PropertyChangedEventArgs("QtyIssued"));
                            }
                        }
                    }
                    else if (propertyName == "RatioWithoutVAT" || propertyName == "RatioWithVAT")
                    {
                        // The ratios have no row-level calculation; only the footer totals depend
                        // on them.
                        _viewModel.UpdateFooterData();
                    }
                }
            }
        }
        /// <summary>
        /// Reads the product's pack-wise ordering flag from the database's item-preference data. It
        /// returns 0 when there is no product, the product Id is not positive, the result is empty,
        /// or no element carries the attribute.
        /// </summary>
        private Int64 CheckProductOrdersArePacksWiseOrNot()
        {
            Int64 PacksWiseOrder = 0;
            if (Product != null && Product.Id > 0)
            {
                // The request is an XML element carrying the product Id and the item-preference
                // type Id as attributes.
                XElement xeleModalData = new XElement("ProductsData",
                        new XAttribute("ProductId", Product.Id),
                        new XAttribute("TypeId", Convert.ToInt32(MstTypeId.MstTypeId_ItemPreference)));
                // The stored procedure's reply comes back as an XML string, which is parsed below.
                var resDbResults = new DataConnHelper().GetResultFromDataBase(SPName.theSP_GetRequiredModalData.ToString(), xeleModalData, TransType.Trans_Type_MstProductPreference.ToString());
                if(!string.IsNullOrEmpty(resDbResults))
                {
                    XElement xResults = XElement.Parse(resDbResults);
                    if(xResults.HasElements)
                    {
                        // Every child element is read, so when several carry IsPacksWiseOrder, the
                        // last one sets the result.
                        foreach(var xele in xResults.Elements())
                        {
                            if (xele.Attribute("IsPacksWiseOrder") != null)
                                PacksWiseOrder = Convert.ToInt64(xele.Attribute("IsPacksWiseOrder").Value);
                        }
                    }
                }
            }
            return PacksWiseOrder;
        }
        /// <summary>
        /// Rebuilds the per-size quantities from the chosen size set and sets Qty to their total.
        /// It acts only for pack-wise products in the production forwarding register menu with a
        /// size set whose Id is positive; in every other case the list and Qty stay as they were.
        /// </summary>
        private void SetSizeWiseQtys()
        {            
            if (IsPacksWiseOrder == 1)
            {   
                if (_viewModel._menuItemId == Convert.ToInt32(MenuItemId.MenuItem_Production_Forwarding_Register))
                {
                    if(SizeSet != null && SizeSet.Id > 0)
                    {
                        // The size set is queried by its Id alone; the product is not part of this
                        // request.
                        XElement xeleProduce = new XElement("ProductsData", new XAttribute("SizeSetId", SizeSet.Id));
                        string Res = new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.theSP_GetRequiredModalData.ToString(), xeleProduce, LandevelEnums.TransType.Trans_Type_MstProductSizeSets.ToString());

                        if (!string.IsNullOrEmpty(Res))
                        {
                            XElement xData = XElement.Parse(Res);
                            if (xData != null)
                            {
                                // The list is cleared only after a non-empty reply arrives, so an
                                // empty reply keeps the previous sizes.
                                SizesDataSource.Clear();
                                foreach (var xele in xData.Elements())
                                {
                                    // Each returned element becomes one entry, with its size
                                    // resolved from the SizeId attribute.
                                    ProductsSizeWiseQtyData productsSizeWiseQtyData = new ProductsSizeWiseQtyData(new ProductsSizeWiseQtyViewModel());
                                    if (xele.Attribute("SizeId") != null)
                                        productsSizeWiseQtyData.Size = new ListHelper().GetMasterDataFromDataBaseUsingMstId(xele.Attribute("SizeId").Value);
                                    // The Sequence value multiplies the pack count. For example,
                                    // with NoofPacks 4 and Sequence values 1, 2 and 3, the
                                    // quantities are 4, 8 and 12, and Qty becomes 24.
                                    if (xele.Attribute("Sequence") != null)
                                        productsSizeWiseQtyData.Qty = NoofPacks * Convert.ToDecimal(xele.Attribute("Sequence").Value);
                                    SizesDataSource.Add(productsSizeWiseQtyData);
                                }
                                // Assigning Qty fires the Qty branch, so base quantity, gross,
                                // weight and the footer follow the new total.
                                Qty = SizesDataSource.Sum(x => x.Qty);
                            }
                        }
                    }
                    
                }
            }

        }
        /// <summary>
        /// Copies the product's classification names into the display properties. Each assignment
        /// raises its own change notification.
        /// </summary>
        private void SetProductAttributes()
        {
            ItemAttributesData itemAttributesData = _mph.GetMstAttributesDataByGivenId(Product.Id);
            // The group name comes from the selected product record itself; the other names come
            // from the attributes lookup above.
            ProductGroup = product.Group.Name;
            ProductBrand = itemAttributesData.Brand.Name;
            ProductCategory = itemAttributesData.Category.Name;
            ProductSubCategory = itemAttributesData.SubCategory.Name;
            ProductType = itemAttributesData.Type.Name;
            ProductSubType = itemAttributesData.SubType.Name;
            ProductStyle = itemAttributesData.Style.Name;
            ProductVariant = itemAttributesData.Variant.Name;
        }
        /// <summary>
        /// Returns the stock balance of a product for one branch, location and storage bin. If any
        /// of the four ids is not positive, it returns 0 without a lookup.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct) // Balance Changes
        {
            if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
            {
                List<ItemBalanceData> givenProductBalances = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);

                if (givenProductBalances != null && givenProductBalances.Count > 0)
                {
                    // Every id must match exactly. If several rows match, the first one in the
                    // helper's list order supplies the balance.
                    List<ItemBalanceData> IBD = givenProductBalances.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId)
                    && x.StorageBinId.Equals(storageBinId)).ToList();

                    if (IBD != null && IBD.Count > 0)
                    {
                        return IBD[0].Balance;
                    }
                    else
                        return 0;
                }
            }
            return 0;

        }

        /// <summary>
        /// Sets MRP and Rate from the product's rate list for the header's price list and date and
        /// this row's unit. Setting Rate fires the Qty and Rate branch, so Gross and the footer
        /// follow the new price.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            // The header date decides which rate rows are already in force.
            DateTime headerDt = _viewModel._headerData.Date;
            long pricelist = _viewModel._headerData.PriceList.Id;

            // Without a price list (Id not positive), both MRP and Rate are set to 0.
            if (pricelist > 0)
            {
                List<ItemRatesData> rateDataSoucrce = new List<ItemRatesData>();

                rateDataSoucrce = _mph.GetMstRatesDataByGivenId(Product.Id);
                if (rateDataSoucrce.Count > 0)
                {
                    // Keeps rows in force on or before the header date with the same price list
                    // and unit, newest first. For example, rows effective 30 days and 5 days
                    // before the header date, plus one effective the day after it, leave the 5-day
                    // row first. The stable sort keeps list order when two rows share a date.
                    var sortedSource = from rd in rateDataSoucrce
                                       orderby rd.EffectiveFrom descending
                                       where rd.EffectiveFrom <= headerDt
                                       where rd.PriceList.Id.Equals(pricelist)
                                       where rd.Unit.Id.Equals(unit.Id)
                                       select rd;

                    List<ItemRatesData> rateData = sortedSource.ToList();

                    // The first row is the most recent rate in force, and it supplies both MRP and
                    // Rate.
                    if (rateData.Count > 0)
                    {
                        MRP = rateData[0].MRP;
                        Rate = rateData[0].Rate;
                    }
                    else
                    {
                        // No row matched the price list, unit and date, so both values are set to
                        // 0 rather than left at earlier values.
                        MRP = 0;
                        Rate = 0;
                    }
                }
                else //set to zero
                {
                    MRP = 0;
                    Rate = 0;
                }
            }
            else //set to zero
            {
                MRP = 0;
                Rate = 0;
            }
        }
    }
}
