/*
 * Holds the state of a physical stock check and turns it into the XML sections of a stock voucher.
 * Counted rows live in _physicalStockDataSource and rows read from stored stock live in
 * _systemStockDataSource. ProductFillingValuesForDifferenceStockCheck pairs the two lists into
 * signed difference rows in _debodyDataSource. The builders then read either those difference rows
 * or the counted rows' DQty, and number their output with a running RNo counter. The constructor
 * loads the master lists and the barcode specification map. Rows must be loaded, and _transId and
 * the header set, before the difference and XML builders run, and the footer totals change only
 * when a summary method is called.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    /// <summary>
    /// Every row this class creates is given the view model through its constructor. The public
    /// fields are read and written directly by callers. None of the builders clear or copy the row
    /// lists, so state persists for the life of the instance and repeated loads pile up.
    /// </summary>
    public class PhysicalStockCheckViewModel
    {
        /// <summary>
        /// Set once by the constructor and written as MenuItemId on every header, product, ledger,
        /// attribute, barcode and margin element built here.
        /// </summary>
        private Int32 _menuItemId;

        /// <summary>
        /// Never assigned inside this class, so callers must set it before building XML. Every
        /// builder stamps it as TransId, and the default of 0 is written if it was never set.
        /// </summary>
        public Int64 _transId;

        /// <summary>
        /// The header builders, and most row builders for StorageBin, Location, Branch and
        /// Currency, read this object. Its member objects are dereferenced without null checks, so
        /// each one read by a builder must be set before that builder runs.
        /// </summary>
        public PhysicalStockCheckHeaderData _headerData;

        //PRODUCT DETAIL DATA
        public ObservableCollection<PhysicalStockCheckBodyData> _debodyDataSource;


        /// <summary>
        /// Counted rows. ProductFillingValues adds to this list and merges repeats by product. The
        /// PSA and barcode-check builders read each row's DQty and Rate from it, and the difference
        /// builder matches these rows against the system list.
        /// </summary>
        public ObservableCollection<PhysicalStockCheckBodyData> _physicalStockDataSource;

        /// <summary>
        /// System rows, appended by ProductFillingValuesForSystemStockCheck in XML order. Their Qty
        /// is the stored quantity that the difference builder compares with the counted Qty.
        /// </summary>
        public ObservableCollection<PhysicalStockCheckBodyData> _systemStockDataSource;

        public ObservableCollection<PhysicalStockCheckBodyData> _differenceDataSource;

        //FOOTER SUMMARY
        public PhysicalStockCheckSummaryData _physicalFooterData;
        /// <summary>
        /// The three footer summaries are created once in the constructor and each sits in a
        /// one-item collection. UpdatePhysicalStockCheckSummaryData and UpdateSummaryData overwrite
        /// their quantity fields in place.
        /// </summary>
        public PhysicalStockCheckSummaryData _systemFooterData;
        public PhysicalStockCheckSummaryData _differenceFooterData;

        //FOOTER DetaiL
        public ObservableCollection<PhysicalStockCheckSummaryData> _physicalFooterDataSource;
        public ObservableCollection<PhysicalStockCheckSummaryData> _systemFooterDataSource;
        public ObservableCollection<PhysicalStockCheckSummaryData> _differenceFooterDataSource;

        //Header
        public List<PartyMstData> BranchList = new List<PartyMstData>();
        public List<PartyMstData> PartyList = new List<PartyMstData>();
        /// <summary>
        /// PriceListList and SizeList have no initializer, so they stay null until
        /// FillHeaderMasterDataByLoginSession assigns them during construction.
        /// </summary>
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        //Product
        public List<ItemMstData> ProductList = new List<ItemMstData>();
        public List<CommonMstData> ColorList = new List<CommonMstData>();
        public List<CommonMstData> SizeList;
        public List<CommonMstData> BrandList = new List<CommonMstData>();
        public List<CommonMstData> CategoryList = new List<CommonMstData>();
        public List<CommonMstData> SubCategoryList = new List<CommonMstData>();
        public List<CommonMstData> TypeList = new List<CommonMstData>();
        public List<CommonMstData> SubTypeList = new List<CommonMstData>();
        public List<CommonMstData> StyleList = new List<CommonMstData>();
        public List<CommonMstData> VariantList = new List<CommonMstData>();
        //Product
        public List<CommonMstData> BrandListTop50 = new List<CommonMstData>();
        /// <summary>
        /// The Top50 lists are filled during construction from GetTop50MastersFromDataBase with
        /// MasterType.Product. Each assignment replaces the field's empty initializer with whatever
        /// the helper returns.
        /// </summary>
        public List<CommonMstData> CategoryListTop50 = new List<CommonMstData>();
        public List<CommonMstData> SubCategoryListTop50 = new List<CommonMstData>();
        public List<CommonMstData> TypeListTop50 = new List<CommonMstData>();
        public List<CommonMstData> SubTypeListTop50 = new List<CommonMstData>();
        public List<CommonMstData> StyleListTop50 = new List<CommonMstData>();
        public List<CommonMstData> VariantListTop50 = new List<CommonMstData>();
        public List<CommonMstData> ColorListTop50 = new List<CommonMstData>();
        public List<CommonMstData> SizeListTop50 = new List<CommonMstData>();
        /// <summary>
        /// Filled in the constructor from the Top50 product masters in CommonMstData form, while
        /// ProductList holds ItemMstData for the same master type.
        /// </summary>
        public List<CommonMstData> AllProductsList = new List<CommonMstData>();
        public List<CommonMstData> SupplierList = new List<CommonMstData>();
        public List<MstType> ProductGroupList = new List<MstType>();
        /// <summary>
        /// Filled in the constructor from GetWithOutSerialNoProductListCommonMstFormat called with
        /// false.
        /// </summary>
        public List<CommonMstData> PSProductList = new List<CommonMstData>();

        /// <summary>
        /// The one ListHelper used for every master lookup here: the bulk lists loaded in the
        /// constructor, and the per-row lookups of products, colours, sizes, brands and other
        /// attributes while XML rows are loaded.
        /// </summary>
        private ListHelper lh;

        /// <summary>
        /// Filled from PurchaseRateSpecification.xml during construction. Keys and values are each
        /// unique within it, because GetBarcodeSpecificationData drops the whole file when either
        /// repeats.
        /// </summary>
        public Dictionary<String, String> bCodeSpecificationList;
        /// <summary>
        /// Both accounting barcode builders call this validator with each product's serial-number
        /// flag to decide whether a row gets an accounting barcode element.
        /// </summary>
        public BarcodesValidationHelper bvh;
        /// <summary>
        /// menuItemId is stored and later written into every XML element. Construction queries the
        /// masters through ListHelper and reads the specification file, so those loads run again
        /// for each new instance.
        /// </summary>
        public PhysicalStockCheckViewModel(int menuItemId)
        {
            // The helpers are created first because FillHeaderMasterDataByLoginSession, called
            // further down, uses lh.
            lh = new ListHelper();
            bvh = new BarcodesValidationHelper();
            _menuItemId = menuItemId;
            // The header is given this view model and is created before any master list is loaded.
            _headerData = new PhysicalStockCheckHeaderData(this);
            _physicalFooterData = new PhysicalStockCheckSummaryData();
            _systemFooterData = new PhysicalStockCheckSummaryData();
            _differenceFooterData = new PhysicalStockCheckSummaryData();
            // All row collections start empty. Rows enter them only through the loading methods
            // and the difference builder.
            _debodyDataSource = new ObservableCollection<PhysicalStockCheckBodyData>();

            _physicalStockDataSource = new ObservableCollection<PhysicalStockCheckBodyData>();
            _systemStockDataSource = new ObservableCollection<PhysicalStockCheckBodyData>();
            _differenceDataSource = new ObservableCollection<PhysicalStockCheckBodyData>();
            _physicalFooterDataSource = new ObservableCollection<PhysicalStockCheckSummaryData>();
            _systemFooterDataSource = new ObservableCollection<PhysicalStockCheckSummaryData>();
            _differenceFooterDataSource = new ObservableCollection<PhysicalStockCheckSummaryData>();
            // Each footer grid is bound to a one-item collection holding the live summary object.
            // Later updates change that object in place, so it must not be replaced.
            _physicalFooterDataSource.Add(_physicalFooterData);
            _systemFooterDataSource.Add(_systemFooterData);
            _differenceFooterDataSource.Add(_differenceFooterData);
            // Master lists load before the barcode specification map exists.
            // GetBarcodeSpecificationData relies on the map having been created just above it.
            FillHeaderMasterDataByLoginSession();
            bCodeSpecificationList = new Dictionary<String, String>();
            GetBarcodeSpecificationData();
        }

        /// <summary>
        /// Assigns each master list field from ListHelper in a single pass. Top50 lists and full
        /// lists are fetched separately for the same master types, so each type costs two lookups.
        /// Colour and size use the FootwearColor and FootwearSize master types in both groups. Each
        /// field ends up holding exactly what the helper returned.
        /// </summary>
        private void FillHeaderMasterDataByLoginSession()
        {
            // Among the header lists, only PriceListList is filled here. BranchList, PartyList,
            // LocationList and StorageBinList are not assigned by this method.
            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceList);
            BrandListTop50 = lh.GetTop50MastersFromDataBase(MstTypeId.Brand, MasterType.Product);
            CategoryListTop50 = lh.GetTop50MastersFromDataBase(MstTypeId.Category, MasterType.Product);
            SubCategoryListTop50 = lh.GetTop50MastersFromDataBase(MstTypeId.SubCategory, MasterType.Product);
            TypeListTop50 = lh.GetTop50MastersFromDataBase(MstTypeId.Type, MasterType.Product);
            SubTypeListTop50 = lh.GetTop50MastersFromDataBase(MstTypeId.SubType, MasterType.Product);
            StyleListTop50 = lh.GetTop50MastersFromDataBase(MstTypeId.Style, MasterType.Product);
            VariantListTop50 = lh.GetTop50MastersFromDataBase(MstTypeId.Variant, MasterType.Product);
            ColorListTop50 = lh.GetTop50MastersFromDataBase(MstTypeId.FootwearColor, MasterType.Product);
            SizeListTop50 = lh.GetTop50MastersFromDataBase(MstTypeId.FootwearSize, MasterType.Product);


            BrandList = lh.GetCommonMstDataList(MstTypeId.Brand);
            CategoryList = lh.GetCommonMstDataList(MstTypeId.Category);
            SubCategoryList = lh.GetCommonMstDataList(MstTypeId.SubCategory);
            TypeList = lh.GetCommonMstDataList(MstTypeId.Type);
            SubTypeList = lh.GetCommonMstDataList(MstTypeId.SubType);
            StyleList = lh.GetCommonMstDataList(MstTypeId.Style);
            VariantList = lh.GetCommonMstDataList(MstTypeId.Variant);
            ColorList = lh.GetCommonMstDataList(MstTypeId.FootwearColor);
            SizeList = lh.GetCommonMstDataList(MstTypeId.FootwearSize);
            // ProductList takes ItemMstData rows from the Top50 item lookup for MstTypeId.Product.
            // AllProductsList below takes the same master type from the Top50 CommonMstData
            // lookup.
            ProductList = lh.GetTop50ItemMstDataList(MstTypeId.Product);
            AllProductsList = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.Product);
            PSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
        }

        #region Bill Header

        /// <summary>
        /// Wraps one HeaderData element in a Header element. Ids come from the header's selected
        /// objects, and unused slots are written as 0 or as an empty string. Several slots carry
        /// header values other than their names: OrderVNoId holds Inclusive passed through
        /// Convert.ToInt32, MRVNoId holds the sales price list Id, Waybill holds BillMargin as
        /// text, and ExchangeRateTypeId holds ExchangeRate. ExchangeRate itself is fixed at 1.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerXele = new XElement("Header");//Header Attributes
            // XAttribute throws ArgumentNullException for a null value, so RefBillNo, Remarks and
            // the header's date strings must be non-null. LRDate is the current time at the call,
            // written in XML date-time form, and is not a header value.
            XElement headerAttributes = new XElement("HeaderData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                    new XAttribute("DueDate", _headerData.DueDateAsString),
                    new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AccountId", _headerData.Party.BaseData.Id),
                    new XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
                    new XAttribute("VATAccountId", _headerData.VATAccount.BaseData.Id),
                    new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.BaseData.Id),
                    new XAttribute("TaxTypeId", 0),
                    new XAttribute("PriceListId", _headerData.PriceList.Id),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                    new XAttribute("ExecutiveId", _headerData.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 0),
                    new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                    new XAttribute("MRVNoId", _headerData.SalesPriceList.Id),
                    new XAttribute("RefBillNo", _headerData.RefBillNo),
                    new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                    new XAttribute("LRNo", string.Empty
                    ),
                    new XAttribute("LRDate", DateTime.Now),
                    new XAttribute("Remarks", _headerData.Remarks),
                    new XAttribute("CSTAccountId", 0),
                    new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                    new XAttribute("ServiceTaxAccountId", 0),
                    new XAttribute("BEDAccountId", 0),
                    new XAttribute("EdCessAccountId", 0),
                    new XAttribute("SHEdCessAccountId", 0),
                    new XAttribute("Broker", string.Empty),
                    new XAttribute("Waybill", Convert.ToString(_headerData.BillMargin)),
                    new XAttribute("Vehicle", string.Empty),
                    new XAttribute("Driver", string.Empty),
                    new XAttribute("CurrencyId", _headerData.Currency.Id),
                    new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRate),
                    new XAttribute("ExchangeRate", 1),
                    new XAttribute("BinId", _headerData.StorageBin.Id),
                    new XAttribute("BRSStatus", string.Empty),
                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            headerXele.Add(headerAttributes);
            return headerXele;
        }

        /// <summary>
        /// This is the same header as GetHeaderDataXElement except for two attributes. DepartmentId
        /// carries menuId, and ExchangeRate takes the header value instead of a fixed 1.
        /// </summary>
        public XElement GetHeaderDataXElementForPSA(Int64 menuId)
        {
            // Apart from DepartmentId and ExchangeRate, the attribute names and order match
            // GetHeaderDataXElement. The same rules therefore apply: every header member object
            // and string read here must be set and non-null, and LRDate is the time of the call.
            XElement headerXele = new XElement("Header");//Header Attributes
            XElement headerAttributes = new XElement("HeaderData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                    new XAttribute("DueDate", _headerData.DueDateAsString),
                    new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AccountId", _headerData.Party.BaseData.Id),
                    new XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
                    new XAttribute("VATAccountId", _headerData.VATAccount.BaseData.Id),
                    new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.BaseData.Id),
                    new XAttribute("TaxTypeId", 0),
                    new XAttribute("PriceListId", _headerData.PriceList.Id),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                    new XAttribute("ExecutiveId", _headerData.Executive.Id),
                    new XAttribute("DepartmentId", menuId),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 0),
                    new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                    new XAttribute("MRVNoId", _headerData.SalesPriceList.Id),
                    new XAttribute("RefBillNo", _headerData.RefBillNo),
                    new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                    new XAttribute("LRNo", string.Empty
                    ),
                    new XAttribute("LRDate", DateTime.Now),
                    new XAttribute("Remarks", _headerData.Remarks),
                    new XAttribute("CSTAccountId", 0),
                    new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                    new XAttribute("ServiceTaxAccountId", 0),
                    new XAttribute("BEDAccountId", 0),
                    new XAttribute("EdCessAccountId", 0),
                    new XAttribute("SHEdCessAccountId", 0),
                    new XAttribute("Broker", string.Empty),
                    new XAttribute("Waybill", Convert.ToString(_headerData.BillMargin)),
                    new XAttribute("Vehicle", string.Empty),
                    new XAttribute("Driver", string.Empty),
                    new XAttribute("CurrencyId", _headerData.Currency.Id),
                    new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRate),
                    new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                    new XAttribute("BinId", _headerData.StorageBin.Id),
                    new XAttribute("BRSStatus", string.Empty),
                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            headerXele.Add(headerAttributes);
            return headerXele;
        }
        #endregion

        #region Product Details 

        /// <summary>
        /// Builds one product line per difference row using PRate. RNo runs from 1 in list order.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            // Reads the difference rows in _debodyDataSource, so
            // ProductFillingValuesForDifferenceStockCheck must run first. An empty list gives an
            // empty Products element.
            XElement productsXele = new XElement("Products");
            int count = 0;
            // Each row's Product, Unit, Brand, Category, SubCategory, Size, Color, Type, SubType,
            // Style, Variant and Rack objects are dereferenced without checks. BarcodeNumber,
            // PartNo2, ConsignmentNo and StyleNo must be non-null because XAttribute rejects null
            // values.
            foreach (PhysicalStockCheckBodyData pdata in _debodyDataSource)
            {
                // RNo advances for every difference row, so it lines up with the ledger, ledger
                // attribute, accounting barcode and margin builders that also number every row of
                // _debodyDataSource.
                count++;
                // Qty is the signed difference, so Gross, GrossMinusDisc, AssVal and Net are Qty
                // times PRate with the sign kept. For example, a difference of -2 at PRate 50
                // writes -100 to each, and +3 at PRate 40 writes 120. BED, EdCess and SHEdCess
                // carry the row's PQty, Qty and DQty. AreaId, BeatId and RouteId carry the Brand,
                // Category and SubCategory Ids.
                XElement productXele = new XElement("ProductsData",
                     new XAttribute("MenuItemId", _menuItemId),
                     new XAttribute("TransId", _transId),
                     new XAttribute("RNo", count),
                     new XAttribute("PendingId", 0),
                     new XAttribute("ProductId", pdata.Product.Id),
                     new XAttribute("ContraAccountId", 0),
                     new XAttribute("UnitId", pdata.Unit.Id),
                     new XAttribute("Qty", pdata.Qty),
                     new XAttribute("CF", pdata.CF),
                     new XAttribute("FreeUnitId", 0),
                     new XAttribute("FreeCF", 0),
                     new XAttribute("FreeQty", 0),
                     new XAttribute("MRP", pdata.MRP),
                     new XAttribute("MRPAmount", 0),
                     new XAttribute("Rate", pdata.PRate),
                     new XAttribute("Gross", (pdata.Qty *  pdata.PRate)),
                     new XAttribute("DiscRate", 0),
                     new XAttribute("Disc", 0),
                     new XAttribute("AddlDiscRate", 0),
                     new XAttribute("AddlDisc", 0),
                     new XAttribute("GrossMinusDisc", (pdata.Qty * pdata.PRate)),
                     new XAttribute("AssVal", (pdata.Qty * pdata.PRate)),
                     new XAttribute("ServiceTaxRate", 0),
                     new XAttribute("ServiceTax", 0),
                     new XAttribute("BEDRate",0),
                     new XAttribute("BED", pdata.PQty),
                     new XAttribute("EdCessRate", 0),
                     new XAttribute("EdCess", pdata.Qty),
                     new XAttribute("SHEdCessRate", 0),
                     new XAttribute("SHEdCess",pdata.DQty),
                     new XAttribute("CSTRate", 0),
                     new XAttribute("CST", 0),
                     new XAttribute("VATRate", 0),
                     new XAttribute("VAT", 0),
                     new XAttribute("Net", (pdata.Qty * pdata.PRate)),
                     new XAttribute("LocationId", 0),
                     new XAttribute("WarehouseId", 0),
                     new XAttribute("AgentId", 0),
                     new XAttribute("TransporterId", 0),
                     new XAttribute("ExecutiveId", 0),
                     new XAttribute("DepartmentId", 0),
                     new XAttribute("DivisionId", 0),
                     new XAttribute("ProjectId", 0),
                     new XAttribute("ProfitCentreId", 0),
                     new XAttribute("CostCentreId", 0),
                     new XAttribute("BinId", _headerData.StorageBin.Id),
                     new XAttribute("AreaId", pdata.Brand.Id),
                     new XAttribute("BeatId", pdata.Category.Id),
                     new XAttribute("RouteId", pdata.SubCategory.Id),
                     new XAttribute("LineInfo", pdata.BarcodeNumber),
                     new XAttribute("SizeId", pdata.Size.Id),
                     new XAttribute("ColorId", pdata.Color.Id),
                     new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                     new XAttribute("Narration1", string.Empty),
                     new XAttribute("Narration2", pdata.PartNo2),
                     new XAttribute("Narration3", pdata.ConsignmentNo),
                     new XAttribute("Narration4", string.Empty),
                     new XAttribute("Narration5", string.Empty),
                     new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                     new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                     new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                     new XAttribute("CustomsDutyRate", 0.00),
                     new XAttribute("CustomsDuty", 0.00),
                     new XAttribute("AddlDutyRate", 0.00),
                     new XAttribute("AddlDuty", 0.00),
                     new XAttribute("TypeId", pdata.Type.Id),
                     new XAttribute("SubTypeId", pdata.SubType.Id),
                     new XAttribute("StyleId", pdata.Style.Id),
                     new XAttribute("VariantId", pdata.Variant.Id),
                                new XAttribute("MarginRate", pdata.MarginRate),
                                new XAttribute("SDiscRate", pdata.SDiscRate),
                                new XAttribute("RackId", pdata.Rack.Id),
                                new XAttribute("StyleNo", pdata.StyleNo),
                                new XAttribute("UPLUG", 0)
                     );
                productsXele.Add(productXele);
            }
            return productsXele;
        }

        /// <summary>
        /// Builds the adjustment lines straight from the counted rows and their DQty, so it needs
        /// no prior difference pass. It prices each line at the row's Rate rather than PRate, and
        /// RNo counts only the lines it emits.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPSA()
        {
            XElement productsXele = new XElement("Products");
            int count = 0;
            // Declared outside the loop, but each emitted row assigns it before use, so no value
            // carries over from one row to the next.
            decimal qty=0.0M;
            foreach (PhysicalStockCheckBodyData pdata in _physicalStockDataSource)
            {
                // Only rows with a non-zero difference become adjustment lines. Qty is the
                // absolute DQty, and the signed DQty is kept separately in the SHEdCess slot.
                if (pdata.DQty != 0.0M)
                {
                    count++;
               
                    // The absolute value keeps Gross and Net non-negative. For example, DQty -4 at
                    // Rate 25 gives Qty 4 and Net 100.
                    if (pdata.DQty < 0.0M)
                        qty = -pdata.DQty;
                    else
                        qty = pdata.DQty;
                    // BED and EdCess carry the counted row's PQty and Qty beside the signed DQty
                    // in SHEdCess. A reader can therefore see the counted figure, the loaded
                    // figure and the signed gap on one line.
                    XElement productXele = new XElement("ProductsData",
                         new XAttribute("MenuItemId", _menuItemId),
                         new XAttribute("TransId", _transId),
                         new XAttribute("RNo", count),
                         new XAttribute("PendingId", 0),
                         new XAttribute("ProductId", pdata.Product.Id),
                         new XAttribute("ContraAccountId", 0),
                         new XAttribute("UnitId", pdata.Unit.Id),
                         new XAttribute("Qty", qty),
                         new XAttribute("CF", pdata.CF),
                         new XAttribute("FreeUnitId", 0),
                         new XAttribute("FreeCF", 0),
                         new XAttribute("FreeQty", 0),
                         new XAttribute("MRP", pdata.MRP),
                         new XAttribute("MRPAmount", 0),
                         new XAttribute("Rate", pdata.Rate),
                         new XAttribute("Gross", (qty * pdata.Rate)),
                         new XAttribute("DiscRate", 0),
                         new XAttribute("Disc", 0),
                         new XAttribute("AddlDiscRate", 0),
                         new XAttribute("AddlDisc", 0),
                         new XAttribute("GrossMinusDisc", (qty * pdata.Rate)),
                         new XAttribute("AssVal", (qty * pdata.Rate)),
                         new XAttribute("ServiceTaxRate", 0),
                         new XAttribute("ServiceTax", 0),
                         new XAttribute("BEDRate", 0),
                         new XAttribute("BED", pdata.PQty),
                         new XAttribute("EdCessRate", 0),
                         new XAttribute("EdCess", pdata.Qty),
                         new XAttribute("SHEdCessRate", 0),
                         new XAttribute("SHEdCess", pdata.DQty),
                         new XAttribute("CSTRate", 0),
                         new XAttribute("CST", 0),
                         new XAttribute("VATRate", 0),
                         new XAttribute("VAT", 0),
                         new XAttribute("Net", (qty * pdata.Rate)),
                         new XAttribute("LocationId", 0),
                         new XAttribute("WarehouseId", 0),
                         new XAttribute("AgentId", 0),
                         new XAttribute("TransporterId", 0),
                         new XAttribute("ExecutiveId", 0),
                         new XAttribute("DepartmentId", 0),
                         new XAttribute("DivisionId", 0),
                         new XAttribute("ProjectId", 0),
                         new XAttribute("ProfitCentreId", 0),
                         new XAttribute("CostCentreId", 0),
                         new XAttribute("BinId", _headerData.StorageBin.Id),
                         new XAttribute("AreaId", pdata.Brand.Id),
                         new XAttribute("BeatId", pdata.Category.Id),
                         new XAttribute("RouteId", pdata.SubCategory.Id),
                         new XAttribute("LineInfo", pdata.BarcodeNumber),
                         new XAttribute("SizeId", pdata.Size.Id),
                         new XAttribute("ColorId", pdata.Color.Id),
                         new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("Narration1", string.Empty),
                         new XAttribute("Narration2", pdata.PartNo2),
                         new XAttribute("Narration3", pdata.ConsignmentNo),
                         new XAttribute("Narration4", string.Empty),
                         new XAttribute("Narration5", string.Empty),
                         new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("CustomsDutyRate", 0.00),
                         new XAttribute("CustomsDuty", 0.00),
                         new XAttribute("AddlDutyRate", 0.00),
                         new XAttribute("AddlDuty", 0.00),
                         new XAttribute("TypeId", pdata.Type.Id),
                         new XAttribute("SubTypeId", pdata.SubType.Id),
                         new XAttribute("StyleId", pdata.Style.Id),
                         new XAttribute("VariantId", pdata.Variant.Id),
                                    new XAttribute("MarginRate", pdata.MarginRate),
                                    new XAttribute("SDiscRate", pdata.SDiscRate),
                                    new XAttribute("RackId", pdata.Rack.Id),
                                    new XAttribute("StyleNo", pdata.StyleNo),
                                    new XAttribute("UPLUG", 0)
                         );
                    productsXele.Add(productXele);
                }
            }
            return productsXele;
        }

        /// <summary>
        /// Uses the same line shape as the PSA builder and reads Rate and DQty from the counted
        /// rows. For example, DQty 6 at Rate 12 gives Qty 6 and Net 72. DQty -6 gives the same Qty
        /// and Net, with -6 kept in SHEdCess. DQty 0 gives a line with Qty, Gross and Net all 0.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPSCheckForBarcodes()
        {
            XElement productsXele = new XElement("Products");
            int count = 0;
            decimal absoluteQty = 0.0M;
            foreach (PhysicalStockCheckBodyData pdata in _physicalStockDataSource)
            {
                count++;
                // Unlike the PSA variant, every physical row is emitted, zero differences
                // included, so RNo matches list positions.
                if (pdata.DQty < 0.0M)
                    absoluteQty = -pdata.DQty;
                else
                    absoluteQty = pdata.DQty;
                XElement productXele = new XElement("ProductsData",
                     new XAttribute("MenuItemId", _menuItemId),
                     new XAttribute("TransId", _transId),
                     new XAttribute("RNo", count),
                     new XAttribute("PendingId", 0),
                     new XAttribute("ProductId", pdata.Product.Id),
                     new XAttribute("ContraAccountId", 0),
                     new XAttribute("UnitId", pdata.Unit.Id),
                     new XAttribute("Qty", absoluteQty),
                     new XAttribute("CF", pdata.CF),
                     new XAttribute("FreeUnitId", 0),
                     new XAttribute("FreeCF", 0),
                     new XAttribute("FreeQty", 0),
                     new XAttribute("MRP", pdata.MRP),
                     new XAttribute("MRPAmount", 0),
                     new XAttribute("Rate", pdata.Rate),
                     new XAttribute("Gross", (absoluteQty * pdata.Rate)),
                     new XAttribute("DiscRate", 0),
                     new XAttribute("Disc", 0),
                     new XAttribute("AddlDiscRate", 0),
                     new XAttribute("AddlDisc", 0),
                     new XAttribute("GrossMinusDisc", (absoluteQty * pdata.Rate)),
                     new XAttribute("AssVal", (absoluteQty * pdata.Rate)),
                     new XAttribute("ServiceTaxRate", 0),
                     new XAttribute("ServiceTax", 0),
                     new XAttribute("BEDRate", 0),
                     new XAttribute("BED", pdata.PQty),
                     new XAttribute("EdCessRate", 0),
                     new XAttribute("EdCess", pdata.Qty),
                     new XAttribute("SHEdCessRate", 0),
                     new XAttribute("SHEdCess", pdata.DQty),
                     new XAttribute("CSTRate", 0),
                     new XAttribute("CST", 0),
                     new XAttribute("VATRate", 0),
                     new XAttribute("VAT", 0),
                     new XAttribute("Net", (absoluteQty * pdata.Rate)),
                     new XAttribute("LocationId", 0),
                     new XAttribute("WarehouseId", 0),
                     new XAttribute("AgentId", 0),
                     new XAttribute("TransporterId", 0),
                     new XAttribute("ExecutiveId", 0),
                     new XAttribute("DepartmentId", 0),
                     new XAttribute("DivisionId", 0),
                     new XAttribute("ProjectId", 0),
                     new XAttribute("ProfitCentreId", 0),
                     new XAttribute("CostCentreId", 0),
                     new XAttribute("BinId", _headerData.StorageBin.Id),
                     new XAttribute("AreaId", pdata.Brand.Id),
                     new XAttribute("BeatId", pdata.Category.Id),
                     new XAttribute("RouteId", pdata.SubCategory.Id),
                     new XAttribute("LineInfo", pdata.BarcodeNumber),
                     new XAttribute("SizeId", pdata.Size.Id),
                     new XAttribute("ColorId", pdata.Color.Id),
                     new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                     new XAttribute("Narration1", string.Empty),
                     new XAttribute("Narration2", pdata.PartNo2),
                     new XAttribute("Narration3", pdata.ConsignmentNo),
                     new XAttribute("Narration4", string.Empty),
                     new XAttribute("Narration5", string.Empty),
                     new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                     new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                     new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                     new XAttribute("CustomsDutyRate", 0.00),
                     new XAttribute("CustomsDuty", 0.00),
                     new XAttribute("AddlDutyRate", 0.00),
                     new XAttribute("AddlDuty", 0.00),
                     new XAttribute("TypeId", pdata.Type.Id),
                     new XAttribute("SubTypeId", pdata.SubType.Id),
                     new XAttribute("StyleId", pdata.Style.Id),
                     new XAttribute("VariantId", pdata.Variant.Id),
                                    new XAttribute("MarginRate", pdata.MarginRate),
                                    new XAttribute("SDiscRate", pdata.SDiscRate),
                                    new XAttribute("RackId", pdata.Rack.Id),
                                    new XAttribute("StyleNo", pdata.StyleNo),
                                    new XAttribute("UPLUG", 0)
                     );
                productsXele.Add(productXele);
            }
            return productsXele;
        }


        #endregion


        #region Stock Ledger Attributes


        /// <summary>
        /// Writes one SLAttributesData element per difference row, numbered over every row. TypeId,
        /// SubTypeId, StyleId, VariantId, Rate, Margin and SalesRate are fixed zeros, and StyleNo
        /// and PartNo2 are empty. Only identity, barcode, reference row and quantity carry row
        /// data.
        /// </summary>
        public XElement GetStockLedgerAttributesXElementRowWiseForPSC()
        {
            XElement saXele = new XElement("SLAttributes");
            int count = 0;
            // Qty is written as a magnitude. The shared row keeps its signed difference, so the
            // ledger, barcode and summary builders read the same rows whatever the call order.
            foreach (PhysicalStockCheckBodyData pdata in _debodyDataSource)
            {
                // A difference of -4 and one of +4 both write Qty 4, so this element does not show
                // direction. The ledger builder over the same rows records direction by putting
                // the quantity in its inward or outward slot.
                decimal qty = pdata.Qty;
                if (pdata.Qty < 0.0M)
                {
                    qty = -pdata.Qty;
                }
                count++;

                XElement attrXele = new XElement("SLAttributesData",
                     new XAttribute("MenuItemId", _menuItemId),
                     new XAttribute("TransId", _transId),
                     new XAttribute("RNo", count),
                     new XAttribute("RefRowNo", pdata.ReferenceRNo),
                     new XAttribute("Barcode", pdata.BarcodeNumber),
                     new XAttribute("PendingId", 0),
                     new XAttribute("ProductId", pdata.Product.Id),
                     new XAttribute("BatchId", 0),                    
                     new XAttribute("ColorId", pdata.Color.Id),
                     new XAttribute("SizeId", pdata.Size.Id),
                     new XAttribute("BrandId", pdata.Brand.Id),
                     new XAttribute("CategoryId", pdata.Category.Id),
                     new XAttribute("SubCategoryId", pdata.SubCategory.Id),
                     new XAttribute("TypeId", 0),
                     new XAttribute("SubTypeId", 0),
                     new XAttribute("StyleId", 0),
                     new XAttribute("VariantId", 0),
                     new XAttribute("Qty", qty),
                     new XAttribute("Rate", 0),
                     new XAttribute("Margin", 0.0),
                     new XAttribute("StyleNo",string.Empty),
                     new XAttribute("SalesRate", 0),
                     new XAttribute("PartNo2", string.Empty)
                    
                     );
                saXele.Add(attrXele);
            }
            return saXele;
        }

        /// <summary>
        /// Numbers only the emitted negative rows, so its RNo sequence can differ from the ledger's
        /// for the same rows. RefRowNo carries each row's ReferenceRNo instead, and LocationId
        /// comes from the header. A list with no negative differences yields an empty PBSales
        /// element.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForPSC()
        {
            XElement productsBarcodeSalesXele = new XElement("PBSales");
            int count = 0;
            foreach (PhysicalStockCheckBodyData pdata in _debodyDataSource)
            {
                // Only negative (outward) difference rows are emitted as barcode sales, with the
                // quantity written positive. The row itself keeps its negative difference.
                if (pdata.Qty < 0.0M)
                {
                    // For example, a difference of -5 writes Qty 5.
                    decimal qty = -pdata.Qty;

                    count++;
                    XElement productBarcodeSalesXele = new XElement("PBSalesData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", count),
                        new XAttribute("RefRowNo", pdata.ReferenceRNo),
                        new XAttribute("Barcode", pdata.BarcodeNumber),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", pdata.Product.Id),
                        new XAttribute("BatchId", 0),
                        new XAttribute("ColorId", pdata.Color.Id),
                        new XAttribute("SizeId", pdata.Size.Id),
                        new XAttribute("BrandId", pdata.Brand.Id),
                        new XAttribute("CategoryId", pdata.Category.Id),
                        new XAttribute("SubCategoryId", pdata.SubCategory.Id),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("Qty", qty),
                        new XAttribute("Rate", 0),
                        new XAttribute("DiscRate", 0),
                        new XAttribute("Margin", 0.0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("SalesRate", 0),
                        new XAttribute("PartNo2", string.Empty),
                        new XAttribute("MRP", 0.0)
                        );
                    productsBarcodeSalesXele.Add(productBarcodeSalesXele);

                }
            }
            return productsBarcodeSalesXele;
        }

        /// <summary>
        /// Handles the positive differences that the sales builder leaves out. Each inward row
        /// becomes a PBData element with Qty unchanged, numbered over emitted rows only. Zero rows
        /// appear in neither element, so the two elements together cover each non-zero difference
        /// once.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForPSC()
        {
            XElement productsBarcodeSalesXele = new XElement("PB");
            int count = 0;
            foreach (PhysicalStockCheckBodyData pdata in _debodyDataSource)
            {
                // Only positive (inward) difference rows become barcode records.
                if (pdata.Qty > 0.0M)
                {
                    count++;
                    XElement productBarcodeSalesXele = new XElement("PBData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", count),
                        new XAttribute("RefRowNo", pdata.ReferenceRNo),
                        new XAttribute("Barcode", pdata.BarcodeNumber),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", pdata.Product.Id),
                        new XAttribute("BatchId", 0),
                        new XAttribute("ColorId", pdata.Color.Id),
                        new XAttribute("SizeId", pdata.Size.Id),
                        new XAttribute("BrandId", pdata.Brand.Id),
                        new XAttribute("CategoryId", pdata.Category.Id),
                        new XAttribute("SubCategoryId", pdata.SubCategory.Id),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("Qty", pdata.Qty),
                        new XAttribute("Rate", 0),
                        new XAttribute("DiscRate", 0),
                        new XAttribute("Margin", 0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("SalesRate", 0),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("SDiscRate", 0),
                        new XAttribute("AddlCommissionRate", 0.0),
                        new XAttribute("PartNo2", string.Empty),
                        new XAttribute("MRP", 0.0)
                        );
                    productsBarcodeSalesXele.Add(productBarcodeSalesXele);
                }
            }
            return productsBarcodeSalesXele;
        }

        #endregion

        #region Load SC (or) Normal from Database


        /// <summary>
        /// Appends system stock rows parsed from XML and never clears existing rows, so loading
        /// twice doubles them.
        /// </summary>
        public void ProductFillingValuesForSystemStockCheck(XElement productXEle)
        {
            // Each child element of productXEle becomes one system row, and element names are not
            // checked. An element with no children adds nothing.
            foreach (XElement productRow in productXEle.Elements())
            {
                PhysicalStockCheckBodyData pdata = new PhysicalStockCheckBodyData(this);
                // Every system row needs ProductId, Qty and Barcode attributes, and a missing one
                // throws. The other attributes are optional and keep the row's defaults.
                pdata.Product = lh.GetMasterDataFromDataBaseUsingMstId(productRow.Attribute("ProductId").Value);
                // Unit always comes from the product's base unit, never from the XML. The matching
                // in ProductFillingValuesForDifferenceStockCheck compares Unit Id, so counted rows
                // must use the same base unit.
                MstBaseUnitData pbsaData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(pdata.Product.Id);
                pdata.Unit = pbsaData.BaseUnit;


                // Convert.ToDecimal parses with the current culture, so a value such as 1.5
                // depends on the machine's decimal separator. Text that does not parse throws and
                // stops the load partway, keeping the rows already added.
                pdata.Qty = Convert.ToDecimal(productRow.Attribute("Qty").Value);
                pdata.BarcodeNumber = productRow.Attribute("Barcode").Value;
                if (productRow.Attribute("ColorId") != null)
                    pdata.Color = lh.GetCommonMstData(productRow.Attribute("ColorId").Value);
                if (productRow.Attribute("SizeId") != null)
                    pdata.Size = lh.GetCommonMstData(productRow.Attribute("SizeId").Value);
                if (productRow.Attribute("BrandId") != null)
                    pdata.Brand = lh.GetCommonMstData(productRow.Attribute("BrandId").Value);
                if (productRow.Attribute("CategoryId") != null)
                    pdata.Category = lh.GetCommonMstData(productRow.Attribute("CategoryId").Value);
                if (productRow.Attribute("SubCategoryId") != null)
                    pdata.SubCategory = lh.GetCommonMstData(productRow.Attribute("SubCategoryId").Value);
                if (productRow.Attribute("TypeId") != null)
                    pdata.Type = lh.GetCommonMstData(productRow.Attribute("TypeId").Value);
                if (productRow.Attribute("SubTypeId") != null)
                    pdata.SubType = lh.GetCommonMstData(productRow.Attribute("SubTypeId").Value);
                if (productRow.Attribute("StyleId") != null)
                    pdata.Style = lh.GetCommonMstData(productRow.Attribute("StyleId").Value);
                if (productRow.Attribute("VariantId") != null)
                    pdata.Variant = lh.GetCommonMstData(productRow.Attribute("VariantId").Value);


                if (productRow.Attribute("PartNo2") != null)
                    pdata.PartNo2 = productRow.Attribute("PartNo2").Value;
                if (productRow.Attribute("ConsignmentNo") != null)
                    pdata.ConsignmentNo = productRow.Attribute("ConsignmentNo").Value;
                // PRate, MRP, SalesRate, ExpiryDate, MarginRate and SDiscRate take part in
                // matching only when the supermarket, garments or footwear option is on. There,
                // any difference from a counted row keeps the pair apart. ExpiryDate is compared
                // as exact text.
                if (productRow.Attribute("PRate") != null)
                    pdata.PRate = Convert.ToDecimal(productRow.Attribute("PRate").Value);
                if (productRow.Attribute("MRP") != null)
                    pdata.MRP = Convert.ToDecimal(productRow.Attribute("MRP").Value);
                if (productRow.Attribute("SalesRate") != null)
                    pdata.SalesRate = Convert.ToDecimal(productRow.Attribute("SalesRate").Value);
                if (productRow.Attribute("ExpiryDate") != null)
                    pdata.ExpiryDate = productRow.Attribute("ExpiryDate").Value;
                if (productRow.Attribute("MarginRate") != null)
                    pdata.MarginRate = Convert.ToDecimal(productRow.Attribute("MarginRate").Value);
                if (productRow.Attribute("SDiscRate") != null)
                    pdata.SDiscRate = Convert.ToDecimal(productRow.Attribute("SDiscRate").Value);
                // Rack and StyleNo are compared under every option, so a system row loaded without
                // them keeps the row's default values, and a counted row with different values
                // will not pair with it.
                if (productRow.Attribute("RackId") != null)
                    pdata.Rack = lh.GetCommonMstData(productRow.Attribute("RackId").Value);
                if (productRow.Attribute("StyleNo") != null)
                    pdata.StyleNo = productRow.Attribute("StyleNo").Value;
                // Rows are appended in XML order. When several system rows share a key, the
                // difference builder pairs a counted row with the earliest one in this order.
                _systemStockDataSource.Add(pdata);
            }
        }
        /// <summary>
        /// Recomputes the system, physical and difference footer quantities. Nothing updates the
        /// footers automatically, so call this after loading system rows and after building
        /// difference rows. An empty list sums to 0. For example, difference rows of +2 and -5 give
        /// a difference footer of -3.
        /// </summary>
        public void UpdatePhysicalStockCheckSummaryData()
        {
            // Each footer total is recomputed from its own list. The difference total sums the
            // signed Qty values of the difference rows.
            _systemFooterData.Qty = _systemStockDataSource.Sum(x => x.Qty);
            _physicalFooterData.Qty = _physicalStockDataSource.Sum(x => x.Qty);
            _differenceFooterData.Qty = _debodyDataSource.Sum(x => x.Qty);
        }

        /// <summary>
        /// Builds the difference rows in _debodyDataSource by matching counted rows against system
        /// rows. The first pass covers every counted row and the second pass only covers system
        /// rows with no counted match. A pair that matches is therefore emitted once, and only if
        /// its quantities differ. The method appends and never clears _debodyDataSource, so calling
        /// it twice duplicates every difference row.
        /// </summary>
        public void ProductFillingValuesForDifferenceStockCheck()
        {
            // Shared by both passes and replaced on each iteration. Where(...).ToList() always
            // yields a list, which may be empty.
            List<PhysicalStockCheckBodyData> pdataRep = new List<PhysicalStockCheckBodyData>();
            // First pass. Each counted row is looked up among the system rows. Rows with no
            // product or zero quantity still take part in matching, because the Id and quantity
            // filter applies only when no system row matches.
            foreach (PhysicalStockCheckBodyData pdata in _physicalStockDataSource)
            {
               
                // A new difference row is created for every counted row, but it is added to the
                // list only when one of the branches below fills it.
                PhysicalStockCheckBodyData ddata = new PhysicalStockCheckBodyData(this);
                // With the supermarket, garments or footwear option on, a match also needs MRP,
                // purchase rate, sales rate, expiry, margin and sales discount to be equal. Two
                // lots of one barcode at different prices then stay separate rows. Barcode and
                // style number are compared ignoring case, so they must not be null.
                if (LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                {
                    // ToLower uses the current culture. The Product, Unit, Color, Size and Rack
                    // objects of every compared row must be non-null, or the query throws while it
                    // is being enumerated.
                    pdataRep = _systemStockDataSource.Where(x => x.Product.Id.Equals(pdata.Product.Id)
                        && x.Unit.Id.Equals(pdata.Unit.Id) && x.BarcodeNumber.ToLower().Equals(pdata.BarcodeNumber.ToLower())
                        && x.Color.Id.Equals(pdata.Color.Id) && x.Size.Id.Equals(pdata.Size.Id)
                        && x.MRP.Equals(pdata.MRP) && x.PRate.Equals(pdata.PRate) && x.SalesRate.Equals(pdata.SalesRate) && x.ExpiryDate.Equals(pdata.ExpiryDate)
                        && x.MarginRate.Equals(pdata.MarginRate) && x.SDiscRate.Equals(pdata.SDiscRate) && x.Rack.Id.Equals(pdata.Rack.Id) && x.StyleNo.ToLower().Equals(pdata.StyleNo.ToLower())).ToList();
                }
                else
                {
                    // Without those options, prices and expiry are ignored. Rows that differ only
                    // in MRP or rates then pair up, and the counted row's prices are carried into
                    // the difference row.
                    pdataRep = _systemStockDataSource.Where(x => x.Product.Id.Equals(pdata.Product.Id)
                        && x.Unit.Id.Equals(pdata.Unit.Id) && x.BarcodeNumber.ToLower().Equals(pdata.BarcodeNumber.ToLower())
                        && x.Color.Id.Equals(pdata.Color.Id) && x.Size.Id.Equals(pdata.Size.Id) && x.Rack.Id.Equals(pdata.Rack.Id) && x.StyleNo.ToLower().Equals(pdata.StyleNo.ToLower())).ToList();
                }
                // Only the first matching system row is used. If the system stock holds duplicates
                // for one key, the rest are ignored in this pass. Because they are matched, the
                // second pass does not emit them either.
                if (pdataRep != null && pdataRep.Count > 0)
                {
                    // Descriptive attributes come from the matched system row. Prices, expiry,
                    // rack, style number and narrations come from the counted row.
                    ddata.Product = pdataRep[0].Product;
                    ddata.BarcodeNumber = pdataRep[0].BarcodeNumber;
                    ddata.Size = pdataRep[0].Size;
                    ddata.Color = pdataRep[0].Color;
                    ddata.Brand = pdataRep[0].Brand;
                    ddata.Category = pdataRep[0].Category;
                    ddata.SubCategory = pdataRep[0].SubCategory;
                    ddata.Type = pdataRep[0].Type;
                    ddata.SubType = pdataRep[0].SubType;
                    ddata.Style = pdataRep[0].Style;
                    ddata.Variant = pdataRep[0].Variant;
                    ddata.PartNo2 = pdata.PartNo2;
                    ddata.ConsignmentNo = pdata.ConsignmentNo;
                    ddata.PRate = pdata.PRate;
                    ddata.MRP = pdata.MRP;
                    ddata.SalesRate = pdata.SalesRate;
                    ddata.MarginRate = pdata.MarginRate;
                    ddata.SDiscRate = pdata.SDiscRate;
                    ddata.ExpiryDate = pdata.ExpiryDate;
                    ddata.Rack = pdata.Rack;
                    ddata.StyleNo = pdata.StyleNo;
                    // Counted above system gives a positive difference. For example, counted 5 and
                    // system 3 gives +2, and counted 5 and system -2 gives 7. The negative branch
                    // works out to the same pdata.Qty - system value, so the sign of the result is
                    // the same either way.
                    if (pdata.Qty > pdataRep[0].Qty)
                    {
                        if (pdataRep[0].Qty < 0.0M)
                        {
                            ddata.Qty = -(pdataRep[0].Qty - pdata.Qty);
                        }
                        else
                        {
                            ddata.Qty = (pdata.Qty - pdataRep[0].Qty);
                        }
                        _debodyDataSource.Add(ddata);
                    }
                    else if (pdata.Qty < pdataRep[0].Qty)
                    {
                        if (pdataRep[0].Qty < 0.0M)
                        {
                            ddata.Qty = (pdata.Qty - (-pdataRep[0].Qty));
                        }
                        else
                        {
                            ddata.Qty = (pdata.Qty - pdataRep[0].Qty);
                        }
                        _debodyDataSource.Add(ddata);
                    }
                }
                // A counted row with no system match is written as a difference equal to its
                // absolute quantity. Rows with no product (Id 0) or zero quantity are dropped.
                if (pdataRep.Count == 0 && pdata != null)
                {
                    if (pdata.Product.Id > 0 && pdata.Qty != 0.0M)
                    {
                        ddata.Product = pdata.Product;
                        ddata.BarcodeNumber = pdata.BarcodeNumber;
                        ddata.Size = pdata.Size;
                        ddata.Color = pdata.Color;
                        ddata.Brand = pdata.Brand;
                        ddata.Category = pdata.Category;
                        ddata.SubCategory = pdata.SubCategory;
                        ddata.Type = pdata.Type;
                        ddata.SubType = pdata.SubType;
                        ddata.Style = pdata.Style;
                        ddata.Variant = pdata.Variant;
                        ddata.PartNo2 = pdata.PartNo2;
                        ddata.ConsignmentNo = pdata.ConsignmentNo;
                        ddata.PRate = pdata.PRate;
                        ddata.MRP = pdata.MRP;
                        ddata.SalesRate = pdata.SalesRate;
                        ddata.MarginRate = pdata.MarginRate;
                        ddata.SDiscRate = pdata.SDiscRate;
                        ddata.ExpiryDate = pdata.ExpiryDate;
                        ddata.Rack = pdata.Rack;
                        ddata.StyleNo = pdata.StyleNo;
                        // For example, an unmatched counted row of 6 gives +6, and one of -6 also
                        // gives +6.
                        if (pdata.Qty < 0.0M)
                        {
                            ddata.Qty = -pdata.Qty;
                        }
                        else
                        {
                            ddata.Qty = pdata.Qty;
                        }
                        _debodyDataSource.Add(ddata);
                    }
                }
            }

            //check diff stock
            foreach (PhysicalStockCheckBodyData pdata in _systemStockDataSource)
            {

                // Second pass. Each system row is looked up among the counted rows using the same
                // two key sets as the first pass. Because the comparisons are symmetric, a pair
                // matched in the first pass is matched here as well and is skipped.
                PhysicalStockCheckBodyData ddata = new PhysicalStockCheckBodyData(this);
                if (LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                {
                    pdataRep = _physicalStockDataSource.Where(x => x.Product.Id.Equals(pdata.Product.Id)
                        && x.Unit.Id.Equals(pdata.Unit.Id) && x.BarcodeNumber.ToLower().Equals(pdata.BarcodeNumber.ToLower())
                        && x.Color.Id.Equals(pdata.Color.Id) && x.Size.Id.Equals(pdata.Size.Id)
                        && x.MRP.Equals(pdata.MRP) && x.PRate.Equals(pdata.PRate) && x.SalesRate.Equals(pdata.SalesRate) && x.ExpiryDate.Equals(pdata.ExpiryDate)
                        && x.MarginRate.Equals(pdata.MarginRate) && x.SDiscRate.Equals(pdata.SDiscRate) && x.Rack.Id.Equals(pdata.Rack.Id) && x.StyleNo.ToLower().Equals(pdata.StyleNo.ToLower())).ToList();
                }
                else
                {
                    pdataRep = _physicalStockDataSource.Where(x => x.Product.Id.Equals(pdata.Product.Id)
                        && x.Unit.Id.Equals(pdata.Unit.Id) && x.BarcodeNumber.ToLower().Equals(pdata.BarcodeNumber.ToLower())
                        && x.Color.Id.Equals(pdata.Color.Id) && x.Size.Id.Equals(pdata.Size.Id) && x.Rack.Id.Equals(pdata.Rack.Id)  && x.StyleNo.ToLower().Equals(pdata.StyleNo.ToLower())).ToList();
                }

                // Only unmatched system rows are emitted here, because matched pairs were already
                // handled in the first loop.
                if (pdataRep.Count == 0 && pdata != null)
                {
                    if (pdata.Product.Id > 0 && pdata.Qty != 0.0M)
                    {
                        ddata.Product = pdata.Product;
                        ddata.BarcodeNumber = pdata.BarcodeNumber;
                        ddata.Size = pdata.Size;
                        ddata.Color = pdata.Color;
                        ddata.Brand = pdata.Brand;
                        ddata.Category = pdata.Category;
                        ddata.SubCategory = pdata.SubCategory;
                        ddata.Type = pdata.Type;
                        ddata.SubType = pdata.SubType;
                        ddata.Style = pdata.Style;
                        ddata.Variant = pdata.Variant;
                        ddata.PartNo2 = pdata.PartNo2;
                        ddata.ConsignmentNo = pdata.ConsignmentNo;
                        // The system quantity is negated. A system row of 4 that nobody counted
                        // gives -4, and a system row of -2 gives +2.
                        ddata.Qty = -pdata.Qty;
                        ddata.PRate = pdata.PRate;
                        ddata.MRP = pdata.MRP;
                        ddata.SalesRate = pdata.SalesRate;
                        ddata.ExpiryDate = pdata.ExpiryDate;
                        ddata.MarginRate = pdata.MarginRate;
                        ddata.SDiscRate = pdata.SDiscRate;
                        ddata.Rack = pdata.Rack;
                        ddata.StyleNo = pdata.StyleNo;
                        _debodyDataSource.Add(ddata);
                    }
                }
            }

        }

        #endregion

        #region Stock Ledger Data

        /// <summary>
        /// Builds one ledger line per difference row, with no value columns and zeros left
        /// unfilled.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForPhysicalStock()
        {
            XElement slXele = new XElement("StockLedger");
            int count = 0;
            foreach (PhysicalStockCheckBodyData pdata in _debodyDataSource)
            {
                decimal qty = 0;
                decimal aqty = 0;
                count++;
                // The sign of the difference picks the column. A positive Qty is inward and a
                // negative Qty is an absolute outward quantity. For example, -3 gives inward 0 and
                // outward 3, and a zero row still produces a ledger line with both at 0.
                if (pdata.Qty < 0.0M)
                {
                    aqty = -pdata.Qty;
                }
                else if (pdata.Qty > 0.0M)
                {
                    qty = pdata.Qty;
                }
                // VoucherDataHelper builds the element from positional arguments. Both value slots
                // are 0.0M here, the date is the header's DateAsString, and the last two arguments
                // are fixed at 0L and 0.
                XElement slDataXele = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId
                    , _transId, count, _headerData.DateAsString, _headerData.Branch.BaseData.Id
                    , _headerData.Location.Id, pdata.Product.Id, qty, 0.0M, aqty, 0.0M, pdata.Size.Id
                    , pdata.Color.Id, _headerData.StorageBin.Id, 0L, pdata.BarcodeNumber, 0);
                slXele.Add(slDataXele);
            }
            return slXele;
        }

        /// <summary>
        /// Ledger lines for the adjustment built from counted rows. Values are priced at Rate, so
        /// they equal Net in GetProductsDataXElementRowWiseForPSA for the same row. For example,
        /// DQty 3 at Rate 20 gives an inward quantity of 3 with a value of 60 here, and a product
        /// line with Net 60.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForPSA()
        {
            XElement slXele = new XElement("StockLedger");
            int count = 0;
            foreach (PhysicalStockCheckBodyData pdata in _physicalStockDataSource)
            {
                // Rows with zero difference produce no ledger line, so RNo counts only the
                // non-zero rows. This keeps it aligned with GetProductsDataXElementRowWiseForPSA,
                // which applies the same filter.
                if (pdata.DQty != 0.0M)
                {
                    decimal qty = 0;
                    decimal aqty = 0;
                    decimal mrpqty = 0;
                    decimal mrpaqty = 0;
                    count++;
                    if (pdata.DQty < 0.0M)
                    {
                        aqty = -pdata.DQty;
                        // The value is the quantity times Rate, passed in the value slot beside
                        // each quantity. For example, DQty -2 at Rate 150 gives an outward
                        // quantity of 2 and a value of 300.
                        mrpaqty = aqty * pdata.Rate;
                    }
                    else if (pdata.DQty > 0.0M)
                    {
                        qty = pdata.DQty;
                        mrpqty = qty * pdata.Rate;
                    }
                    XElement slDataXele = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId
                        , _transId, count, _headerData.DateAsString, _headerData.Branch.BaseData.Id
                        , _headerData.Location.Id, pdata.Product.Id, qty, mrpqty, aqty, mrpaqty, pdata.Size.Id
                        , pdata.Color.Id, _headerData.StorageBin.Id, 0L, pdata.BarcodeNumber, 0);
                    slXele.Add(slDataXele);
                }
            }
            return slXele;
        }


        /// <summary>
        /// Uses the same inward and outward split and the same Rate pricing as the PSA ledger, but
        /// RNo follows list position. For example, DQty values 2, 0 and -1 produce ledger lines
        /// numbered 1 and 3.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForPSCheckForBarcodes()
        {
            XElement slXele = new XElement("StockLedger");
            int count = 0;
            foreach (PhysicalStockCheckBodyData pdata in _physicalStockDataSource)
            {
                // count advances before the zero-difference filter, so RNo keeps the row's
                // position in _physicalStockDataSource, gaps included. This matches
                // GetProductsDataXElementRowWiseForPSCheckForBarcodes, which numbers every row.
                count++;
                if (pdata.DQty != 0.0M)
                {
                    decimal qty = 0;
                    decimal aqty = 0;
                    decimal mrpqty = 0;
                    decimal mrpaqty = 0;

                    if (pdata.DQty < 0.0M)
                    {
                        aqty = -pdata.DQty;
                        mrpaqty = aqty * pdata.Rate;
                    }
                    else if (pdata.DQty > 0.0M)
                    {
                        qty = pdata.DQty;
                        mrpqty = qty * pdata.Rate;
                    }
                    XElement slDataXele = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId
                        , _transId, count, _headerData.DateAsString, _headerData.Branch.BaseData.Id
                        , _headerData.Location.Id, pdata.Product.Id, qty, mrpqty, aqty, mrpaqty, pdata.Size.Id
                        , pdata.Color.Id, _headerData.StorageBin.Id, 0L, pdata.BarcodeNumber, 0);
                    slXele.Add(slDataXele);
                }
            }
            return slXele;
        }

        #endregion


        #region Accounting Barcodes Data

        /// <summary>
        /// Builds accounting barcode elements from the difference rows, passing count into both row
        /// number slots. The inward and outward quantities follow the sign of Qty as in the ledger,
        /// PRate fills two slots, and ExpiryDate is reformatted as yyyy-MM-dd.
        /// </summary>
        public XElement GetAccountingBarcodesDataXElement()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement abXele = new XElement("AccountingBarcodes"); int count = 0;
            foreach (PhysicalStockCheckBodyData pdata in _debodyDataSource)
            {
                // count never reaches the collection size inside this loop, so the guard always
                // passes.
                if (count < _debodyDataSource.Count)
                {
                    count++;
                    // A base-unit lookup runs once per row to read the product's serial-number
                    // flag, and its result is dereferenced, so every product Id must resolve.
                    MstBaseUnitData pbsaData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(pdata.Product.Id);

                    // Only products accepted by the barcode validator for their serial-number flag
                    // get accounting barcode rows. The skipped rows still consume a count, so RNo
                    // can have gaps.
                    if (bvh.ValidationForAllBarcodeTypes(pbsaData.IsSerialNoProduct))
                    {
                        decimal inwardQty = 0;
                        decimal outwardQty = 0;
                        
                        if (pdata.Qty < 0.0M)
                        {
                            outwardQty = -pdata.Qty;
                        }
                        else if (pdata.Qty > 0.0M)
                        {
                            inwardQty = pdata.Qty;
                        }
                        // Convert.ToDateTime parses ExpiryDate with the current culture. A null
                        // string gives DateTime.MinValue, and text that does not parse throws
                        // FormatException and stops the whole build.
                        XElement abDataXele = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, count, count
                            , _headerData.Branch.BaseData.Id, _headerData.Location.Id, _headerData.StorageBin.Id
                            , pdata.BarcodeNumber, pdata.Product.Id, pdata.Color.Id, pdata.Size.Id, pdata.Brand.Id, pdata.Category.Id
                            , pdata.SubCategory.Id, 0.0M, inwardQty, outwardQty, pdata.PRate, pdata.ConsignmentNo
                            , pdata.PartNo2, pdata.PRate, 0.0M, 0.0M
                            , pdata.SalesRate, _headerData.Currency.Id, _headerData.ExchangeRate, Convert.ToDateTime(pdata.ExpiryDate).ToString("yyyy-MM-dd"), pdata.MRP, pdata.Type.Id, pdata.SubType.Id, pdata.Style.Id, pdata.Variant.Id
                            ,pdata.MarginRate,pdata.SDiscRate,pdata.Rack.Id,pdata.StyleNo, 0, 0.0M, 0.0M);
                        abXele.Add(abDataXele);
                    }
                }
            }
            return abXele;
        }
        /// <summary>
        /// Follows GetAccountingBarcodesDataXElement but works from the counted rows and their
        /// DQty. It also passes the row's RatioWithVAT, RatioWithOutVAT and UPLUG in the slots the
        /// difference version fills with zeros.
        /// </summary>
        public XElement GetAccountingBarcodesDataXElementForBarcodes()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement abXele = new XElement("AccountingBarcodes"); int count = 0;
            foreach (PhysicalStockCheckBodyData pdata in _physicalStockDataSource)
            {
                // RNo is the row's position in the physical list, which keeps these rows aligned
                // with the product rows emitted by
                // GetProductsDataXElementRowWiseForPSCheckForBarcodes.
                count++;
                MstBaseUnitData pbsaData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(pdata.Product.Id);

                if (bvh.ValidationForAllBarcodeTypes(pbsaData.IsSerialNoProduct))
                {
                    decimal inwardQty = 0;
                    decimal outwardQty = 0;
                   
                    // Inward and outward quantities come from the sign of DQty. A zero DQty still
                    // emits a row with both at 0.
                    if (pdata.DQty < 0.0M)
                    {
                        outwardQty = -pdata.DQty;
                    }
                    else if (pdata.DQty > 0.0M)
                    {
                        inwardQty = pdata.DQty;
                    }
                    XElement abDataXele = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, count, count
                                                                         , _headerData.Branch.BaseData.Id, _headerData.Location.Id, _headerData.StorageBin.Id
                                                                         , pdata.BarcodeNumber, pdata.Product.Id, pdata.Color.Id, pdata.Size.Id, pdata.Brand.Id, pdata.Category.Id
                                                                         , pdata.SubCategory.Id, 0.0M, inwardQty, outwardQty, pdata.PRate, pdata.ConsignmentNo
                                                                         , pdata.PartNo2, pdata.PRate, pdata.RatioWithVAT, pdata.RatioWithOutVAT
                                                                         , pdata.SalesRate, _headerData.Currency.Id, _headerData.ExchangeRate
                                                                         , Convert.ToDateTime(pdata.ExpiryDate).ToString("yyyy-MM-dd"), pdata.MRP, pdata.Type.Id, pdata.SubType.Id, pdata.Style.Id, pdata.Variant.Id,pdata.MarginRate,pdata.SDiscRate,pdata.Rack.Id,pdata.StyleNo, pdata.UPLUG, 0.0M, 0.0M);
                    abXele.Add(abDataXele);
                }
            }
            return abXele;
        }
        /// <summary>
        /// Builds one margin line per difference row, passing the purchase rate and the sales rate
        /// twice.
        /// </summary>
        public XElement GetProductsMarginDetailsDataXElement()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement pmXele = new XElement("ProductsMarginDetails"); int count = 0;
            // Numbered over every difference row, so RNo lines up with the product, ledger and
            // accounting barcode builders over _debodyDataSource. As there, the count guard never
            // skips a row.
            foreach (PhysicalStockCheckBodyData pdata in _debodyDataSource)
            {
                if (count < _debodyDataSource.Count)
                {
                    count++;
                    // SalesRate fills two positional slots and PRate one, and the remaining
                    // amounts are passed as zero.
                    XElement pmDataXele = vdh.GetProductMarginsXelementData(_menuItemId, _transId, count, string.Empty
                       , 0, 0.0M, pdata.PRate, pdata.SalesRate, 0.0M, pdata.SalesRate, 0.0M, 0.0M, 0.0M, 0.0M);
                    pmXele.Add(pmDataXele);
                }
            }
            return pmXele;
        }
        /// <summary>
        /// Works from the counted rows and passes RatioWithVAT and RatioWithOutVAT in the two slots
        /// the difference version fills with 0.0M. It numbers every row, so RNo matches the
        /// barcode-check product and accounting barcode rows.
        /// </summary>
        public XElement GetProductsMarginDetailsDataXElementForBarcodes()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement pmXele = new XElement("ProductsMarginDetails"); int count = 0;
            foreach (PhysicalStockCheckBodyData pdata in _physicalStockDataSource)
            {
                if (count < _physicalStockDataSource.Count)
                {
                    count++;
                    XElement pmDataXele = vdh.GetProductMarginsXelementData(_menuItemId, _transId, count, string.Empty
                      , 0, 0.0M, pdata.PRate, pdata.SalesRate, 0.0M, pdata.SalesRate, 0.0M, pdata.RatioWithVAT, pdata.RatioWithOutVAT, 0.0M);
                    pmXele.Add(pmDataXele);
                }
            }
            return pmXele;
        }
        #endregion

        #region BarcodeSpecification
        /// <summary>
        /// Runs once, from the constructor, after the map has been created. XElement.Load throws on
        /// malformed XML, and that exception leaves the constructor unfinished.
        /// </summary>
        private void GetBarcodeSpecificationData()
        {
            // The file is looked for in the application base directory. If it is missing, the map
            // stays empty.
            String xpath = AppDomain.CurrentDomain.BaseDirectory + "PurchaseRateSpecification.xml";
            if (File.Exists(xpath))
            {
                XElement xDoc = XElement.Load(xpath);
                // A root with no child elements leaves the map empty.
                if (xDoc != null && xDoc.HasElements)
                {
                    foreach (XElement barcodeXele in xDoc.Elements())
                    {
                        // A duplicate key or a duplicate value anywhere in the file discards the
                        // whole specification and leaves the map empty, rather than keeping a
                        // partial map. Entries read before the duplicate are lost too. Every entry
                        // must have Key and Value attributes.
                        List<KeyValuePair<String, String>> kVPair = bCodeSpecificationList.Where(x => x.Key.Equals(barcodeXele.Attribute("Key").Value)).ToList();
                        List<KeyValuePair<String, String>> valuePair = bCodeSpecificationList.Where(x => x.Value.Equals(barcodeXele.Attribute("Value").Value)).ToList();
                        if ((kVPair != null && kVPair.Count > 0) || (valuePair != null && valuePair.Count > 0))
                        {
                            bCodeSpecificationList = new Dictionary<String, String>();
                            break;
                        }
                        // For example, entries (A, 1) and (B, 2) give a two-entry map. Entries (A,
                        // 1), (B, 2) and (C, 1) give an empty map because the value 1 repeats.
                        // Keys and values are compared with case-sensitive string Equals.
                        bCodeSpecificationList.Add(barcodeXele.Attribute("Key").Value, barcodeXele.Attribute("Value").Value);
                    }
                }
            }
        }
        /// <summary>
        /// Copies the SalesRate text into Rate on the given element, so the caller's element
        /// changes in place. A null element, or one with no attributes, is left alone.
        /// </summary>
        public void SettingSalesAndDiscRate(XElement xele)
        {
            if (xele != null && xele.HasAttributes)
            {
                // This overwrites Rate with SalesRate in the given element. Both attributes must
                // exist whenever the element has any attributes.
                xele.Attribute("Rate").Value = xele.Attribute("SalesRate").Value;
            }
        }


        #endregion

        /// <summary>
        /// Adds counted rows from XML, one per child element. indexOfRow reports the list position
        /// of the last row added or touched, and with no child elements it keeps the caller's
        /// value.
        /// </summary>
        public void ProductFillingValues(XElement productXEle,ref int indexOfRow)
        {
            foreach (XElement productRow in productXEle.Elements())
            {
                PhysicalStockCheckBodyData pdata = new PhysicalStockCheckBodyData(this);
                // This lookup is used only to find an existing row with the same product Id. A new
                // row looks the product up again further down.
                pdata.Product = lh.GetMasterDataFromDataBaseUsingMstId(productRow.Attribute("ProductId").Value);
                // Rows merge by product alone. A repeat scan of a product already in the list adds
                // 1 to PQty and ignores the incoming Qty, colour and size. indexOfRow points at
                // the touched row.
                List<PhysicalStockCheckBodyData> pdataRep = _physicalStockDataSource.Where(x => x.Product.Id.Equals(pdata.Product.Id)).ToList();
                if (pdataRep != null && pdataRep.Count > 0)
                {
                    // If IsFSQTPQ is 1 and the first element for a product had Qty 4, three scans
                    // of that product leave PQty at 4, then 5, then 6, while Qty stays 4.
                    pdataRep[0].PQty = pdataRep[0].PQty + 1M;
                    indexOfRow = _physicalStockDataSource.IndexOf(pdataRep[0]);
                }
                else
                {
                    PhysicalStockCheckBodyData ipdata = new PhysicalStockCheckBodyData(this);
                    ipdata.Product = lh.GetMasterDataFromDataBaseUsingMstId(productRow.Attribute("ProductId").Value);
                    MstBaseUnitData pbsaData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(ipdata.Product.Id);
                    ipdata.Unit = pbsaData.BaseUnit;
                    // A missing Qty leaves the row's default. Convert.ToDecimal reads the text
                    // with the current culture.
                    if (productRow.Attribute("Qty") != null)
                        ipdata.Qty = Convert.ToDecimal(productRow.Attribute("Qty").Value);
                    // When IsFSQTPQ is 1, a new row starts with its counted quantity equal to the
                    // loaded Qty. Otherwise PQty starts at its default.
                    if (_headerData.IsFSQTPQ == 1)
                        ipdata.PQty = ipdata.Qty;
                    if (productRow.Attribute("ColorId") != null)
                        ipdata.Color = lh.GetCommonMstData(productRow.Attribute("ColorId").Value);
                    if (productRow.Attribute("SizeId") != null)
                        ipdata.Size = lh.GetCommonMstData(productRow.Attribute("SizeId").Value);
                    if (productRow.Attribute("BrandId") != null)
                        ipdata.Brand = lh.GetCommonMstData(productRow.Attribute("BrandId").Value);
                    if (productRow.Attribute("CategoryId") != null)
                        ipdata.Category = lh.GetCommonMstData(productRow.Attribute("CategoryId").Value);
                    if (productRow.Attribute("SubCategoryId") != null)
                        ipdata.SubCategory = lh.GetCommonMstData(productRow.Attribute("SubCategoryId").Value);
                    if (productRow.Attribute("TypeId") != null)
                        ipdata.Type = lh.GetCommonMstData(productRow.Attribute("TypeId").Value);
                    if (productRow.Attribute("SubTypeId") != null)
                        ipdata.SubType = lh.GetCommonMstData(productRow.Attribute("SubTypeId").Value);
                    if (productRow.Attribute("StyleId") != null)
                        ipdata.Style = lh.GetCommonMstData(productRow.Attribute("StyleId").Value);
                    if (productRow.Attribute("VariantId") != null)
                        ipdata.Variant = lh.GetCommonMstData(productRow.Attribute("VariantId").Value);
                    _physicalStockDataSource.Add(ipdata);
                    // New rows go to the end of the list, so indexOfRow becomes the last index.
                    indexOfRow = _physicalStockDataSource.IndexOf(ipdata);
                }
            }
        }



        public void UpdateSummaryData()
        {
            // Only the physical footer is refreshed here. The system and difference footers are
            // updated by UpdatePhysicalStockCheckSummaryData.
            _physicalFooterData.Qty = _physicalStockDataSource.Sum(x => x.Qty);
            // Only the physical footer keeps DQty and PQty totals. For example, counted rows with
            // DQty 2 and -3 give a footer DQty of -1.
            _physicalFooterData.DQty = _physicalStockDataSource.Sum(x => x.DQty);
            _physicalFooterData.PQty = _physicalStockDataSource.Sum(x => x.PQty);
        }


    }
}
