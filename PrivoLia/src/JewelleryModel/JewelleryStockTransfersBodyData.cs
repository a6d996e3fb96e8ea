/*
 * Models one editable row of a jewellery stock-transfer document as a bindable object. It keeps
 * product, unit, price, weight, wastage and stone values, and each notifying setter passes through
 * FirePropertyChanges. That method raises PropertyChanged and then branches on the property name.
 * Depending on the name, it swaps a null master object for an empty one, loads product master data
 * through MasterPropertiesHelper, derives the unit conversion factor, or recomputes dependent
 * weights and amounts. Those recomputations assign further properties, so one edit can cascade
 * through several branches. Price and balance lookups read the owning view model's header data, so
 * that header must be filled in before Product or Unit is assigned.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia.JewelleryModel
{
    /// <summary>
    /// FirePropertyChanges replaces a null with a fresh empty object for Product, Unit, BaseUnit,
    /// Color, Size, NewColor, NewSize, VoucherType, Party, Agent, Transporter, Executive, Currency,
    /// Rack, CostCentre and ProductsGroupMstType. Code can then read .Id on these without a null
    /// test. Brand, Category, SubCategory, Type, SubType, Style, Variant, StorageBin and
    /// ToStorageBin get no such replacement.
    /// </summary>
    public class JewelleryStockTransfersBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model. Its _headerData supplies the date, price list, branch, location,
        /// storage bin and edit bin id, bvh validates barcode types, and UpdateFooterData refreshes
        /// totals. It must be non-null before Product, Unit, WastagePercentage or StonesWeight is
        /// assigned, because those branches dereference it.
        /// </summary>
        private JewelleryStockTransfersViewModel _viewModel;

        /// <summary>
        /// Every master-data lookup in this class goes through this helper. It is created in the
        /// constructor, and no setter can run before the constructor body.
        /// </summary>
        private MasterPropertiesHelper _mph = null;
        /// <summary>
        /// When Qty or RawWeight changes, qty is copied into QtyInBase as is; cf is written only by
        /// the Unit branch of FirePropertyChanges.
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
        private CommonMstData product = new CommonMstData();
        private string description = string.Empty;
        private decimal balance = 0;
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        private CommonMstData baseUnit = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private string productGroup = string.Empty;
        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private string productSubCategory = string.Empty;
        private string productType = string.Empty;
        private string productSubType = string.Empty;
        private string productStyle = string.Empty;
        private string productVariant = string.Empty;
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData toStorageBin = new CommonMstData();

        private decimal unitWeight = 0;
        private decimal totalWeight = 0;

        /// <summary>
        /// date, refBillDate, lrDate and dueDate start at the construction time, while expiryDate
        /// below starts at the session's default date.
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
        private string narration1 = string.Empty;
        private string narration4 = string.Empty;
        private string narration5 = string.Empty;
        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private CommonMstData subCategory = new CommonMstData();
        private string consignmentNo = string.Empty;
        private string partNo2 = string.Empty;

        private decimal pRate = 0;
        private decimal ratioWithVAT = 0;
        private decimal ratioWithoutVAT = 0;
        private decimal salesRate = 0;
        private bool isNonInventory = false;
        /// <summary>
        /// Kept as a long and passed to the view model's barcode validator in
        /// GetBarcodeProductBalanceByBranchAndLocation.
        /// </summary>
        private long isSerialNoProduct = 0;
        private decimal exchangeRate = 0;
        private CommonMstData currency = new CommonMstData();
        private DateTime expiryDate = LoginUserSession._defaultDate;
        private string toolTip = string.Empty;
        /// <summary>
        /// Added to the stock balance when a Product is loaded while the header storage bin equals
        /// the header's edit bin id.
        /// </summary>
        private decimal pendingRaisedQty = 0;
        private decimal marginPercentage = 0;
        private decimal saleDiscPercentage = 0;
        private CommonMstData type = new CommonMstData();
        private CommonMstData subType = new CommonMstData();
        private CommonMstData style = new CommonMstData();
        private CommonMstData variant = new CommonMstData();
        private MstType productsGroupMstType = new MstType();
        private CommonMstData rack = new CommonMstData();
        private string styleNo = string.Empty;
        private int uplug = 0;
        private string hSN = string.Empty;
        private string oldConsignmentNo = string.Empty;
        private decimal oldRWVAT = 0;
        private decimal oldRWOVAT = 0;
        private CommonMstData costCentre = new CommonMstData();
        private decimal schemeQty = 0;
        private decimal schemeDiscRate = 0;

        /// <summary>
        /// The weight and amount fields below are tied together by FirePropertyChanges. GrossWeight
        /// = Qty × RawWeight − StonesWeight, WastageGrams = RawWeight / 100 × WastagePercentage,
        /// and TotalWeight = GrossWeight + WastageGrams + StonesWeight. On the money side,
        /// GoldAmount = GrossWeight × Gold, WastageAmount = Gold × WastageGrams, and TotalAmount =
        /// GoldAmount + WastageAmount + MakingCharges + StonesCharges.
        /// </summary>
        private decimal rawWeight = 0;
        private decimal grossWeight = 0;
        private decimal gold = 0;
        private decimal goldAmount = 0;
        private decimal wastagePercentage = 0;
        private decimal wastageGrams = 0;
        private decimal wastageAmount = 0;
        private decimal amountPlusWastageAmount = 0;
        private decimal makingCharges = 0;
        private decimal stonesWeight = 0;
        private decimal stonesCharges = 0;
        private decimal grossPlusWstWeight = 0;
        private decimal totalAmount = 0;
        private decimal stoneCarat = 0;
        /// <summary>
        /// Multiplier from StoneCarat to StonesWeight. With the default, 5 carats give a
        /// StonesWeight of 5 × 0.2 = 1.0.
        /// </summary>
        private decimal stoneCF = 0.2m;
        private decimal givenPercentage = 0;
        private decimal actualWeight = 0;
        /// <summary>
        /// Per-stone detail rows for this line. Nothing in this class derives StonesWeight or
        /// StonesCharges from them.
        /// </summary>
        private ObservableCollection<RalbeFen.Jewellery.StoneDeatilsData> _stonesDataSource = new ObservableCollection<RalbeFen.Jewellery.StoneDeatilsData>();
        private string stoneDetailsListStr = string.Empty;
        private string code = string.Empty;
        private CommonMstData newColor = new CommonMstData();
        private CommonMstData newSize = new CommonMstData();
        
        private decimal grossInCC = 0;

        public CommonMstData NewColor { get { return newColor; } set { newColor = value; FirePropertyChanges("NewColor"); } }
        public CommonMstData NewSize { get { return newSize; } set { newSize = value; FirePropertyChanges("NewSize"); } }
        public string Code { get { return code; } set { code = value; FirePropertyChanges("Code"); } }
        public string StoneDetailsListStr { get { return stoneDetailsListStr; } set { stoneDetailsListStr = value; FirePropertyChanges("StoneDetailsListStr"); } }

        /// <summary>
        /// Assigning a new collection raises no PropertyChanged. Bindings only see changes made
        /// inside the collection already bound.
        /// </summary>
        public ObservableCollection<RalbeFen.Jewellery.StoneDeatilsData> StonesDataSource { get { return _stonesDataSource; } set { _stonesDataSource = value; } }

        public decimal ActualWeight { get { return actualWeight; } set { actualWeight = value; FirePropertyChanges("ActualWeight"); } }

        public decimal GivenPercentage { get { return givenPercentage; } set { givenPercentage = value; FirePropertyChanges("GivenPercentage"); } }
        public decimal StoneCF { get { return stoneCF; } set { stoneCF = value; FirePropertyChanges("StoneCF"); } }
        public decimal StoneCarat { get { return stoneCarat; } set { stoneCarat = value; FirePropertyChanges("StoneCarat"); } }
        public decimal RawWeight { get { return rawWeight; } set { rawWeight = value; FirePropertyChanges("RawWeight"); } }
        public decimal GrossWeight { get { return grossWeight; } set { grossWeight = value; FirePropertyChanges("GrossWeight"); } }
        public decimal Gold { get { return gold; } set { gold = value; FirePropertyChanges("Gold"); } }
        public decimal GoldAmount { get { return goldAmount; } set { goldAmount = value; FirePropertyChanges("GoldAmount"); } }
        public decimal WastagePercentage { get { return wastagePercentage; } set { wastagePercentage = value; FirePropertyChanges("WastagePercentage"); } }
        public decimal WastageGrams { get { return wastageGrams; } set { wastageGrams = value; FirePropertyChanges("WastageGrams"); } }
        public decimal WastageAmount { get { return wastageAmount; } set { wastageAmount = value; FirePropertyChanges("WastageAmount"); } }
        public decimal AmountPlusWastageAmount { get { return amountPlusWastageAmount; } set { amountPlusWastageAmount = value; FirePropertyChanges("AmountPlusWastageAmount"); } }
        public decimal MakingCharges { get { return makingCharges; } set { makingCharges = value; FirePropertyChanges("MakingCharges"); } }
        public decimal StonesWeight { get { return stonesWeight; } set { stonesWeight = value; FirePropertyChanges("StonesWeight"); } }
        public decimal StonesCharges { get { return stonesCharges; } set { stonesCharges = value; FirePropertyChanges("StonesCharges"); } }
        public decimal GrossPlusWstWeight { get { return grossPlusWstWeight; } set { grossPlusWstWeight = value; FirePropertyChanges("GrossPlusWstWeight"); } }

        public decimal TotalAmount { get { return totalAmount; } set { totalAmount = value; FirePropertyChanges("TotalAmount"); } }

        public decimal SchemeDiscRate { get { return schemeDiscRate; } set { schemeDiscRate = value; FirePropertyChanges("SchemeDiscRate"); } }
        public decimal SchemeQty { get { return schemeQty; } set { schemeQty = value; FirePropertyChanges("SchemeQty"); } }

        public CommonMstData CostCentre { get { return costCentre; } set { costCentre = value; FirePropertyChanges("CostCentre"); } }

        public decimal OldRWOVAT { get { return oldRWOVAT; } set { oldRWOVAT = value; FirePropertyChanges("OldRWOVAT"); } }
        public decimal OldRWVAT { get { return oldRWVAT; } set { oldRWVAT = value; FirePropertyChanges("OldRWVAT"); } }
        public string OldConsignmentNo { get { return oldConsignmentNo; } set { oldConsignmentNo = value; FirePropertyChanges("OldConsignmentNo"); } }
        public string HSN { get { return hSN; } set { hSN = value; FirePropertyChanges("HSN"); } }
        public int UPLUG { get { return uplug; } set { uplug = value; FirePropertyChanges("UPLUG"); } }
        public MstType ProductsGroupMstType { get { return productsGroupMstType; } set { productsGroupMstType = value; FirePropertyChanges("ProductsGroupMstType"); } }
        public CommonMstData Style { get { return style; } set { style = value; FirePropertyChanges("Style"); } }
        public CommonMstData SubType { get { return subType; } set { subType = value; FirePropertyChanges("SubType"); } }
        public CommonMstData Type { get { return type; } set { type = value; FirePropertyChanges("Type"); } }
        public CommonMstData Variant { get { return variant; } set { variant = value; FirePropertyChanges("Variant"); } }

        public decimal MarginPercentage { get { return marginPercentage; } set { marginPercentage = value; FirePropertyChanges("MarginPercentage"); } }
        public decimal SaleDiscPercentage { get { return saleDiscPercentage; } set { saleDiscPercentage = value; FirePropertyChanges("SaleDiscPercentage"); } }
        public decimal PendingRaisedQty { get { return pendingRaisedQty; } set { pendingRaisedQty = value; FirePropertyChanges("PendingRaisedQty"); } }
        public string ToolTip { get { return toolTip; } set { toolTip = value; FirePropertyChanges("ToolTip"); } }
        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set
            {
                expiryDate = value;
                FirePropertyChanges("ExpiryDate");
            }
        }

        /// <summary>
        /// Read-only text forms of expiryDate in fixed patterns. The ExpiryDate setter raises only
        /// "ExpiryDate", so no change is announced for these derived strings.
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
        /// Produces the same "yyyy-MM-dd" text as ExpiryDateAsString.
        /// </summary>
        public string ExpiryDateAsyyyyMMdd
        {
            get
            {
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }
        public decimal ExchangeRate { get { return exchangeRate; } set { exchangeRate = value; FirePropertyChanges("ExchangeRate"); } }
        public CommonMstData Currency { get { return currency; } set { currency = value; FirePropertyChanges("Currency"); } }

        public bool IsNonInventory { get { return isNonInventory; } set { isNonInventory = value; FirePropertyChanges("IsNonInventory"); } }
        public long IsSerialNoProduct { get { return isSerialNoProduct; } set { isSerialNoProduct = value; FirePropertyChanges("IsSerialNoProduct"); } }
        public CommonMstData Rack { get { return rack; } set { rack = value; FirePropertyChanges("Rack"); } }
        public string StyleNo { get { return styleNo; } set { styleNo = value; FirePropertyChanges("StyleNo"); } }

        public CommonMstData Brand { get { return brand; } set { brand = value; FirePropertyChanges("Brand"); } }
        public CommonMstData Category { get { return category; } set { category = value; FirePropertyChanges("Category"); } }
        public CommonMstData SubCategory { get { return subCategory; } set { subCategory = value; FirePropertyChanges("SubCategory"); } }
        public string ConsignmentNo { get { return consignmentNo; } set { consignmentNo = value; FirePropertyChanges("ConsignmentNo"); } }
        public string PartNo2 { get { return partNo2; } set { partNo2 = value; FirePropertyChanges("PartNo2"); } }
        public decimal SalesRate { get { return salesRate; } set { salesRate = value; FirePropertyChanges("SalesRate"); } }
        public decimal RatioWithoutVAT { get { return ratioWithoutVAT; } set { ratioWithoutVAT = value; FirePropertyChanges("RatioWithoutVAT"); } }
        public decimal RatioWithVAT { get { return ratioWithVAT; } set { ratioWithVAT = value; FirePropertyChanges("RatioWithVAT"); } }

        public decimal PRate { get { return pRate; } set { pRate = value; FirePropertyChanges("PRate"); } }

        /// <summary>
        /// Unlike the neighbouring properties, this setter raises no PropertyChanged.
        /// </summary>
        public string Narration1 { get { return narration1; } set { narration1 = value; } }
        public string Narration4 { get { return narration4; } set { narration4 = value; FirePropertyChanges("Narration4"); } }
        public string Narration5 { get { return narration5; } set { narration5 = value; FirePropertyChanges("Narration5"); } }
        public DateTime DueDate { get { return dueDate; } set { dueDate = value; FirePropertyChanges("DueDate"); } }

        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanges("Remarks"); } }
        public string Driver { get { return driver; } set { driver = value; FirePropertyChanges("Driver"); } }
        public string Vehicle { get { return vehicle; } set { vehicle = value; FirePropertyChanges("Vehicle"); } }
        public string Waybill { get { return waybill; } set { waybill = value; FirePropertyChanges("Waybill"); } }
        public string Broker { get { return broker; } set { broker = value; FirePropertyChanges("Broker"); } }

        public DateTime LRDate { get { return lrDate; } set { lrDate = value; FirePropertyChanges("LRDate"); } }
        public string LRNo { get { return lrNo; } set { lrNo = value; FirePropertyChanges("LRNo"); } }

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
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }

        /// <summary>
        /// Text of the line date in "yyyy-MM-dd". It is not announced when Date changes.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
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

        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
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

        /// <summary>
        /// Plain auto-property with no change notification.
        /// </summary>
        public int RNo { get; set; }

        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanges("StorageBin");
            }
        }

        public CommonMstData ToStorageBin
        {
            get { return toStorageBin; }
            set
            {
                toStorageBin = value;
                FirePropertyChanges("ToStorageBin");
            }
        }

        /// <summary>
        /// Carries no derivation: FirePropertyChanges has no branch for "GrossInCC".
        /// </summary>
        public decimal GrossInCC
        {
            get { return grossInCC; }
            set
            {
                grossInCC = value;
                FirePropertyChanges("GrossInCC");
            }
        }

        public CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanges("Product");
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanges("Description");
            }
        }

        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanges("Balance");
            }
        }

        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanges("Color");
            }
        }

        public CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value;
                FirePropertyChanges("Size");
            }
        }

        public CommonMstData BaseUnit
        {
            get { return baseUnit; }
            set
            {
                baseUnit = value;
                FirePropertyChanges("BaseUnit");
            }
        }

        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                FirePropertyChanges("Unit");
            }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }

        public decimal CF
        {
            get { return cf; }
            set
            {
                cf = value;
                FirePropertyChanges("CF");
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

        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FirePropertyChanges("QtyInBase");
            }
        }

        public decimal MRP
        {
            get { return mrp; }
            set
            {
                mrp = value;
                FirePropertyChanges("MRP");
            }
        }

        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set
            {
                mrpAmount = value;
                FirePropertyChanges("MRPAmount");
            }
        }

        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanges("Rate");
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

        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanges("LineInfo");
            }
        }

        public string ImagePath
        {
            get { return imagePath; }
            set
            {
                imagePath = value;
                FirePropertyChanges("ImagePath");
            }
        }

        public string ProductGroup
        {
            get { return productGroup; }
            set
            {
                productGroup = value;
                FirePropertyChanges("ProductGroup");
            }
        }

        public string ProductBrand
        {
            get { return productBrand; }
            set
            {
                productBrand = value;
                FirePropertyChanges("ProductBrand");
            }
        }

        public string ProductCategory
        {
            get { return productCategory; }
            set
            {
                productCategory = value;
                FirePropertyChanges("ProductCategory");
            }
        }

        public string ProductSubCategory
        {
            get { return productSubCategory; }
            set
            {
                productSubCategory = value;
                FirePropertyChanges("ProductSubCategory");
            }
        }

        public string ProductType
        {
            get { return productType; }
            set
            {
                productType = value;
                FirePropertyChanges("ProductType");
            }
        }

        public string ProductSubType
        {
            get { return productSubType; }
            set
            {
                productSubType = value;
                FirePropertyChanges("ProductSubType");
            }
        }

        public string ProductStyle
        {
            get { return productStyle; }
            set
            {
                productStyle = value;
                FirePropertyChanges("ProductStyle");
            }
        }

        public string ProductVariant
        {
            get { return productVariant; }
            set
            {
                productVariant = value;
                FirePropertyChanges("ProductVariant");
            }
        }

        /// <summary>
        /// The event starts with an empty handler, and outside code can only add or remove
        /// handlers. So the null check in FirePropertyChanges passes, and the dependent
        /// recalculations run even with no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Stores the owning view model and creates the lookup helper; nothing is loaded until
        /// Product is assigned.
        /// </summary>
        public JewelleryStockTransfersBodyData(JewelleryStockTransfersViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// Raises PropertyChanged first and only then updates derived values, so subscribers see
        /// the new value before dependents catch up. A null or empty name does nothing. Names are
        /// matched case-sensitively. Assignments inside a branch call back into this method, so
        /// derived updates happen recursively before the outer branch continues.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("Product"))
                    {
                        // Assigning the empty object re-enters this method with "Product", which
                        // runs the whole branch once for the empty product. The outer call then
                        // continues below with that same object, so a null assignment performs the
                        // lookups twice.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }

                        // Fetched before the null test because BaseUnit is assigned from it at the
                        // end of the branch in every case.
                        var mBUDObj = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        // Product was made non-null just above, so this block normally runs.
                        if (Product != null)
                        {
                            var itemPreferencesData = _mph.GetMstPreferencesDataByGivenId(Product.Id);

                            Description = product.Description;
                            HSN = mBUDObj.HSN;
                            UnitWeight = mBUDObj.Weight;
                            // Written to the field, not the property, so no "IsNonInventory"
                            // change is raised, unlike IsSerialNoProduct on the next line.
                            isNonInventory = Convert.ToBoolean(mBUDObj.IsNonInventory);
                            IsSerialNoProduct = mBUDObj.IsSerialNoProduct;

                            // With RMA enabled, Balance is not touched here. The barcode-aware
                            // lookup GetBarcodeProductBalanceByBranchAndLocation serves that mode
                            // instead.
                            if (!LoginUserOptions.EnableRMA)
                            {
                                // When the header storage bin equals the edit bin id, the pending
                                // quantity is added on top of the stored balance. A stored balance
                                // of 10 with pendingRaisedQty 3 gives Balance 13; any other bin
                                // gives 10.
                                if (_viewModel._headerData.StorageBin.Id == _viewModel._headerData.EditBinId)
                                    Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product.Id) + pendingRaisedQty;
                                else
                                    Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product.Id);
                            }

                            ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);

                            // Reads product.Group and the attribute sub-objects, so these must be
                            // non-null for the loaded product.
                            SetProductAttributes();

                            // A sales unit with a positive Id from the item preferences wins;
                            // otherwise the base unit is used. The Unit assignment re-enters the
                            // Unit branch, which sets CF and runs the rate lookup once. The call
                            // below then runs it a second time.
                            if (itemPreferencesData.SalesUnit.Id > 0)
                            {
                                Unit = itemPreferencesData.SalesUnit;
                            }
                            else
                            {
                                Unit = mBUDObj.BaseUnit;
                            }

                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                        }

                        // Runs after Unit has been chosen. The BaseUnit branch only swaps a null
                        // for an empty object.
                        BaseUnit = mBUDObj.BaseUnit;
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
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "NewColor")
                    {
                        if (NewColor == null)
                        {
                            NewColor = new CommonMstData();
                        }
                    }
                    else if (propertyName == "NewSize")
                    {
                        if (NewSize == null)
                        {
                            NewSize = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Party"))
                    {
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            Transporter = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        // A null Unit becomes an empty one. That assignment re-enters this branch
                        // with a non-null unit, so the CF search and the rate lookup run there as
                        // well as at the end of this outer call.
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }
                        else
                        {
                            // Uses Product.Id. Product starts as an empty object and is never left
                            // null by its setter, so this read does not need a null test.
                            var mBUDObj = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                            // Matching the product's base unit fixes CF at 1 without consulting
                            // the alternative units.
                            if (Unit.Id == mBUDObj.BaseUnit.Id)
                            {
                                CF = 1;
                            }
                            else
                            {
                                // The first alternative unit whose Id equals the current unit
                                // supplies CF. For example, a matching entry with ConversionFactor
                                // 12 gives CF 12. If none match, CF keeps whatever value it had
                                // before.
                                var alternativeUnitsList = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);

                                foreach (var data in alternativeUnitsList)
                                {
                                    if (data.AlternativeUnit.Id == unit.Id)
                                    {
                                        CF = data.ConversionFactor;
                                        break;
                                    }
                                }
                            }
                        }
                        // Runs for both the null and non-null cases, so MRP and Rate always follow
                        // the unit that is now set.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName == "GrossWeight")
                    {
                        // WastageAmount is not recomputed here because it depends only on Gold and
                        // WastageGrams. Example: GrossWeight 10, WastageGrams 0.5, StonesWeight 1
                        // and Gold 50 give GrossPlusWstWeight 10.5, TotalWeight 11.5 and
                        // GoldAmount 500.
                        GrossPlusWstWeight = GrossWeight + WastageGrams;
                        TotalWeight = GrossWeight + WastageGrams + StonesWeight;
                        GoldAmount = GrossWeight * Gold;
                        AmountPlusWastageAmount = GoldAmount + WastageAmount;
                        TotalAmount = GoldAmount + WastageAmount + MakingCharges + StonesCharges;
                    }
                    else if (propertyName == "Qty" || propertyName == "RawWeight")
                    {
                        // Example: Qty 2, RawWeight 6 and StonesWeight 1 give GrossWeight 2 × 6 −
                        // 1 = 11, and that assignment cascades through the GrossWeight branch.
                        // WastageGrams is not refreshed here; it follows RawWeight only when
                        // WastagePercentage is assigned again.
                        QtyInBase = qty;
                        GrossWeight = Qty * RawWeight - StonesWeight;
                    }
                    else if (propertyName == "Gold")
                    {
                        // WastageAmount has no branch of its own, so the sums that use it are
                        // rebuilt here after it changes.
                        GoldAmount = GrossWeight * Gold;
                        WastageAmount = Gold * WastageGrams;
                        AmountPlusWastageAmount = GoldAmount + WastageAmount;
                        TotalAmount = GoldAmount + WastageAmount + MakingCharges + StonesCharges;
                    }
                    else if (propertyName == "WastagePercentage")
                    {
                        // Uses RawWeight for one piece, not Qty × RawWeight. RawWeight 10 at 8
                        // percent gives WastageGrams 0.8. That assignment cascades through the
                        // WastageGrams branch before the footer is refreshed.
                        WastageGrams = (RawWeight / 100) * WastagePercentage;
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName == "WastageGrams")
                    {
                        // Rebuilds every value that uses WastageGrams, mirroring the GrossWeight
                        // branch plus WastageAmount.
                        WastageAmount = Gold * WastageGrams;
                        AmountPlusWastageAmount = GoldAmount + WastageAmount;
                        GrossPlusWstWeight = GrossWeight + WastageGrams;
                        TotalWeight = GrossWeight + WastageGrams + StonesWeight;
                        TotalAmount = GoldAmount + WastageAmount + MakingCharges + StonesCharges;
                    }
                    else if (propertyName == "MakingCharges")
                    {
                        // Only the total uses MakingCharges, so nothing else needs recomputing.
                        TotalAmount = GoldAmount + WastageAmount + MakingCharges + StonesCharges;
                    }
                    else if (propertyName == "StonesWeight")
                    {
                        // StonesWeight is checked against Qty * RawWeight, the raw weight of all
                        // pieces. A value above it is reset to zero along with StoneCarat.
                        if (StonesWeight <= Qty * RawWeight)
                        {
                            // With Qty 2, RawWeight 6 and StonesWeight 1, GrossWeight becomes 11.
                            // Its own branch already sets TotalWeight to 11 + WastageGrams + 1,
                            // and the next line assigns the same value again. The footer is
                            // refreshed after the cascade.
                            GrossWeight = Qty * RawWeight - StonesWeight;
                            TotalWeight = GrossWeight + WastageGrams + StonesWeight;
                            _viewModel.UpdateFooterData();
                        }
                        else
                        {
                            // Assigning zero re-enters this branch. For a non-negative Qty ×
                            // RawWeight the zero passes the check, so GrossWeight and the footer
                            // are recomputed. The StoneCarat reset then re-enters the StoneCarat
                            // branch, which sets StonesWeight to zero once more.
                            StonesWeight = 0;
                            StoneCarat = 0;                            
                        }
                    }
                    else if (propertyName == "StonesCharges")
                    {
                        // Only the total uses StonesCharges; it is entered directly and not
                        // derived from the stone rows.
                        TotalAmount = GoldAmount + WastageAmount + MakingCharges + StonesCharges;
                    }
                    else if (propertyName == "StoneCarat")
                    {
                        // 5 carats at the default factor give StonesWeight 1.0, which then passes
                        // through the StonesWeight range check above. An out-of-range result
                        // resets both StonesWeight and StoneCarat to zero.
                        StonesWeight = StoneCarat * StoneCF;
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "BaseUnit")
                    {
                        if (BaseUnit == null)
                        {
                            BaseUnit = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Currency"))
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ProductsGroupMstType"))
                    {
                        if (ProductsGroupMstType == null)
                        {
                            ProductsGroupMstType = new MstType();
                        }
                    }
                    else if (propertyName.Equals("Rack"))
                    {
                        if (Rack == null)
                        {
                            Rack = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("CostCentre"))
                    {
                        if (CostCentre == null)
                        {
                            CostCentre = new CommonMstData();
                        }
                    }
                }
            }
        }        

        /// <summary>
        /// Returns 0 unless both the product id and the storage bin id are positive. Otherwise it
        /// takes the product's balance rows from the helper and keeps those matching branch,
        /// location and bin exactly. The first match's Balance is returned, and a null or empty
        /// list or no match gives 0. Branch and location ids are not range-checked, so an id of 0
        /// must literally match.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, long givenProductId)
        {
            if (givenProductId > 0 && storageBinId > 0)
            {
                var ibList = _mph.GetProductMstBalanceDataByGivenId(givenProductId);

                if (ibList != null && ibList.Count > 0)
                {
                    // If several rows share the same branch, location and bin, the first in the
                    // helper's order is used.
                    var fibList = ibList.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();

                    if (fibList != null && fibList.Count > 0)
                    {
                        return fibList[0].Balance;
                    }
                }
                else
                    return 0;
            }

            return 0;
        }

        /// <summary>
        /// Sets MRP and Rate from the latest rate effective on or before the header date for the
        /// header price list and the current unit. If the price list Id is not positive, there are
        /// no rates, or nothing matches, both become 0. Given effective-from values D1 &lt; D2 ≤
        /// header date &lt; D3, the D2 row wins and D3 is ignored. The helper's result is read for
        /// Count directly, so it must return a list, not null.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            long headerPriceListId = _viewModel._headerData.PriceList.Id;

            if (headerPriceListId > 0)
            {
                List<ItemRatesData> rateDataList = new List<ItemRatesData>();

                rateDataList = _mph.GetMstRatesDataByGivenId(Product.Id);

                if (rateDataList.Count > 0)
                {
                    // OrderByDescending is stable, so among rows with equal EffectiveFrom the one
                    // first in the helper's order is picked. Filtering uses the field unit, which
                    // is the current Unit.
                    var irdList = rateDataList.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= headerDate).Where(rd => rd.PriceList.Id.Equals(headerPriceListId)).Where(rd => rd.Unit.Id.Equals(unit.Id));

                    List<ItemRatesData> ratesDataList = irdList.ToList();

                    if (ratesDataList.Count > 0)
                    {
                        MRP = ratesDataList[0].MRP;
                        Rate = ratesDataList[0].Rate;
                    }
                    else
                    {
                        MRP = 0;
                        Rate = 0;
                    }
                }
                else
                {
                    MRP = 0;
                    Rate = 0;
                }
            }
            else
            {
                MRP = 0;
                Rate = 0;
            }
        }       

        /// <summary>
        /// Fills the display-only product attribute strings. The group name comes from the Product
        /// object itself; the rest come from the attribute master record fetched for Product.Id.
        /// The Product branch of FirePropertyChanges calls it. Every nested object read here must
        /// be non-null.
        /// </summary>
        private void SetProductAttributes()
        {
            var iad = _mph.GetMstAttributesDataByGivenId(Product.Id);

            ProductGroup = product.Group.Name;
            ProductBrand = iad.Brand.Name;
            ProductCategory = iad.Category.Name;
            ProductSubCategory = iad.SubCategory.Name;
            ProductType = iad.Type.Name;
            ProductSubType = iad.SubType.Name;
            ProductStyle = iad.Style.Name;
            ProductVariant = iad.Variant.Name;
        }

        /// <summary>
        /// With RMA enabled and the view model's barcode validator accepting IsSerialNoProduct, it
        /// asks the helper for the balance matching this line's full identity. That identity is
        /// line info, purchase, sales and MRP prices, expiry as "yyyy-MM-dd", margin, discount,
        /// colour, size, rack, style number and UPLUG. On that path branchId and locationId are not
        /// used. Every other case falls back to GetBalanceByBranchAndLocation.
        /// </summary>
        public decimal GetBarcodeProductBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (LoginUserOptions.EnableRMA)
            {
                if (_viewModel.bvh.ValidationForAllBarcodeTypes(IsSerialNoProduct))
                {
                    // Color, Size and Rack are read for .Id. Their setters turn null into empty
                    // objects, so these reads do not need null tests.
                    return _mph.GetBarcodeProductMstBalanceDataByGivenId(givenProduct.Id, storageBinId, LineInfo, PRate, SalesRate, MRP, ExpiryDate.ToString("yyyy-MM-dd"), MarginPercentage, SaleDiscPercentage, Color.Id, Size.Id, Rack.Id, StyleNo, UPLUG);
                }
                else
                    return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct.Id);
            }
            else
                return GetBalanceByBranchAndLocation(branchId, locationId, storageBinId, givenProduct.Id);
        }
    }
}
