/*
 * Holds the state of one stock audit entry and turns it into the XML fragments used to save it.
 * The constructor creates the header, the body collection and a single footer row, then loads the
 * master lookup lists through ListHelper. The body rows in _auditDataSource drive every XML
 * builder. Products and margin rows are written for each body row, stock ledger rows only for
 * nonzero DQty, accounting barcode rows only for products that pass the barcode check, and pending
 * setoff rows only for positive PQty. Each builder reads _menuItemId and _transId when it runs, so
 * _transId must hold the intended id first. UpdateSummaryData has to be called after body edits,
 * or the footer totals go stale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using System.Xml.Linq;

using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// View model behind a stock audit screen. Its public fields are read and written directly by
    /// callers; there are no change notifications except those the ObservableCollections raise
    /// themselves.
    /// </summary>
    public class StockAuditViewModel
    {
        /// <summary>
        /// Set once in the constructor. It is written as MenuItemId into the header, every product
        /// and pending setoff row, and every helper-built row.
        /// </summary>
        private int _menuItemId;
        /// <summary>
        /// Not assigned anywhere in this class. Whatever it holds when a Get...XElement method runs
        /// is stamped into that method's output.
        /// </summary>
        public long _transId;
        public long _pendingId;
        /// <summary>
        /// Shared lookup helper. It must exist before FillHeaderMasterDataByLoginSession runs,
        /// because that method calls it for every list.
        /// </summary>
        private ListHelper lh;

        /// <summary>
        /// Construction order matters. lh is created before the master lists are filled, and the
        /// footer object is created before it is added to its collection.
        /// </summary>
        public StockAuditViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            lh = new ListHelper();
            bvh = new BarcodesValidationHelper();
            // The header receives this view model itself, so it can reach the lists and
            // collections held here.
            _headerData = new StockAuditHeaderData(this);
            _auditDataSource = new ObservableCollection<StockAuditBodyData>();
            _auditFooterData = new StockAuditSummaryData();
            _auditFooterDataSource = new ObservableCollection<StockAuditSummaryData>();
            // The collection holds the same instance that UpdateSummaryData mutates. Totals
            // written there therefore show through the collection without replacing the item.
            _auditFooterDataSource.Add(_auditFooterData);
            // Replaces the empty lists from the field initializers, and gives PriceListList,
            // ProductGroupList, ProductList and SizeList their first non-null values.
            FillHeaderMasterDataByLoginSession();
            bCodeSpecificationList = new Dictionary<string, string>();
        }

        /// <summary>
        /// Starts empty and is not filled anywhere in this class.
        /// </summary>
        public List<PartyMstData> BranchList = new List<PartyMstData>();
        public StockAuditHeaderData _headerData;
        public ObservableCollection<StockAuditBodyData> _auditDataSource;
        public StockAuditSummaryData _auditFooterData;
        public ObservableCollection<StockAuditSummaryData> _auditFooterDataSource;

        /// <summary>
        /// Each call fetches every list again from ListHelper and replaces the previous List
        /// objects. Anything still holding an old list reference keeps the old contents.
        /// </summary>
        public void FillHeaderMasterDataByLoginSession()
        {
            // Price lists are loaded only in their full form; no top-50 variant is fetched for
            // them.
            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceList);
            ProductGroupList = lh.GetTop50GroupsList(MstTypeId.GroupItem);
            // Unlike the other lists, this one is requested as ItemMstData through a separate
            // helper method, using the GroupItem master type.
            ProductList = lh.GetTop50ItemMstDataList(MstTypeId.GroupItem);
            BrandListTop50 = lh.GetTop50MastersFromDataBase(MstTypeId.Brand, MasterType.Master1);
            CategoryListTop50 = lh.GetTop50MastersFromDataBase(MstTypeId.Category, MasterType.Master1);
            SubCategoryListTop50 = lh.GetTop50MastersFromDataBase(MstTypeId.SubCategory, MasterType.Master1);
            TypeListTop50 = lh.GetTop50MastersFromDataBase(MstTypeId.Type, MasterType.Master1);
            SubTypeListTop50 = lh.GetTop50MastersFromDataBase(MstTypeId.SubType, MasterType.Master1);
            StyleListTop50 = lh.GetTop50MastersFromDataBase(MstTypeId.Style, MasterType.Master1);
            VariantListTop50 = lh.GetTop50MastersFromDataBase(MstTypeId.Variant, MasterType.Master1);
            ColorListTop50 = lh.GetTop50MastersFromDataBase(MstTypeId.Color, MasterType.Master1);
            SizeListTop50 = lh.GetTop50MastersFromDataBase(MstTypeId.Size, MasterType.Master1);

            // Full lists follow the top-50 ones. For each of these master types both a trimmed
            // list and a complete list are kept side by side.
            BrandList = lh.GetCommonMstDataList(MstTypeId.Brand);
            CategoryList = lh.GetCommonMstDataList(MstTypeId.Category);
            SubCategoryList = lh.GetCommonMstDataList(MstTypeId.SubCategory);
            TypeList = lh.GetCommonMstDataList(MstTypeId.Type);
            SubTypeList = lh.GetCommonMstDataList(MstTypeId.SubType);
            StyleList = lh.GetCommonMstDataList(MstTypeId.Style);
            VariantList = lh.GetCommonMstDataList(MstTypeId.Variant);
            ColorList = lh.GetCommonMstDataList(MstTypeId.Color);
            SizeList = lh.GetCommonMstDataList(MstTypeId.Size);
            // AllProductsList comes from the same top-50 call as the other masters, using the
            // GroupItem type, so it is not an unrestricted list despite its name.
            AllProductsList = lh.GetTop50MastersFromDataBase(MstTypeId.GroupItem, MasterType.Master1);
            // Filled by a separate helper call with false as its argument. The result lands in the
            // common master shape, alongside the other lists.
            PSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
        }

        /// <summary>
        /// No initializer, so this stays null until FillHeaderMasterDataByLoginSession runs. The
        /// constructor always runs it.
        /// </summary>
        public List<CommonMstData> PriceListList;

        /// <summary>
        /// PartyList, LocationList, StorageBinList and SupplierList start empty and are not filled
        /// by this class.
        /// </summary>
        public List<PartyMstData> PartyList = new List<PartyMstData>();
        public List<CommonMstData> ProductGroupList;
        public List<ItemMstData> ProductList;
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();

        public List<CommonMstData> ColorList = new List<CommonMstData>();
        public List<CommonMstData> BrandList = new List<CommonMstData>();
        public List<CommonMstData> CategoryList = new List<CommonMstData>();
        public List<CommonMstData> SubCategoryList = new List<CommonMstData>();
        public List<CommonMstData> TypeList = new List<CommonMstData>();
        public List<CommonMstData> SubTypeList = new List<CommonMstData>();
        public List<CommonMstData> StyleList = new List<CommonMstData>();
        public List<CommonMstData> VariantList = new List<CommonMstData>();
        public List<CommonMstData> BrandListTop50 = new List<CommonMstData>();
        public List<CommonMstData> CategoryListTop50 = new List<CommonMstData>();
        public List<CommonMstData> SubCategoryListTop50 = new List<CommonMstData>();
        public List<CommonMstData> TypeListTop50 = new List<CommonMstData>();
        public List<CommonMstData> SubTypeListTop50 = new List<CommonMstData>();
        public List<CommonMstData> StyleListTop50 = new List<CommonMstData>();
        public List<CommonMstData> VariantListTop50 = new List<CommonMstData>();
        public List<CommonMstData> ColorListTop50 = new List<CommonMstData>();
        public List<CommonMstData> SizeListTop50 = new List<CommonMstData>();
        public List<CommonMstData> AllProductsList = new List<CommonMstData>();
        public List<CommonMstData> SupplierList = new List<CommonMstData>();

        /// <summary>
        /// Also has no initializer and stays null until the master fill assigns it.
        /// </summary>
        public List<CommonMstData> SizeList;

        public List<CommonMstData> PSProductList = new List<CommonMstData>();

        /// <summary>
        /// Recomputes the three footer totals from scratch over all body rows, so it should follow
        /// any add, remove or edit. An empty body gives 0 for each total. Signed values offset each
        /// other: rows with DQty -2 and 3 give a footer DQty of 1.
        /// </summary>
        public void UpdateSummaryData()
        {
            _auditFooterData.Qty = _auditDataSource.Sum(x => x.Qty);
            _auditFooterData.DQty = _auditDataSource.Sum(x => x.DQty);
            _auditFooterData.PQty = _auditDataSource.Sum(x => x.PQty);
        }

        public Dictionary<string, string> bCodeSpecificationList;
        /// <summary>
        /// Used only when building accounting barcodes, to decide per product whether a barcode row
        /// is written.
        /// </summary>
        public BarcodesValidationHelper bvh;

        /// <summary>
        /// Builds a Header element holding a single HeaderData child. It dereferences Branch,
        /// Location, Party, ContraAccount, VATAccount, RoundoffAccount, PriceList, VoucherType,
        /// Executive, SalesPriceList, TaxClass, Currency and StorageBin on the header data. Each of
        /// these must be non-null, or the call throws NullReferenceException.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement _XHeader = new XElement("Header");

            // Several attributes carry header values other than their names suggest. OrderVNoId
            // holds Inclusive through Convert.ToInt32, MRVNoId holds SalesPriceList.Id, Waybill
            // holds BillMargin as a string, and ExchangeRateTypeId holds ExchangeRate while
            // ExchangeRate itself is fixed at 1. LRDate is the clock time at build.
            XElement _XHeaderdata = new XElement("HeaderData",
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
                                    new XAttribute("TaxTypeId",0),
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
                                    new XAttribute("LRNo", string.Empty),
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
                                    new XAttribute("ExchangeRate",1),
                                    new XAttribute("BinId", _headerData.StorageBin.Id),
                                    new XAttribute("BRSStatus", string.Empty),
                                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                );

            _XHeader.Add(_XHeaderdata);

            return _XHeader;
        }

        /// <summary>
        /// Writes one ProductsData element per body row, numbered RNo 1..Count in collection order,
        /// including rows whose DQty is 0. Qty and the amounts use the absolute difference. For
        /// DQty -3 and Rate 50 this gives Qty 3, and Gross, GrossMinusDisc, AssVal and Net all 150.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPSCheckForBarcodes()
        {
            XElement _XProducts = new XElement("Products");
            int rno = 0;
            // Declared outside the loop, but both branches below reassign it for every row, so no
            // value leaks between rows.
            decimal tempDQty = 0;
            foreach (StockAuditBodyData _bodyData in _auditDataSource)
            {
                rno++;

                // Absolute value of the difference. The signed DQty is still kept below in
                // SHEdCess, so the direction is not lost.
                if (_bodyData.DQty < 0)
                    tempDQty = -_bodyData.DQty;
                else
                    tempDQty = _bodyData.DQty;

                // Raw quantities ride in tax-named attributes: BED holds PQty, EdCess holds Qty
                // and SHEdCess holds the signed DQty. AreaId, BeatId and RouteId hold Brand,
                // Category and SubCategory ids, and LineInfo holds the barcode. DueDate and Date1
                // to Date3 are the build date as yyyy-MM-dd.
                XElement _XProductsData = new XElement("ProductsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rno),
                    new XAttribute("PendingId", 0),
                    new XAttribute("ProductId", _bodyData.Product.Id),
                    new XAttribute("ContraAccountId", 0),
                    new XAttribute("UnitId", _bodyData.Unit.Id),
                    new XAttribute("Qty", tempDQty),
                    new XAttribute("CF", _bodyData.CF),
                    new XAttribute("FreeUnitId", 0),
                    new XAttribute("FreeCF", 0),
                    new XAttribute("FreeQty", 0),
                    new XAttribute("MRP", _bodyData.MRP),
                    new XAttribute("MRPAmount", 0),
                    new XAttribute("Rate", _bodyData.Rate),
                    new XAttribute("Gross", (tempDQty * _bodyData.Rate)),
                    new XAttribute("DiscRate", 0),
                    new XAttribute("Disc", 0),
                    new XAttribute("AddlDiscRate", 0),
                    new XAttribute("AddlDisc", 0),
                    new XAttribute("GrossMinusDisc", (tempDQty * _bodyData.Rate)),
                    new XAttribute("AssVal", (tempDQty * _bodyData.Rate)),
                    new XAttribute("ServiceTaxRate", 0),
                    new XAttribute("ServiceTax", 0),
                    new XAttribute("BEDRate", 0.00),
                    new XAttribute("BED", (_bodyData.PQty)),
                    new XAttribute("EdCessRate", 0),
                    new XAttribute("EdCess", (_bodyData.Qty)),
                    new XAttribute("SHEdCessRate", 0),
                    new XAttribute("SHEdCess", (_bodyData.DQty)),
                    new XAttribute("CSTRate", 0),
                    new XAttribute("CST", 0),
                    new XAttribute("VATRate", 0),
                    new XAttribute("VAT", 0),
                    new XAttribute("Net", (tempDQty * _bodyData.Rate)),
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
                    new XAttribute("AreaId", _bodyData.Brand.Id),
                    new XAttribute("BeatId", _bodyData.Category.Id),
                    new XAttribute("RouteId", _bodyData.SubCategory.Id),
                    new XAttribute("LineInfo", _bodyData.BarcodeNumber),
                    new XAttribute("SizeId", _bodyData.Size.Id),
                    new XAttribute("ColorId", _bodyData.Color.Id),
                    new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Narration1", string.Empty),
                    new XAttribute("Narration2", _bodyData.PartNo2),
                    new XAttribute("Narration3", _bodyData.ConsignmentNo),
                    new XAttribute("Narration4", string.Empty),
                    new XAttribute("Narration5", string.Empty),
                    new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("CustomsDutyRate", 0.00),
                    new XAttribute("CustomsDuty", 0.00),
                    new XAttribute("AddlDutyRate", 0.00),
                    new XAttribute("AddlDuty", 0.00),
                    new XAttribute("TypeId", _bodyData.Type.Id),
                    new XAttribute("SubTypeId", _bodyData.SubType.Id),
                    new XAttribute("StyleId", _bodyData.Style.Id),
                    new XAttribute("VariantId", _bodyData.Variant.Id),
                    new XAttribute("MarginRate", _bodyData.MarginRate),
                    new XAttribute("SDiscRate", _bodyData.SDiscRate),
                    new XAttribute("RackId", _bodyData.Rack.Id),
                    new XAttribute("StyleNo", _bodyData.StyleNo),
                    new XAttribute("UPLUG", 0)
                                         );
                _XProducts.Add(_XProductsData);
            }

            return _XProducts;
        }

        /// <summary>
        /// Emits stock ledger rows only for body rows with a nonzero DQty. rno still increments for
        /// every row, so ledger RNo matches the row's position in the products XML. Rows with DQty
        /// 2, 0 and -1 produce ledger RNo 1 and 3.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForPSCheckForBarcodes()
        {
            XElement _XStockLedger = new XElement("StockLedger");
            int rno = 0;

            foreach (StockAuditBodyData _bodyData in _auditDataSource)
            {
                rno++;
                // A zero difference writes nothing, so unchanged items add no ledger movement.
                if (_bodyData.DQty != 0)
                {
                    decimal dQty = 0;
                    decimal dPQty = 0;
                    decimal dQtyAmt = 0;
                    decimal dPQtyAmt = 0;

                    // The sign chooses the argument pair. Negative DQty fills dQty and dQtyAmt,
                    // positive fills dPQty and dPQtyAmt, and the other pair stays 0. DQty -4 with
                    // Rate 10 gives dQty 4, dQtyAmt 40 and dPQty 0.
                    if (_bodyData.DQty < 0)
                    {
                        dQty = -(_bodyData.DQty);
                        dQtyAmt = dQty * _bodyData.Rate;
                    }
                    else if (_bodyData.DQty > 0)
                    {
                        dPQty = _bodyData.DQty;
                        dPQtyAmt = dPQty * _bodyData.Rate;
                    }

                    VoucherDataHelper VDH = new VoucherDataHelper();

                    // The header date is passed as DateAsString here, whereas the header XML uses
                    // DateAsyyyyMMdd. The storage bin comes from the header, and the barcode comes
                    // from the row.
                    XElement _XStockLedgerData = VDH.GetStockLedgerDataXElement(_menuItemId, _transId, rno, _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                    _headerData.Location.Id, _bodyData.Product.Id, dPQty, dPQtyAmt, dQty, dQtyAmt,
                    _bodyData.Size.Id, _bodyData.Color.Id, _headerData.StorageBin.Id, 0, _bodyData.BarcodeNumber, 0);
                    _XStockLedger.Add(_XStockLedgerData);
                }
            }

            return _XStockLedger;
        }

        /// <summary>
        /// Looks up each row's product master by Product.Id and writes an AccountingBarcodesData
        /// element only when bvh accepts the product's IsSerialNoProduct flag. rno advances for
        /// every row, accepted or not, so numbering follows body positions. It is passed as both of
        /// the first two row numbers.
        /// </summary>
        public XElement GetAccountingBarcodesDataXElementForBarcodes()
        {
            VoucherDataHelper VDH = new VoucherDataHelper();

            XElement _XAccountingBarcodes = new XElement("AccountingBarcodes");
            int rno = 0;
            foreach (StockAuditBodyData _bodyData in _auditDataSource)
            {
                rno++;

                // A new helper and one master lookup per body row. Cost therefore grows with the
                // row count.
                MasterPropertiesHelper MDH = new MasterPropertiesHelper();
                MstBaseUnitData productData = MDH.GetMstBaseUnitDataByGivenId(_bodyData.Product.Id);

                if (bvh.ValidationForAllBarcodeTypes(productData.IsSerialNoProduct))
                {
                    // Same sign split as the stock ledger, but rows with DQty 0 are not skipped
                    // here; they pass 0 for both quantities.
                    decimal dQty = 0;
                    decimal dPQty = 0;
                    if (_bodyData.DQty < 0)
                    {
                        dQty = -(_bodyData.DQty);
                    }
                    else if (_bodyData.DQty > 0)
                    {
                        dPQty = _bodyData.DQty;
                    }

                    // PRate is passed in two positions. ExpiryDate goes through Convert.ToDateTime
                    // and is then formatted yyyy-MM-dd, so it must be convertible to a date.
                    XElement _XAccountingBarcodesData = VDH.GetAccountingBarcodesXelementData(_menuItemId,
                                                  _transId, rno, rno, _headerData.Branch.BaseData.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                                                  _bodyData.BarcodeNumber, _bodyData.Product.Id, _bodyData.Color.Id, _bodyData.Size.Id, _bodyData.Brand.Id,
                                                  _bodyData.Category.Id, _bodyData.SubCategory.Id,
                                                   0, dPQty, dQty,
                                                  _bodyData.PRate,
                                                  _bodyData.ConsignmentNo, _bodyData.PartNo2, _bodyData.PRate,
                                                  _bodyData.RatioWithVAT, _bodyData.RatioWithOutVAT,
                                                  _bodyData.SalesRate,
                                                  _headerData.Currency.Id, _headerData.ExchangeRate,
                                                  Convert.ToDateTime(_bodyData.ExpiryDate).ToString("yyyy-MM-dd"), _bodyData.MRP,
                                                  _bodyData.Type.Id, _bodyData.SubType.Id,
                                                  _bodyData.Style.Id, _bodyData.Variant.Id, _bodyData.MarginRate, _bodyData.SDiscRate,
                                                  _bodyData.Rack.Id, _bodyData.StyleNo, _bodyData.UPLUG, 0, 0
                                                  );

                    _XAccountingBarcodes.Add(_XAccountingBarcodesData);
                }
            }

            return _XAccountingBarcodes;
        }

        /// <summary>
        /// Writes one margin element per body row, carrying purchase rate, sales rate and the VAT
        /// ratios. SalesRate is passed in two positions.
        /// </summary>
        public XElement GetProductsMarginDetailsDataXElementForBarcodes()
        {
            VoucherDataHelper VDH = new VoucherDataHelper();

            XElement _XProductsMarginDetails = new XElement("ProductsMarginDetails");
            int rno = 0;
            foreach (StockAuditBodyData _bodyData in _auditDataSource)
            {
                // rno starts at 0 and rises once per row, so this check passes for every row. The
                // elements are numbered 1 to Count.
                if (rno < _auditDataSource.Count)
                {
                    rno++;

                    XElement _XProductsMarginDetailsData = VDH.GetProductMarginsXelementData(_menuItemId,
                                             _transId, rno, string.Empty, 0, 0, _bodyData.PRate, _bodyData.SalesRate,
                                             0, _bodyData.SalesRate, 0, _bodyData.RatioWithVAT, _bodyData.RatioWithOutVAT, 0
                                             );

                    _XProductsMarginDetails.Add(_XProductsMarginDetailsData);
                }
            }

            return _XProductsMarginDetails;
        }

        /// <summary>
        /// Writes setoff rows only for body rows with PQty above 0. Unlike the ledger, rno counts
        /// only emitted rows, so numbering has no gaps. Rows with PQty 0, 5 and 2 give RNo 1 and 2
        /// for the second and third rows.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement _XPendingSetoff = new XElement("PendingSetoff");

            int rno = 0;
            foreach (StockAuditBodyData _bodyData in _auditDataSource)
            {
                if (_bodyData.PQty > 0)
                {
                    rno++;

                    // PendingId comes from the row rather than the view model. The value set off
                    // is the row's Qty, not its PQty.
                    XElement _XPendingSetoffData = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", _bodyData.PendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rno),
                        new XAttribute("PendingSetoffValue", _bodyData.Qty));
                    _XPendingSetoff.Add(_XPendingSetoffData);
                }
            }
            return _XPendingSetoff;
        }
    }
}
