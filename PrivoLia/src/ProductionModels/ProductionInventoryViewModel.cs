/*
 * Holds the state behind a production and inventory voucher screen: a header object, a body grid,
 * separate input and output grids, summary totals and master-data lists for combo boxes. Save
 * paths read this state and build XElement fragments for header, products, stock ledger, pending,
 * setoff and documents, each keyed by the menu item id and _transId. Load paths walk a saved
 * voucher's XML, rebuild the header and grids, then recompute totals. Every grid keeps one blank
 * entry row at its end, so most writers and validators skip the last row and most loaders
 * re-append one. Header values must be loaded before body rows, because row balances and GrossInCC
 * read the header's branch, location, bin and exchange rate. Several header attributes carry
 * values unrelated to their names, such as BeatId, ServiceTaxAccountId, TaxTypeId, RouteId,
 * OrderVNoId and MRVNoId, and the matching loaders read them back from the same slots.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using PrivoLia.TransactionsModel;
using System.Linq;

namespace PrivoLia.ProductionModels
{
    public class ProductionInventoryViewModel
    {
        #region Public Variables
        /// <summary>
        /// Header object shared by every writer and loader. Loaders overwrite its properties in
        /// place rather than replacing it, so anything bound to it keeps the same instance.
        /// </summary>
        public ProductionInventoryHeaderData _headerData;
        /// <summary>
        /// Main grid rows for transfer, receipt and stock-ledger vouchers. Its last element is the
        /// blank entry row: writers stop one short of Count, and loaders clear the grid or remove
        /// that row before appending saved rows.
        /// </summary>
        public ObservableCollection<ProductionInventoryBodyData> _bodyDataSource;
        /// <summary>
        /// Totals written by UpdateFooterData. The same instance is the only element of
        /// _summaryDataSource, so the collection shows the new values without being rebuilt.
        /// </summary>
        public ProductionInventorySummaryData _summaryData;
        public ObservableCollection<ProductionInventorySummaryData> _summaryDataSource;
        /// <summary>
        /// Holds up to three attachment paths. GetDocumentAttachmentsDataXElement turns them into
        /// paths relative to the application base directory.
        /// </summary>
        public DocumentAttachment _documentAttachmentsData;

        /// <summary>
        /// Rows whose InPutQty is written by the input-product and production-process writers. The
        /// BOM calculations read InPutQty and FinishedGood from these rows.
        /// </summary>
        public ObservableCollection<ProductionInventoryBodyData> _inputDataSource;
        /// <summary>
        /// Rows whose OutPutQty is written by the output writers. The GetConsumedQtyOfRamaterials
        /// methods fill that quantity from BOM data.
        /// </summary>
        public ObservableCollection<ProductionInventoryBodyData> _outputDataSource;
        /// <summary>
        /// _footerData is the single element of this collection; it is added in the constructor.
        /// </summary>
        public ObservableCollection<ProductionInventorySummaryData> _footerDataSource;
        public ProductionInventorySummaryData _footerData;

        /// <summary>
        /// Written into every XML fragment as MenuItemId. It is also compared with
        /// MenuItemId.CaptiveInvoices to choose which BOM calculation runs.
        /// </summary>
        private int _menuItemId;
        /// <summary>
        /// Identifies the voucher in every fragment. Loaders set it from the saved TransId in edit
        /// mode and to 0 otherwise, so data loaded outside edit mode is written back with TransId
        /// 0.
        /// </summary>
        public long _transId;
        /// <summary>
        /// Running counter for pending ids. GetPendingDataXElementForSTB increments it before each
        /// use, so before that call it must hold the last id already taken.
        /// </summary>
        public long _pendingId;
        private TrailVersionHelper tvH;
        private DataConnHelper dch;
        #endregion
        #region List Variables

        /// <summary>
        /// Lists used as combo-box sources. Those without an initializer are filled by
        /// AssignDataToComboBoxItemsSourceList, which the constructor calls. Several initialized
        /// lists are replaced there as well, so their initial empty lists are discarded.
        /// </summary>
        public List<CommonMstData> FinishedGoodsList = new List<CommonMstData>();
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<MstType> ProductGroupList = new List<MstType>();
        public List<CommonMstData> GradeList = new List<CommonMstData>();
        public List<CommonMstData> GroupBasedProductList = new List<CommonMstData>();

        /// <summary>
        /// BranchList is an empty list after construction. Header loaders pass it, with the branch
        /// fetched by id, to ValidateWithGivenIdAndList.
        /// </summary>
        public List<CommonMstData> BranchList;
        /// <summary>
        /// Stock-adjustment headers validate both the loaded AccountId and ContraAccountId against
        /// this list.
        /// </summary>
        public List<CommonMstData> PartyList = new List<CommonMstData>() ;
        public List<CommonMstData> TransactionCurrencyList = new List<CommonMstData>();
        public List<CommonMstData> PriceList = new List<CommonMstData>();
        public List<CommonMstData> LocationList;
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> TaxClassList = new List<CommonMstData>() ;
        public List<CommonMstData> VoucherTypeList;
        public List<CommonMstData> ExecutiveList;
        /// <summary>
        /// Transfer and receipt headers validate the loaded ContraAccountId against this list.
        /// AssignDataToComboBoxItemsSourceList resets it to empty during construction.
        /// </summary>
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        public List<CommonMstData> UnitList;
        public List<CommonMstData> SizeList;
        public List<CommonMstData> ColorList;
        public List<CommonMstData> StorageBinList;
        public List<CommonMstData> TransitBinList = new List<CommonMstData>();
        public List<CommonMstData> ToLocationList;
        public List<CommonMstData> ToStorageBinList;
        /// <summary>
        /// ToBranchList is empty after construction. It is used to validate ToBranch in destination
        /// and transfer headers and BranchTransfered in receipt headers.
        /// </summary>
        public List<CommonMstData> ToBranchList;
        /// <summary>
        /// Shared ListHelper used for master lookups, list validation and the
        /// CheckIsItRawMaterialOrNot test in the validators.
        /// </summary>
        private ListHelper lh = new ListHelper();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        #endregion

        /// <summary>
        /// Builds the header and the three grids, each starting with one blank row, then wires the
        /// summary and footer objects into their single-item collections before loading the combo
        /// lists. These first blank rows are plain new rows, not built by
        /// AddNewRowToTheDataGridWithHeaderMstValues, so they carry no header executive or balance.
        /// </summary>
        public ProductionInventoryViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            tvH = new TrailVersionHelper();
            dch = new DataConnHelper();
            _headerData = new ProductionInventoryHeaderData(this);
            _bodyDataSource = new ObservableCollection<ProductionInventoryBodyData>();
            // The blank row keeps the grid one row longer than its data. The row-wise writers that
            // use a Count - 1 guard rely on this row sitting last.
            _bodyDataSource.Add(new ProductionInventoryBodyData(this));
            _inputDataSource = new ObservableCollection<ProductionInventoryBodyData>();
            _inputDataSource.Add(new ProductionInventoryBodyData(this));
            _outputDataSource = new ObservableCollection<ProductionInventoryBodyData>();
            _outputDataSource.Add(new ProductionInventoryBodyData(this));
            _documentAttachmentsData = new DocumentAttachment();
            _summaryData = new ProductionInventorySummaryData();
            _summaryDataSource = new ObservableCollection<ProductionInventorySummaryData>();
            _summaryDataSource.Add(_summaryData);
            _footerData = new ProductionInventorySummaryData();
            _footerDataSource = new ObservableCollection<ProductionInventorySummaryData>();
            _footerDataSource.Add(_footerData);
            // The lists are loaded last, after the header and grids exist. The loaders that
            // validate against these lists can run only after construction.
            AssignDataToComboBoxItemsSourceList();
        }
        /// <summary>
        /// Loads each combo list from master data by type through ListHelper. LocationList and
        /// ToLocationList come from two separate calls for the same Location type.
        /// </summary>
        private void AssignDataToComboBoxItemsSourceList()
        {
            // The branch, to-branch, product and product-group lists start empty. ProductGroupList
            // grows as the body loaders add the group of each loaded product.
            BranchList = new List<CommonMstData>();
            ToBranchList = new List<CommonMstData>();
            ProductList = new List<CommonMstData>();
            ProductGroupList = new List<MstType>();
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.Currency);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateType);
            LocationList = lh.GetCommonMstDataList(MstTypeId.Location);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VoucherType);
            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceList);
            // One default CommonMstData is appended after the loaded price lists.
            PriceListList.Add(new CommonMstData());
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executive);
            UnitList = lh.GetCommonMstDataList(MstTypeId.Unit);
            SizeList = lh.GetCommonMstDataList(MstTypeId.Size);
            ColorList = lh.GetCommonMstDataList(MstTypeId.Color);
            StorageBinList = lh.GetCommonMstDataList(MstTypeId.Bin);
            ToLocationList = lh.GetCommonMstDataList(MstTypeId.Location);
            ToStorageBinList = lh.GetCommonMstDataList(MstTypeId.StorageBinLocation);
            GradeList = lh.GetCommonMstDataList(MstTypeId.Grade);
            TransactionCurrencyList = lh.GetCommonMstDataList(MstTypeId.Currency);
            PriceList = lh.GetCommonMstDataList(MstTypeId.PriceList);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClass);
            // ContraAccountList ends up empty whatever its field initializer held.
            ContraAccountList = new List<CommonMstData>();
        }
        #region Production Body Data Clearing
        /// <summary>
        /// Empties the body grid and appends one blank row carrying the header's executive, leaving
        /// the grid in its no-data state. Summary totals are not recomputed here.
        /// </summary>
        public void ClearingBodyValues()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        #endregion

        #region Validations
        /// <summary>
        /// Returns true only when the header has a non-empty date string and Branch, Location and
        /// StorageBin are all set with Id above 0. Each null check runs before its Id is read, so a
        /// missing selection returns false instead of throwing.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Branch.Id > 0 && _headerData.Location != null && _headerData.Location.Id > 0 && _headerData.StorageBin != null && _headerData.StorageBin.Id > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true when the source and destination bins differ. For example, StorageBin 12
        /// with ToStorageBin 12 gives false, while 12 with 15 gives true. Both header bins must be
        /// set before the call.
        /// </summary>
        public bool StorageBinValidation()
        {
            if (_headerData.StorageBin.Id != _headerData.ToStorageBin.Id)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks every body row except the trailing blank one. A row needs Product.Id and Qty
        /// above 0; when CheckIsItRawMaterialOrNot returns non-zero, it also needs Grade.Id above
        /// 0. The first failing row returns false at once. The result is true only if at least one
        /// row passed, so a grid holding only the blank row fails.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool isValid = false;
            if (_bodyDataSource.Count > 0)
            {
                int rowCount = 0;
                foreach (var dataGridRowData in _bodyDataSource)
                {
                    rowCount++;
                    // rowCount reaches Count on the last row, so that row is skipped. With 3 rows,
                    // only rows 1 and 2 are checked.
                    if (rowCount < _bodyDataSource.Count)
                    {
                        if (dataGridRowData.Product.Id > 0 && dataGridRowData.Qty > 0)
                        {
                            // A zero result needs no grade. Any other result sends the row to the
                            // grade test, where Grade.Id 0 rejects the whole grid.
                            if (lh.CheckIsItRawMaterialOrNot(dataGridRowData.Product.Id) == 0)
                            {
                                isValid = true;
                            }
                            else if (dataGridRowData.Grade.Id > 0)
                            {
                                isValid = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return isValid;
        }
        /// <summary>
        /// Applies the same row checks as DoBodyTransactionValidation. It skips the last row the
        /// same way and also returns false for a grid with no data rows.
        /// </summary>
        public bool DoBodyTransactionValidationForOpeningStock()
        {
            bool isValid = false;
            if (_bodyDataSource.Count > 0)
            {
                int rowCount = 0;
                foreach (var dataGridRowData in _bodyDataSource)
                {
                    rowCount++;
                    if (rowCount < _bodyDataSource.Count)
                    {
                        if (dataGridRowData.Product.Id > 0 && dataGridRowData.Qty > 0)
                        {
                            if (lh.CheckIsItRawMaterialOrNot(dataGridRowData.Product.Id) == 0)
                            {
                                isValid = true;
                            }
                            else if (dataGridRowData.Grade.Id > 0)
                            {
                                isValid = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return isValid;
        }
        #endregion

        #region ToLocation Header
        /// <summary>
        /// Builds the destination part of a transfer: one ToLocationHeaderData element holding the
        /// header's ToLocation, ToBranch and ToStorageBin ids, with RNo fixed at "0".
        /// HeaderFillingValuesForToLocation reads ToBranchId, ToLocationId and ToBinId back when a
        /// voucher is loaded. All three destination objects must be set.
        /// </summary>
        public XElement GetHeaderToLocationDataXElement()
        {

            XElement headerXEle = new XElement("ToLocationHeader");

            XElement headerDataXEle = new XElement("ToLocationHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", "0"),
                new XAttribute("ToLocationId", _headerData.ToLocation.Id),
                new XAttribute("ToBranchId", _headerData.ToBranch.Id),
                new XAttribute("ToBinId", _headerData.ToStorageBin.Id)
                );

            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }
        #endregion

        #region StockLedger
        /// <summary>
        /// Writes two stock-ledger entries for each non-blank body row through VoucherDataHelper,
        /// both with the same RNo and the row's grade and colour ids. The first entry uses the
        /// header's Branch, Location and StorageBin, with QtyInBase and Gross in the second pair of
        /// amount arguments and zeros in the first. The second entry uses ToBranch, ToLocation and
        /// ToStorageBin, with the amounts in the first pair.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWise()
        {
            XElement stockLedgerXEle = new XElement("StockLedger");
            VoucherDataHelper vh = new VoucherDataHelper();
            int rNo = 0;
            foreach (var item in _bodyDataSource)
            {
                // rNo advances only inside the guard, so the loop stops one row short of Count.
                // With 4 rows (3 filled plus the blank), entries for RNo 1 to 3 are written.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    XElement productionOutputXEle = vh.GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, 0, 0, item.QtyInBase, item.Gross, item.Grade.Id, item.Color.Id, _headerData.StorageBin.Id, 0, "", 0);
                    XElement productionInputXEle = vh.GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.ToBranch.Id, _headerData.ToLocation.Id, item.Product.Id,  item.QtyInBase, item.Gross, 0,0, item.Grade.Id, item.Color.Id, _headerData.ToStorageBin.Id, 0, "", 0);
                    // Both entries are added together, so the ledger holds them in pairs with the
                    // source entry first.
                    stockLedgerXEle.Add(productionOutputXEle, productionInputXEle);
                }
            }
            return stockLedgerXEle;
        }
        #endregion

        #region Document
        /// <summary>
        /// Writes one VoucherDocumentsData element when at least one of the three attachment paths
        /// is set; when none is set, it returns an empty VoucherDocuments element. The photo
        /// attributes are always written as empty strings.
        /// </summary>
        public XElement GetDocumentAttachmentsDataXElement()
        {

            XElement docXEle = new XElement("VoucherDocuments");

            if (!(string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1)
                && string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2)
                && string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3)))
            {
                // Each non-empty path has appPath.Length characters cut from its start, so it must
                // begin with the base directory. For example, with base "C:\App\" (7 characters),
                // "C:\App\Docs\a.pdf" becomes "Docs\a.pdf". A path shorter than the base makes
                // String.Remove throw.
                string appPath = AppDomain.CurrentDomain.BaseDirectory;

                string documentPath1 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1))
                {
                    documentPath1 = _documentAttachmentsData.DocumentPath1.Remove(0, appPath.Length);
                }
                string documentPath2 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2))
                {
                    documentPath2 = _documentAttachmentsData.DocumentPath2.Remove(0, appPath.Length);
                }
                string documentPath3 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
                {
                    documentPath3 = _documentAttachmentsData.DocumentPath3.Remove(0, appPath.Length);
                }
                XElement docDataXEle = new XElement("VoucherDocumentsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("DocumentPath1", documentPath1),
                    new XAttribute("DocumentPhoto1", ""),
                    new XAttribute("DocumentPath2", documentPath2),
                    new XAttribute("DocumentPhoto2", ""),
                    new XAttribute("DocumentPath3", documentPath3),
                    new XAttribute("DocumentPhoto3", ""));

                docXEle.Add(docDataXEle);
            }
            return docXEle;
        }
        #endregion

        #region Header
        /// <summary>
        /// Header for general production vouchers. DueDate is today's date rather than a header
        /// value, and most account and dimension ids are fixed at "0". LRDate carries the header's
        /// AsAtDate, which HeaderFillingValues reads back into AsAtDate. BinId carries StorageBin,
        /// and BRSClearDate comes from the session's default date.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerXEle = new XElement("Header");

            XElement headerDataXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", "0"),
                new XAttribute("AccountId", "0"),
                new XAttribute("ContraAccountId", "0"),
                new XAttribute("VATAccountId", "0"),
                new XAttribute("RoundoffAccountId", "0"),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", "0"),
                new XAttribute("DivisionId", "0"),
                new XAttribute("ProjectId", "0"),
                new XAttribute("ProfitCentreId", "0"),
                new XAttribute("CostCentreId", "0"),
                new XAttribute("AreaId", "0"),
                new XAttribute("BeatId", "0"),
                new XAttribute("RouteId", "0"),
                new XAttribute("TaxTypeId", "0"),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", "0"),
                new XAttribute("TransporterId", "0"),
                new XAttribute("OrderVNoId", "0"),
                new XAttribute("MRVNoId", "0"),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", string.Empty),
                new XAttribute("LRDate", _headerData.AsAtDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", "0"),
                new XAttribute("TaxClassId", "0"),
                new XAttribute("ServiceTaxAccountId", "0"),
                new XAttribute("BEDAccountId", "0"),
                new XAttribute("EdCessAccountId", "0"),
                new XAttribute("SHEdCessAccountId", "0"),
                new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.Waybill),
                new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", _headerData.Driver),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }
        #endregion

        #region Products
        /// <summary>
        /// Writes one ProductsData element per non-blank body row and stores each RNo back on its
        /// row. Qty is in the row's own unit, with CF beside it, while tax, discount and duty
        /// fields are zeros. SizeId carries the row's Grade id, and BinId carries the row's own
        /// StorageBin rather than the header bin.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement productsXEle = new XElement("Products");
            int rNo = 0;
            foreach (ProductionInventoryBodyData item in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    // After this call, each row's RNo equals the RNo it was written with: 1 for
                    // the first row, 2 for the second, and so on.
                    item.RNo = rNo;
                    // DueDate is passed as a DateTime, so LINQ to XML writes it as an XML
                    // date-time including the time of day. Date1 to Date3 are written as
                    // yyyy-MM-dd strings instead.
                    XElement productsDataXEle = new XElement("ProductsData",
                      new XAttribute("MenuItemId", _menuItemId),
                      new XAttribute("TransId", _transId),
                      new XAttribute("RNo", rNo),
                      new XAttribute("PendingId", "0"),
                      new XAttribute("ProductId", item.Product.Id),
                      new XAttribute("ContraAccountId", "0"),
                      new XAttribute("UnitId", item.Unit.Id),
                      new XAttribute("Qty", item.Qty),
                      new XAttribute("CF", item.CF),
                      new XAttribute("FreeUnitId", "0"),
                      new XAttribute("FreeQty", "0"),
                      new XAttribute("FreeCF", "0"),
                      new XAttribute("MRP", item.MRP),
                      new XAttribute("MRPAmount", item.MRPAmount),
                      new XAttribute("Rate", item.Rate),
                      new XAttribute("Gross", item.Gross),
                      new XAttribute("DiscRate", "0"),
                      new XAttribute("Disc", "0"),
                      new XAttribute("AddlDiscRate", "0"),
                      new XAttribute("AddlDisc", "0"),
                      new XAttribute("GrossMinusDisc", "0"),
                      new XAttribute("AssVal", "0"),
                      new XAttribute("ServiceTaxRate", "0"),
                      new XAttribute("ServiceTax", "0"),
                      new XAttribute("BEDRate", "0"),
                      new XAttribute("BED", "0"),
                      new XAttribute("EdCessRate", "0"),
                      new XAttribute("EdCess", "0"),
                      new XAttribute("SHEdCessRate", "0"),
                      new XAttribute("SHEdCess", "0"),
                      new XAttribute("CSTRate", "0"),
                      new XAttribute("CST", "0"),
                      new XAttribute("VATRate", "0"),
                      new XAttribute("VAT", "0"),
                      new XAttribute("Net", "0"),
                      new XAttribute("ExecutiveId", item.Executive.Id),
                      new XAttribute("DepartmentId", "0"),
                      new XAttribute("DivisionId", "0"),
                      new XAttribute("ProjectId", "0"),
                      new XAttribute("ProfitCentreId", "0"),
                      new XAttribute("CostCentreId", "0"),
                      new XAttribute("BinId", item.StorageBin.Id),
                      new XAttribute("WarehouseId", "0"),
                      new XAttribute("AreaId", "0"),
                      new XAttribute("BeatId", "0"),
                      new XAttribute("RouteId", "0"),
                      new XAttribute("LocationId", "0"),
                      new XAttribute("AgentId", "0"),
                      new XAttribute("TransporterId", "0"),
                      new XAttribute("LineInfo", item.LineInfo),
                      new XAttribute("SizeId", item.Grade.Id),
                      new XAttribute("ColorId", item.Color.Id),
                      new XAttribute("DueDate", DateTime.Now),
                      new XAttribute("Narration1", string.Empty),
                      new XAttribute("Narration2", string.Empty),
                      new XAttribute("Narration3", string.Empty),
                      new XAttribute("Narration4", string.Empty),
                      new XAttribute("Narration5", string.Empty),
                      new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                      new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                      new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                      new XAttribute("CustomsDutyRate", decimal.Zero),
                      new XAttribute("CustomsDuty", decimal.Zero),
                      new XAttribute("AddlDutyRate", decimal.Zero),
                      new XAttribute("AddlDuty", decimal.Zero),
                      new XAttribute("TypeId", "0"),
                      new XAttribute("SubTypeId", "0"),
                      new XAttribute("StyleId", "0"),
                      new XAttribute("VariantId", "0"),
                      new XAttribute("MarginRate", decimal.Zero),
                      new XAttribute("SDiscRate", decimal.Zero),
                      new XAttribute("RackId", "0"),
                      new XAttribute("StyleNo", string.Empty),
                      new XAttribute("UPLUG", "0"));

                    productsXEle.Add(productsDataXEle);
                }
            }
            return productsXEle;
        }
        /// <summary>
        /// Opening-stock variant that writes one ledger entry per non-blank row at the header's
        /// branch, location and bin, with QtyInBase and Gross in the first amount pair. The entry
        /// date is AsAtDateAsString, not DateAsString.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForOS()
        {
            XElement stockLedgerXEle = new XElement("StockLedger");
            VoucherDataHelper vh = new VoucherDataHelper();
            int rNo = 0;
            foreach (var item in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    XElement productionInputXEle = vh.GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.AsAtDateAsString, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id,  item.QtyInBase, item.Gross, 0, 0, item.Grade.Id, item.Color.Id, _headerData.StorageBin.Id, 0, "", 0);
                    stockLedgerXEle.Add(productionInputXEle);
                }
            }
            return stockLedgerXEle;
        }
        /// <summary>
        /// Same entries as the opening-stock writer, but dated with DateAsString; the amounts again
        /// go in the first pair.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            XElement stockLedgerXEle = new XElement("StockLedger");
            VoucherDataHelper vh = new VoucherDataHelper();
            int rNo = 0;
            foreach (var item in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    XElement productionInputXEle = vh.GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id,  item.QtyInBase, item.Gross, 0, 0, item.Grade.Id, item.Color.Id, _headerData.StorageBin.Id, 0, "", 0);
                    stockLedgerXEle.Add(productionInputXEle);
                }
            }
            return stockLedgerXEle;
        }
        /// <summary>
        /// Mirror of GetStockLedgerDataXElementRowWiseForInput, with the same date, branch,
        /// location and bin. QtyInBase and Gross move to the second amount pair, and zeros fill the
        /// first.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            XElement stockLedgerXEle = new XElement("StockLedger");
            VoucherDataHelper vh = new VoucherDataHelper();
            int rNo = 0;
            foreach (var item in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    XElement productionOutputXEle = vh.GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, 0, 0, item.QtyInBase, item.Gross, item.Grade.Id, item.Color.Id, _headerData.StorageBin.Id, 0, "", 0);
                    stockLedgerXEle.Add(productionOutputXEle);
                }
            }
            return stockLedgerXEle;
        }
        /// <summary>
        /// Header for stock adjustments. AccountId carries Party, BeatId carries Manuval as 1 or 0
        /// through Convert.ToInt32, and ServiceTaxAccountId carries the ToStorageBin id;
        /// HeaderFillingValuesForStockAdjustments reads all three back from these slots. Currency,
        /// exchange rate, voucher type and price list are written as "0".
        /// </summary>
        public XElement GetHeaderDataXElementForStockAdjustment()
        {
            XElement headerXEle = new XElement("Header");

            XElement headerDataXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", "0"),
                new XAttribute("AccountId", _headerData.Party.Id),
                new XAttribute("ContraAccountId", "0"),
                new XAttribute("VATAccountId", "0"),
                new XAttribute("RoundoffAccountId", "0"),
                new XAttribute("VoucherTypeId", "0"),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", "0"),
                new XAttribute("DivisionId", "0"),
                new XAttribute("ProjectId", "0"),
                new XAttribute("ProfitCentreId", "0"),
                new XAttribute("CostCentreId", "0"),
                new XAttribute("AreaId", "0"),
                new XAttribute("BeatId", Convert.ToInt32(_headerData.Manuval)),
                new XAttribute("RouteId", "0"),
                new XAttribute("TaxTypeId", "0"),
                new XAttribute("PriceListId", "0"),
                new XAttribute("AgentId", "0"),
                new XAttribute("TransporterId", "0"),
                new XAttribute("OrderVNoId", "0"),
                new XAttribute("MRVNoId", "0"),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", "0"),
                new XAttribute("LRDate", _headerData.AsAtDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", "0"),
                new XAttribute("TaxClassId", "0"),
                new XAttribute("ServiceTaxAccountId", _headerData.ToStorageBin.Id),
                new XAttribute("BEDAccountId", "0"),
                new XAttribute("EdCessAccountId", "0"),
                new XAttribute("SHEdCessAccountId", "0"),
                new XAttribute("Broker", string.Empty),
                new XAttribute("Waybill", string.Empty),
                new XAttribute("Vehicle", string.Empty),
                new XAttribute("Driver", string.Empty),
                new XAttribute("CurrencyId", "0"),
                new XAttribute("ExchangeRateTypeId", "0"),
                new XAttribute("ExchangeRate", "0"),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }
        /// <summary>
        /// Same layout as the stock-adjustment header, except BeatId is always "0". A captive
        /// invoice loaded through HeaderFillingValuesForStockAdjustments therefore does not set
        /// Manuval from its header.
        /// </summary>
        public XElement GetHeaderDataXElementForCaptiveInvoices()
        {
            XElement headerXEle = new XElement("Header");

            XElement headerDataXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", "0"),
                new XAttribute("AccountId", _headerData.Party.Id),
                new XAttribute("ContraAccountId", "0"),
                new XAttribute("VATAccountId", "0"),
                new XAttribute("RoundoffAccountId", "0"),
                new XAttribute("VoucherTypeId", "0"),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", "0"),
                new XAttribute("DivisionId", "0"),
                new XAttribute("ProjectId", "0"),
                new XAttribute("ProfitCentreId", "0"),
                new XAttribute("CostCentreId", "0"),
                new XAttribute("AreaId", "0"),
                new XAttribute("BeatId", "0"),
                new XAttribute("RouteId", "0"),
                new XAttribute("TaxTypeId", "0"),
                new XAttribute("PriceListId", "0"),
                new XAttribute("AgentId", "0"),
                new XAttribute("TransporterId", "0"),
                new XAttribute("OrderVNoId", "0"),
                new XAttribute("MRVNoId", "0"),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", "0"),
                new XAttribute("LRDate", _headerData.AsAtDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", "0"),
                new XAttribute("TaxClassId", "0"),
                new XAttribute("ServiceTaxAccountId", _headerData.ToStorageBin.Id),
                new XAttribute("BEDAccountId", "0"),
                new XAttribute("EdCessAccountId", "0"),
                new XAttribute("SHEdCessAccountId", "0"),
                new XAttribute("Broker", string.Empty),
                new XAttribute("Waybill", string.Empty),
                new XAttribute("Vehicle", string.Empty),
                new XAttribute("Driver", string.Empty),
                new XAttribute("CurrencyId", "0"),
                new XAttribute("ExchangeRateTypeId", "0"),
                new XAttribute("ExchangeRate", "0"),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }
        /// <summary>
        /// Writes the input grid for captive invoices, skipping its trailing blank row. Qty is
        /// InPutQty and Net carries the row's Gross, while location, executive and bin come from
        /// the header. RouteId is "0", and HeaderAndBodyFillingValuesForCaptiveInvoices treats any
        /// RouteId other than 1 as an input row on reading back.
        /// </summary>
        public XElement GetInputProductsDataXElementRowWiseForCaptiveInvoices()
        {
            XElement productsXEle = new XElement("Products");
            int rNo = 0;
            foreach (ProductionInventoryBodyData item in _inputDataSource)
            {
                // With two filled input rows plus the blank one, RNo 1 and 2 are written.
                if (rNo < _inputDataSource.Count - 1)
                {
                    rNo++;
                    XElement productsDataXEle = new XElement("ProductsData",
                      new XAttribute("MenuItemId", _menuItemId),
                      new XAttribute("TransId", _transId),
                      new XAttribute("RNo", rNo),
                      new XAttribute("PendingId", "0"),
                      new XAttribute("ProductId", item.Product.Id),
                      new XAttribute("ContraAccountId", "0"),
                      new XAttribute("UnitId", item.Unit.Id),
                      new XAttribute("Qty", item.InPutQty),
                      new XAttribute("CF", item.CF),
                      new XAttribute("FreeUnitId", "0"),
                      new XAttribute("FreeCF", "0"),
                      new XAttribute("FreeQty", "0"),
                      new XAttribute("MRP", "0"),
                      new XAttribute("MRPAmount", "0"),
                      new XAttribute("Rate", "0"),
                      new XAttribute("Gross", "0"),
                      new XAttribute("DiscRate", "0"),
                      new XAttribute("Disc", "0"),
                      new XAttribute("AddlDiscRate", "0"),
                      new XAttribute("AddlDisc", "0"),
                      new XAttribute("GrossMinusDisc", "0"),
                      new XAttribute("AssVal", "0"),
                      new XAttribute("ServiceTaxRate", "0"),
                      new XAttribute("ServiceTax", "0"),
                      new XAttribute("BEDRate", "0"),
                      new XAttribute("BED", "0"),
                      new XAttribute("EdCessRate", "0"),
                      new XAttribute("EdCess", "0"),
                      new XAttribute("SHEdCessRate", "0"),
                      new XAttribute("SHEdCess", "0"),
                      new XAttribute("CSTRate", "0"),
                      new XAttribute("CST", "0"),
                      new XAttribute("VATRate", "0"),
                      new XAttribute("VAT", "0"),
                      new XAttribute("Net", item.Gross),
                      new XAttribute("LocationId", _headerData.Location.Id),
                      new XAttribute("WarehouseId", "0"),
                      new XAttribute("AgentId", "0"),
                      new XAttribute("TransporterId", "0"),
                      new XAttribute("ExecutiveId", _headerData.Executive.Id),
                      new XAttribute("DepartmentId", "0"),
                      new XAttribute("DivisionId", "0"),
                      new XAttribute("ProjectId", "1"),
                      new XAttribute("ProfitCentreId", "0"),
                      new XAttribute("CostCentreId", "0"),
                      new XAttribute("BinId", _headerData.StorageBin.Id),
                      new XAttribute("AreaId", "0"),
                      new XAttribute("BeatId", "0"),
                      new XAttribute("RouteId", "0"),
                      new XAttribute("LineInfo", item.LineInfo),
                      new XAttribute("SizeId", item.Grade.Id),
                      new XAttribute("ColorId", "0"),
                      new XAttribute("DueDate", DateTime.Now),
                      new XAttribute("Narration1", string.Empty),
                      new XAttribute("Narration2", string.Empty),
                      new XAttribute("Narration3", string.Empty),
                      new XAttribute("Narration4", string.Empty),
                      new XAttribute("Narration5", string.Empty),
                      new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                      new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                      new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                      new XAttribute("CustomsDutyRate", decimal.Zero),
                      new XAttribute("CustomsDuty", decimal.Zero),
                      new XAttribute("AddlDutyRate", decimal.Zero),
                      new XAttribute("AddlDuty", decimal.Zero),
                      new XAttribute("TypeId", "0"),
                      new XAttribute("SubTypeId", "0"),
                      new XAttribute("StyleId", "0"),
                      new XAttribute("VariantId", "0"),
                      new XAttribute("MarginRate", decimal.Zero),
                      new XAttribute("SDiscRate", decimal.Zero),
                      new XAttribute("RackId", "0"),
                      new XAttribute("StyleNo", string.Empty),
                      new XAttribute("UPLUG", "0"));

                    productsXEle.Add(productsDataXEle);
                }
            }
            return productsXEle;
        }
        /// <summary>
        /// Writes the output grid under OutPutProducts/OutPutProductsData, again without its last
        /// row. Qty is OutPutQty. RouteId is "1", the value OutPutBodyFillingValues and
        /// OutPutBodyFillingValuesForManuval look for when picking output rows.
        /// </summary>
        public XElement GetOutPutProductsDataXElementRowWiseForCaptiveInvoices()
        {
            XElement productsXEle = new XElement("OutPutProducts");
            int rNo = 0;
            foreach (ProductionInventoryBodyData item in _outputDataSource)
            {
                if (rNo < _outputDataSource.Count - 1)
                {
                    rNo++;
                    XElement productsDataXEle = new XElement("OutPutProductsData",
                      new XAttribute("MenuItemId", _menuItemId),
                      new XAttribute("TransId", _transId),
                      new XAttribute("RNo", rNo),
                      new XAttribute("PendingId", "0"),
                      new XAttribute("ProductId", item.Product.Id),
                      new XAttribute("ContraAccountId", "0"),
                      new XAttribute("UnitId", item.Unit.Id),
                      new XAttribute("Qty", item.OutPutQty),
                      new XAttribute("CF", item.CF),
                      new XAttribute("FreeUnitId", "0"),
                      new XAttribute("FreeCF", "0"),
                      new XAttribute("FreeQty", "0"),
                      new XAttribute("MRP", "0"),
                      new XAttribute("MRPAmount", "0"),
                      new XAttribute("Rate", "0"),
                      new XAttribute("Gross", "0"),
                      new XAttribute("DiscRate", "0"),
                      new XAttribute("Disc", "0"),
                      new XAttribute("AddlDiscRate", "0"),
                      new XAttribute("AddlDisc", "0"),
                      new XAttribute("GrossMinusDisc", "0"),
                      new XAttribute("AssVal", "0"),
                      new XAttribute("ServiceTaxRate", "0"),
                      new XAttribute("ServiceTax", "0"),
                      new XAttribute("BEDRate", "0"),
                      new XAttribute("BED", "0"),
                      new XAttribute("EdCessRate", "0"),
                      new XAttribute("EdCess", "0"),
                      new XAttribute("SHEdCessRate", "0"),
                      new XAttribute("SHEdCess", "0"),
                      new XAttribute("CSTRate", "0"),
                      new XAttribute("CST", "0"),
                      new XAttribute("VATRate", "0"),
                      new XAttribute("VAT", "0"),
                      new XAttribute("Net", item.Gross),
                      new XAttribute("LocationId", _headerData.Location.Id),
                      new XAttribute("WarehouseId", "0"),
                      new XAttribute("AgentId", "0"),
                      new XAttribute("TransporterId", "0"),
                      new XAttribute("ExecutiveId", _headerData.Executive.Id),
                      new XAttribute("DepartmentId", "0"),
                      new XAttribute("DivisionId", "0"),
                      new XAttribute("ProjectId", "1"),
                      new XAttribute("ProfitCentreId", "0"),
                      new XAttribute("CostCentreId", "0"),
                      new XAttribute("BinId", _headerData.StorageBin.Id),
                      new XAttribute("AreaId", "0"),
                      new XAttribute("BeatId", "0"),
                      new XAttribute("RouteId", "1"),
                      new XAttribute("LineInfo", item.LineInfo),
                      new XAttribute("SizeId", item.Grade.Id),
                      new XAttribute("ColorId", "0"),
                      new XAttribute("DueDate", DateTime.Now),
                      new XAttribute("Narration1", string.Empty),
                      new XAttribute("Narration2", string.Empty),
                      new XAttribute("Narration3", string.Empty),
                      new XAttribute("Narration4", string.Empty),
                      new XAttribute("Narration5", string.Empty),
                      new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                      new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                      new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                      new XAttribute("CustomsDutyRate", decimal.Zero),
                      new XAttribute("CustomsDuty", decimal.Zero),
                      new XAttribute("AddlDutyRate", decimal.Zero),
                      new XAttribute("AddlDuty", decimal.Zero),
                      new XAttribute("TypeId", "0"),
                      new XAttribute("SubTypeId", "0"),
                      new XAttribute("StyleId", "0"),
                      new XAttribute("VariantId", "0"),
                      new XAttribute("MarginRate", decimal.Zero),
                      new XAttribute("SDiscRate", decimal.Zero),
                      new XAttribute("RackId", "0"),
                      new XAttribute("StyleNo", string.Empty),
                      new XAttribute("UPLUG", "0"));

                    productsXEle.Add(productsDataXEle);
                }
            }
            return productsXEle;
        }
        /// <summary>
        /// Writes every input row, with no skip of the last one, so RNo runs from 1 to Count. BinId
        /// and SizeId are "0", Net carries Gross, and location and executive come from the header.
        /// </summary>
        public XElement GetInputProductsDataXElementRowWise()
        {
            XElement productsXEle = new XElement("InputProducts");
            int rNo = 0;
            foreach (ProductionInventoryBodyData item in _inputDataSource)
            {
                // rNo advances on every row, including a trailing blank row if the grid holds one.
                rNo++;
                XElement productsDataXEle = new XElement("InputProductsData",
                  new XAttribute("MenuItemId", _menuItemId),
                  new XAttribute("TransId", _transId),
                  new XAttribute("RNo", rNo),
                  new XAttribute("PendingId", "0"),
                  new XAttribute("ProductId", item.Product.Id),
                  new XAttribute("ContraAccountId", "0"),
                  new XAttribute("UnitId", item.Unit.Id),
                  new XAttribute("Qty", item.InPutQty),
                  new XAttribute("CF", item.CF),
                  new XAttribute("FreeUnitId", "0"),
                  new XAttribute("FreeCF", "0"),
                  new XAttribute("FreeQty", "0"),
                  new XAttribute("MRP", "0"),
                  new XAttribute("MRPAmount", "0"),
                  new XAttribute("Rate", "0"),
                  new XAttribute("Gross", "0"),
                  new XAttribute("DiscRate", "0"),
                  new XAttribute("Disc", "0"),
                  new XAttribute("AddlDiscRate", "0"),
                  new XAttribute("AddlDisc", "0"),
                  new XAttribute("GrossMinusDisc", "0"),
                  new XAttribute("AssVal", "0"),
                  new XAttribute("ServiceTaxRate", "0"),
                  new XAttribute("ServiceTax", "0"),
                  new XAttribute("BEDRate", "0"),
                  new XAttribute("BED", "0"),
                  new XAttribute("EdCessRate", "0"),
                  new XAttribute("EdCess", "0"),
                  new XAttribute("SHEdCessRate", "0"),
                  new XAttribute("SHEdCess", "0"),
                  new XAttribute("CSTRate", "0"),
                  new XAttribute("CST", "0"),
                  new XAttribute("VATRate", "0"),
                  new XAttribute("VAT", "0"),
                  new XAttribute("Net", item.Gross),
                  new XAttribute("LocationId", _headerData.Location.Id),
                  new XAttribute("WarehouseId", "0"),
                  new XAttribute("AgentId", "0"),
                  new XAttribute("TransporterId", "0"),
                  new XAttribute("ExecutiveId", _headerData.Executive.Id),
                  new XAttribute("DepartmentId", "0"),
                  new XAttribute("DivisionId", "0"),
                  new XAttribute("ProjectId", "1"),
                  new XAttribute("ProfitCentreId", "0"),
                  new XAttribute("CostCentreId", "0"),
                  new XAttribute("BinId", "0"),
                  new XAttribute("AreaId", "0"),
                  new XAttribute("BeatId", "0"),
                  new XAttribute("RouteId", "0"),
                  new XAttribute("LineInfo", item.LineInfo),
                  new XAttribute("SizeId", "0"),
                  new XAttribute("ColorId", "0"),
                  new XAttribute("DueDate", DateTime.Now),
                  new XAttribute("Narration1", string.Empty),
                  new XAttribute("Narration2", string.Empty),
                  new XAttribute("Narration3", string.Empty),
                  new XAttribute("Narration4", string.Empty),
                  new XAttribute("Narration5", string.Empty),
                  new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                  new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                  new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                  new XAttribute("CustomsDutyRate", decimal.Zero),
                  new XAttribute("CustomsDuty", decimal.Zero),
                  new XAttribute("AddlDutyRate", decimal.Zero),
                  new XAttribute("AddlDuty", decimal.Zero),
                  new XAttribute("TypeId", "0"),
                  new XAttribute("SubTypeId", "0"),
                  new XAttribute("StyleId", "0"),
                  new XAttribute("VariantId", "0"),
                  new XAttribute("MarginRate", decimal.Zero),
                  new XAttribute("SDiscRate", decimal.Zero),
                  new XAttribute("RackId", "0"),
                  new XAttribute("StyleNo", string.Empty),
                  new XAttribute("UPLUG", "0"));

                productsXEle.Add(productsDataXEle);
            }

            return productsXEle;
        }
        /// <summary>
        /// Writes every output row under OutputProducts, with no skip of the last one. Unlike the
        /// input writer, it sends the row's Grade id as SizeId. Net is "0" and RouteId is "1".
        /// </summary>
        public XElement GetOutputProductsDataXElementRowWise()
        {
            XElement productsXEle = new XElement("OutputProducts");
            int rNo = 0;
            foreach (ProductionInventoryBodyData item in _outputDataSource)
            {
                rNo++;
                XElement productsDataXEle = new XElement("OutputProductsData",
                  new XAttribute("MenuItemId", _menuItemId),
                  new XAttribute("TransId", _transId),
                  new XAttribute("RNo", rNo),
                  new XAttribute("PendingId", "0"),
                  new XAttribute("ProductId", item.Product.Id),
                  new XAttribute("ContraAccountId", "0"),
                  new XAttribute("UnitId", item.Unit.Id),
                  new XAttribute("Qty", item.OutPutQty),
                  new XAttribute("CF", item.CF),
                  new XAttribute("FreeUnitId", "0"),
                  new XAttribute("FreeCF", "0"),
                  new XAttribute("FreeQty", "0"),
                  new XAttribute("MRP", "0"),
                  new XAttribute("MRPAmount", "0"),
                  new XAttribute("Rate", "0"),
                  new XAttribute("Gross", "0"),
                  new XAttribute("DiscRate", "0"),
                  new XAttribute("Disc", "0"),
                  new XAttribute("AddlDiscRate", "0"),
                  new XAttribute("AddlDisc", "0"),
                  new XAttribute("GrossMinusDisc", "0"),
                  new XAttribute("AssVal", "0"),
                  new XAttribute("ServiceTaxRate", "0"),
                  new XAttribute("ServiceTax", "0"),
                  new XAttribute("BEDRate", "0"),
                  new XAttribute("BED", "0"),
                  new XAttribute("EdCessRate", "0"),
                  new XAttribute("EdCess", "0"),
                  new XAttribute("SHEdCessRate", "0"),
                  new XAttribute("SHEdCess", "0"),
                  new XAttribute("CSTRate", "0"),
                  new XAttribute("CST", "0"),
                  new XAttribute("VATRate", "0"),
                  new XAttribute("VAT", "0"),
                  new XAttribute("Net", "0"),
                  new XAttribute("LocationId", _headerData.Location.Id),
                  new XAttribute("WarehouseId", "0"),
                  new XAttribute("AgentId", "0"),
                  new XAttribute("TransporterId", "0"),
                  new XAttribute("ExecutiveId", _headerData.Executive.Id),
                  new XAttribute("DepartmentId", "0"),
                  new XAttribute("DivisionId", "0"),
                  new XAttribute("ProjectId", "2"),
                  new XAttribute("ProfitCentreId", "0"),
                  new XAttribute("CostCentreId", "0"),
                  new XAttribute("BinId", "0"),
                  new XAttribute("AreaId", "0"),
                  new XAttribute("BeatId", "0"),
                  new XAttribute("RouteId", "1"),
                  new XAttribute("LineInfo", item.LineInfo),
                  new XAttribute("SizeId", item.Grade.Id),
                  new XAttribute("ColorId", "0"),
                  new XAttribute("DueDate", DateTime.Now),
                  new XAttribute("Narration1", string.Empty),
                  new XAttribute("Narration2", string.Empty),
                  new XAttribute("Narration3", string.Empty),
                  new XAttribute("Narration4", string.Empty),
                  new XAttribute("Narration5", string.Empty),
                  new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                  new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                  new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                  new XAttribute("CustomsDutyRate", decimal.Zero),
                  new XAttribute("CustomsDuty", decimal.Zero),
                  new XAttribute("AddlDutyRate", decimal.Zero),
                  new XAttribute("AddlDuty", decimal.Zero),
                  new XAttribute("TypeId", "0"),
                  new XAttribute("SubTypeId", "0"),
                  new XAttribute("StyleId", "0"),
                  new XAttribute("VariantId", "0"),
                  new XAttribute("MarginRate", decimal.Zero),
                  new XAttribute("SDiscRate", decimal.Zero),
                  new XAttribute("RackId", "0"),
                  new XAttribute("StyleNo", string.Empty),
                  new XAttribute("UPLUG", "0"));

                productsXEle.Add(productsDataXEle);
            }

            return productsXEle;
        }
        /// <summary>
        /// Builds ledger entries for the input grid: one per row with non-zero InPutQty, at the
        /// header's branch, location and StorageBin. InPutQty goes in the second amount pair with a
        /// zero value. The raw InPutQty is used, not multiplied by CF.
        /// </summary>
        public XElement GetProductionProcessInputStockLedgerDataXElementRowWiseForOutput()
        {
            XElement stockLedgerXEle = new XElement("ProductionProcessInputStockLedger");
            VoucherDataHelper vh = new VoucherDataHelper();
            int rNo = 0;
            foreach (var item in _inputDataSource)
            {
                // rNo counts every row before the zero check, so RNo keeps grid positions with
                // gaps. Quantities 5, 0, 3 give entries with RNo 1 and 3. A trailing row with zero
                // quantity writes nothing.
                rNo++;
                if (item.InPutQty != 0)
                {
                    XElement productionInputXEle = vh.GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, 0, 0, item.InPutQty, 0, item.Grade.Id, 0, _headerData.StorageBin.Id, 0, "", 0);
                    stockLedgerXEle.Add(productionInputXEle);
                }
            }
            return stockLedgerXEle;
        }
        /// <summary>
        /// Builds ledger entries for the output grid: one per row with non-zero OutPutQty, at the
        /// header's branch and location but in ToStorageBin. OutPutQty goes in the first amount
        /// pair, with zero value. RNo follows grid positions, as in the input writer.
        /// </summary>
        public XElement GetProductionProcessOutputStockLedgerDataXElementRowWiseForInput()
        {
            XElement stockLedgerXEle = new XElement("ProductionProcessOutputStockLedger");
            VoucherDataHelper vh = new VoucherDataHelper();
            int rNo = 0;
            foreach (var item in _outputDataSource)
            {
                rNo++;
                if (item.OutPutQty != 0)
                {
                    XElement productionOutputXEle = vh.GetStockLedgerDataXElementForProduction(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, item.OutPutQty, 0, 0, 0, item.Grade.Id, 0, _headerData.ToStorageBin.Id, 0, "", 0);
                    stockLedgerXEle.Add(productionOutputXEle);
                }
            }
            return stockLedgerXEle;
        }
        /// <summary>
        /// Header for stock received from a branch. ContraAccountId carries ContraAccount,
        /// TaxTypeId carries the BranchTransfered id, OrderVNoId carries Inclusive as 1 or 0,
        /// MRVNoId carries IsTBDisable, and TaxClassId carries the tax class.
        /// HeaderFillingValuesAtEditMode reads these same slots back. LRNo and LRDate use the
        /// header's LR fields.
        /// </summary>
        public XElement GetHeaderDataXElementForStockReceivedFromBranch()
        {
            XElement headerXEle = new XElement("Header");

            XElement headerDataXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", "0"),
                new XAttribute("AccountId", "0"),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", "0"),
                new XAttribute("RoundoffAccountId", "0"),
                new XAttribute("VoucherTypeId", "0"),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", "0"),
                new XAttribute("DivisionId", "0"),
                new XAttribute("ProjectId", "0"),
                new XAttribute("ProfitCentreId", "0"),
                new XAttribute("CostCentreId", "0"),
                new XAttribute("AreaId", "0"),
                new XAttribute("BeatId", "0"),
                new XAttribute("RouteId", "0"),
                new XAttribute("TaxTypeId", _headerData.BranchTransfered.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", "0"),
                new XAttribute("TransporterId", "0"),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", _headerData.IsTBDisable),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", "0"),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", "0"),
                new XAttribute("BEDAccountId", "0"),
                new XAttribute("EdCessAccountId", "0"),
                new XAttribute("SHEdCessAccountId", "0"),
                new XAttribute("Broker", string.Empty),
                new XAttribute("Waybill", string.Empty),
                new XAttribute("Vehicle", string.Empty),
                new XAttribute("Driver", string.Empty),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }
        /// <summary>
        /// Writes receipt rows, one per non-blank body row, storing each RNo on its row. BinId
        /// carries the row's TransitBin and LocationId its FromLocation;
        /// BodyFillingValuesForStockReceived reads both back into those properties. MRP and
        /// MRPAmount are "0", and DueDate is a yyyy-MM-dd string.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForSRFB()
        {
            XElement productsXEle = new XElement("Products");
            int rNo = 0;
            foreach (ProductionInventoryBodyData item in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    // Each row's RNo is stored here; the receipt loader later matches
                    // PendingSetoff entries to rows by this number.
                    item.RNo = rNo;
                    XElement productsDataXEle = new XElement("ProductsData",
                      new XAttribute("MenuItemId", _menuItemId),
                      new XAttribute("TransId", _transId),
                      new XAttribute("RNo", rNo),
                      new XAttribute("PendingId", "0"),
                      new XAttribute("ProductId", item.Product.Id),
                      new XAttribute("ContraAccountId", "0"),
                      new XAttribute("UnitId", item.Unit.Id),
                      new XAttribute("Qty", item.Qty),
                      new XAttribute("CF", item.CF),
                      new XAttribute("FreeUnitId", "0"),
                      new XAttribute("FreeQty", "0"),
                      new XAttribute("FreeCF", "0"),
                      new XAttribute("MRP", "0"),
                      new XAttribute("MRPAmount", "0"),
                      new XAttribute("Rate", item.Rate),
                      new XAttribute("Gross", item.Gross),
                      new XAttribute("DiscRate", "0"),
                      new XAttribute("Disc", "0"),
                      new XAttribute("AddlDiscRate", "0"),
                      new XAttribute("AddlDisc", "0"),
                      new XAttribute("GrossMinusDisc", "0"),
                      new XAttribute("AssVal", "0"),
                      new XAttribute("ServiceTaxRate", "0"),
                      new XAttribute("ServiceTax", "0"),
                      new XAttribute("BEDRate", "0"),
                      new XAttribute("BED", "0"),
                      new XAttribute("EdCessRate", "0"),
                      new XAttribute("EdCess", "0"),
                      new XAttribute("SHEdCessRate", "0"),
                      new XAttribute("SHEdCess", "0"),
                      new XAttribute("CSTRate", "0"),
                      new XAttribute("CST", "0"),
                      new XAttribute("VATRate", "0"),
                      new XAttribute("VAT", "0"),
                      new XAttribute("Net", "0"),
                      new XAttribute("ExecutiveId", item.Executive.Id),
                      new XAttribute("DepartmentId", "0"),
                      new XAttribute("DivisionId", "0"),
                      new XAttribute("ProjectId", "0"),
                      new XAttribute("ProfitCentreId", "0"),
                      new XAttribute("CostCentreId", "0"),
                      new XAttribute("BinId", item.TransitBin.Id),
                      new XAttribute("WarehouseId", "0"),
                      new XAttribute("AreaId", "0"),
                      new XAttribute("BeatId", "0"),
                      new XAttribute("RouteId", "0"),
                      new XAttribute("LocationId", item.FromLocation.Id),
                      new XAttribute("AgentId", "0"),
                      new XAttribute("TransporterId", "0"),
                      new XAttribute("LineInfo", item.LineInfo),
                      new XAttribute("SizeId", item.Grade.Id),
                      new XAttribute("ColorId", "0"),
                      new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                      new XAttribute("Narration1", string.Empty),
                      new XAttribute("Narration2", string.Empty),
                      new XAttribute("Narration3", string.Empty),
                      new XAttribute("Narration4", string.Empty),
                      new XAttribute("Narration5", string.Empty),
                      new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                      new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                      new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                      new XAttribute("CustomsDutyRate", decimal.Zero),
                      new XAttribute("CustomsDuty", decimal.Zero),
                      new XAttribute("AddlDutyRate", decimal.Zero),
                      new XAttribute("AddlDuty", decimal.Zero),
                      new XAttribute("TypeId", "0"),
                      new XAttribute("SubTypeId", "0"),
                      new XAttribute("StyleId", "0"),
                      new XAttribute("VariantId", "0"),
                      new XAttribute("MarginRate", decimal.Zero),
                      new XAttribute("SDiscRate", decimal.Zero),
                      new XAttribute("RackId", "0"),
                      new XAttribute("StyleNo", string.Empty),
                      new XAttribute("UPLUG", "0"));

                    productsXEle.Add(productsDataXEle);
                }
            }

            return productsXEle;
        }
        /// <summary>
        /// One setoff per row that is linked to a pending transfer and has a quantity above 0,
        /// using the row's Qty as the amount set off. rNo follows grid positions, matching the
        /// product rows. For example, if only rows 2 and 4 qualify, they get RNo 2 and 4.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForStockTransfer()
        {
            XElement pendingSetoffXEle = new XElement("PendingSetoff");
            int rNo = 0;
            foreach (ProductionInventoryBodyData item in _bodyDataSource)
            {
                rNo++;
                if (item.PendingId > 0 && item.Qty > 0)
                {
                    XElement pendingSetoffDataXEle = new XElement("PendingSetoffData",
                      new XAttribute("PendingId", item.PendingId),
                      new XAttribute("MenuItemId", _menuItemId),
                      new XAttribute("TransId", _transId),
                      new XAttribute("RNo", rNo),
                      new XAttribute("PendingSetoffValue", item.Qty));

                    pendingSetoffXEle.Add(pendingSetoffDataXEle);
                }
            }
            return pendingSetoffXEle;
        }
        /// <summary>
        /// Header for stock transfer to a branch. RouteId carries TransitBin and TaxTypeId carries
        /// ToBranch, both read back from these slots by HeaderFillingValuesAtEditModeForSTB.
        /// OrderVNoId holds Inclusive as 1 or 0, MRVNoId holds IsTBDisable, and ContraAccount,
        /// TaxClass and the currency fields come from the header.
        /// </summary>
        public XElement GetHeaderDataXElementForStockTransferToBranch()
        {
            XElement headerXEle = new XElement("Header");

            XElement headerDataXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", "0"),
                new XAttribute("AccountId", "0"),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", "0"),
                new XAttribute("RoundoffAccountId", "0"),
                new XAttribute("VoucherTypeId", "0"),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", "0"),
                new XAttribute("DivisionId", "0"),
                new XAttribute("ProjectId", "0"),
                new XAttribute("ProfitCentreId", "0"),
                new XAttribute("CostCentreId", "0"),
                new XAttribute("AreaId", "0"),
                new XAttribute("BeatId", "0"),
                new XAttribute("RouteId", _headerData.TransitBin.Id),
                new XAttribute("TaxTypeId", _headerData.ToBranch.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", "0"),
                new XAttribute("TransporterId", "0"),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", _headerData.IsTBDisable),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", "0"),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", "0"),
                new XAttribute("BEDAccountId", "0"),
                new XAttribute("EdCessAccountId", "0"),
                new XAttribute("SHEdCessAccountId", "0"),
                new XAttribute("Broker", string.Empty),
                new XAttribute("Waybill", string.Empty),
                new XAttribute("Vehicle", string.Empty),
                new XAttribute("Driver", string.Empty),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }
        /// <summary>
        /// Creates one pending record per non-blank body row, each with a fresh id from _pendingId.
        /// A record holds the product, the row's Qty as the pending value, the header's Branch as
        /// both branch and base, and ToBranch as the destination. pendingType is written as its
        /// integer value.
        /// </summary>
        public XElement GetPendingDataXElementForSTB(PendingType pendingType)
        {
            XElement pendingXEle = new XElement("Pending");
            int rNo = 0;
            foreach (ProductionInventoryBodyData item in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    // The counter is incremented before use. With _pendingId at 100 and three data
                    // rows, ids 101, 102 and 103 are written and the field is left at 103. A
                    // second call without resetting the field produces a new set of ids.
                    _pendingId++;
                    XElement pendingDataXEle = new XElement("PendingData",
                      new XAttribute("PendingId", _pendingId),
                      new XAttribute("MenuItemId", _menuItemId),
                      new XAttribute("TransId", _transId),
                      new XAttribute("RNo", rNo),
                      new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                      new XAttribute("PendingBranchId", _headerData.Branch.Id),
                      new XAttribute("PendingBaseId", _headerData.Branch.Id),
                      new XAttribute("PendingItemId", item.Product.Id),
                      new XAttribute("PendingValue", item.Qty),
                      new XAttribute("PendingToBranchId", _headerData.ToBranch.Id));

                    pendingXEle.Add(pendingDataXEle);
                }
            }
            return pendingXEle;
        }
        /// <summary>
        /// Loads a saved voucher by passing the same arguments straight to FillingValuesForServer.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }
        /// <summary>
        /// Walks two levels: each child of the root holds Header, ToLocationHeader and Products
        /// elements. The Header is applied only when requiredClear is true; otherwise the current
        /// header stays. Header must come before Products in document order, because the body
        /// loader reads the header's branch, location, bin and exchange rate.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (var MainEle in editedDataXEle.Elements())
            {
                foreach (var dataXEle in MainEle.Elements())
                {
                    if (dataXEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValues(dataXEle, editMode);
                        }
                    }
                    else if (dataXEle.Name.ToString() == "ToLocationHeader")
                    {
                        // The destination header is applied whether or not requiredClear is set.
                        HeaderFillingValuesForToLocation(dataXEle, editMode);
                    }
                    else if (dataXEle.Name.ToString() == "Products")
                    {
                        // requiredClear also tells the body loader to clear the grid rather than
                        // drop only its blank row. When it is false, saved rows are appended after
                        // those already entered.
                        BodyFillingValues(dataXEle, requiredClear);
                        // Totals are recomputed after each Products element, so they match the
                        // rebuilt body grid.
                        UpdateFooterData();
                    }
                }
            }
        }
        /// <summary>
        /// Copies one saved header onto _headerData; if several child elements exist, the last one
        /// wins. In edit mode, TransId and Date come from the XML; otherwise _transId becomes 0 and
        /// the date becomes now. BranchId, LocationId, CurrencyId, ExchangeRateTypeId,
        /// ExchangeRate, PriceListId, VoucherTypeId, ExecutiveId, RefBillNo, RefBillDate and
        /// Remarks must be present, since their Value is read without a null check. BinId, Broker,
        /// Waybill, Vehicle, Driver and LRDate are optional; a missing one leaves the current
        /// value.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerData in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerData.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerData.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                // The branch is fetched by id and then checked against BranchList through
                // ValidateWithGivenIdAndList. The other references are looked up directly by id.
                CommonMstData cmpdBranch = lh.GetMasterDataFromDataBaseUsingMstId(headerData.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(cmpdBranch, BranchList);
                _headerData.Location = lh.GetCommonMstData(headerData.Attribute("LocationId").Value);
                _headerData.Currency = lh.GetCommonMstData(headerData.Attribute("CurrencyId").Value);
                if (headerData.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(headerData.Attribute("BinId").Value);
                }
                _headerData.ExchangeRateType = lh.GetCommonMstData(headerData.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(headerData.Attribute("ExchangeRate").Value);
                _headerData.PriceList = lh.GetCommonMstData(headerData.Attribute("PriceListId").Value);
                _headerData.VoucherType = lh.GetCommonMstData(headerData.Attribute("VoucherTypeId").Value);
                _headerData.Executive = lh.GetCommonMstData(headerData.Attribute("ExecutiveId").Value);
                _headerData.RefBillNo = headerData.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(headerData.Attribute("RefBillDate").Value);
                if (headerData.Attribute("Broker") != null)
                {
                    _headerData.Broker = headerData.Attribute("Broker").Value;
                }
                if (headerData.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = headerData.Attribute("Waybill").Value;
                }
                if (headerData.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = headerData.Attribute("Vehicle").Value;
                }
                if (headerData.Attribute("Driver") != null)
                {
                    _headerData.Driver = headerData.Attribute("Driver").Value;
                }
                if (headerData.Attribute("LRDate") != null)
                {
                    // LRDate is the slot GetHeaderDataXElement uses for AsAtDate, so it is read
                    // back into AsAtDate.
                    _headerData.AsAtDate = Convert.ToDateTime(headerData.Attribute("LRDate").Value);
                }
                _headerData.Remarks = headerData.Attribute("Remarks").Value;
            }
        }
        /// <summary>
        /// Applies the destination part written by GetHeaderToLocationDataXElement. It sets
        /// _transId by the same edit-mode rule as the header loader, so whichever runs last decides
        /// the value. Each destination id is optional: ToLocation and ToStorageBin are looked up
        /// within ToLocationList and ToStorageBinList, and ToBranch is checked against
        /// ToBranchList.
        /// </summary>
        private void HeaderFillingValuesForToLocation(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerData in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerData.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }
                if (headerData.Attribute("ToBranchId") != null)
                {
                    CommonMstData cmpdBranch = lh.GetMasterDataFromDataBaseUsingMstId(headerData.Attribute("ToBranchId").Value);
                    _headerData.ToBranch = lh.ValidateWithGivenIdAndList(cmpdBranch, ToBranchList);
                }
                if (headerData.Attribute("ToLocationId") != null)
                {
                    _headerData.ToLocation = lh.GetCommonMstDataByGivenList(headerData.Attribute("ToLocationId").Value, ToLocationList);
                }
                if (headerData.Attribute("ToBinId") != null)
                {
                    _headerData.ToStorageBin = lh.GetCommonMstDataByGivenList(headerData.Attribute("ToBinId").Value, ToStorageBinList);
                }
            }
        }

        /// <summary>
        /// Rebuilds the body grid from saved ProductsData elements. With clearingRequired, all rows
        /// are removed; otherwise only the trailing blank row goes, and saved rows follow any
        /// already entered. In that case the grid must hold at least one row, since RemoveAt(-1)
        /// throws. A fresh blank row is appended after the saved rows.
        /// </summary>
        private void BodyFillingValues(XElement productsXEle,bool clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach (XElement productsData in productsXEle.Elements())
            {
                if (productsData.Name.ToString() == "ProductsData")
                {
                    var data = new ProductionInventoryBodyData(this);
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsData.Attribute("ProductId").Value);
                    data.Description = data.Product.Description;
                    // The group name comes from the item master of the product's parent. When it
                    // is present, a MstType with the parent id and the product's group name is
                    // added to ProductGroupList once per id and set on the row.
                    data.ProductGroup = lh.GetItemMstData(data.Product.ParentId).BaseData.Name;
                    if (data.ProductGroup != null)
                    {
                        MstType mstTypeData = new MstType();
                        mstTypeData.Id = data.Product.ParentId;
                        mstTypeData.Name = data.Product.Group.Name;

                        List<MstType> resulta = new List<MstType>();
                        // Duplicate guard: a second product in group 7 finds an existing entry
                        // with Id 7, so nothing is added.
                        resulta = ProductGroupList.Where(x => x.Id.Equals(mstTypeData.Id)).ToList();
                        if (resulta != null && resulta.Count == 0)
                        {
                            ProductGroupList.Add(mstTypeData);
                        }
                        data.ProductsGroupMstType = mstTypeData;
                    }
                    if (productsData.Attribute("SizeId") != null)
                        data.Grade = lh.GetCommonMstData(productsData.Attribute("SizeId").Value);
                    // Balance is read at the header's branch, location and bin, so the header must
                    // already be loaded and those three must be set.
                    data.Balance = data.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                    data.Color = lh.GetCommonMstData(productsData.Attribute("ColorId").Value);
                    data.Unit = lh.GetCommonMstData(productsData.Attribute("UnitId").Value);
                    data.CF = Convert.ToDecimal(productsData.Attribute("CF").Value);
                    data.Qty = Convert.ToDecimal(productsData.Attribute("Qty").Value);
                    // Base quantity is Qty times CF: Qty 4 with CF 12 gives QtyInBase 48.
                    data.QtyInBase = data.Qty * data.CF;
                    data.Rate = Convert.ToDecimal(productsData.Attribute("Rate").Value);
                    data.Gross = Convert.ToDecimal(productsData.Attribute("Gross").Value);
                    // GrossInCC is Gross times the header's ExchangeRate: Gross 250 with rate 1.5
                    // gives 375. ExecutiveId and LineInfo must be present on every saved row.
                    data.GrossInCC = data.Gross * _headerData.ExchangeRate;
                    data.Executive = lh.GetCommonMstData(productsData.Attribute("ExecutiveId").Value);
                    data.LineInfo = productsData.Attribute("LineInfo").Value;
                    _bodyDataSource.Add(data);
                }
            }
            // The appended blank row carries the header's executive.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Loads a stock-adjustment voucher by passing each child of the root to
        /// HeaderAndBodyFillingValues, which refills the header and the input and output grids.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForStockAdjustments(XElement editedDataXEle, bool editMode)
        {
            foreach (var MainEle in editedDataXEle.Elements())
            {
                HeaderAndBodyFillingValues(MainEle, editMode);
            }
        }
        /// <summary>
        /// Reads the Header, Input and Output children of one voucher element. Rows are built from
        /// the ProductId, Unit, InputQty or OutputQty, and LineInfo attributes. After all children
        /// are read, one blank row is added to each grid. Because this runs once per root child,
        /// several children add several blank rows.
        /// </summary>
        private void HeaderAndBodyFillingValues(XElement dataXEle, bool editMode)
        {
            ProductionInventoryBodyData ProductionInventoryBodyDataDetails;
            foreach (var itemDataEle in dataXEle.Elements())
            {
                if (itemDataEle.Name.ToString() == "Header")
                {
                    HeaderFillingValuesForStockAdjustments(itemDataEle, editMode);
                }
                else if (itemDataEle.Name.ToString() == "Input")
                {
                    // The input grid is cleared only when an Input element is present; otherwise
                    // its existing rows stay.
                    _inputDataSource.Clear();
                    foreach (var inputProducts in itemDataEle.Elements())
                    {
                        ProductionInventoryBodyData data = new ProductionInventoryBodyData(this);
                        data.Product = lh.GetMasterDataFromDataBaseUsingMstId(inputProducts.Attribute("ProductId").Value);
                        data.Unit = lh.GetCommonMstData(inputProducts.Attribute("Unit").Value);
                        data.InPutQty = Convert.ToDecimal(inputProducts.Attribute("InputQty").Value);
                        data.LineInfo = inputProducts.Attribute("LineInfo").Value;
                        _inputDataSource.Add(data);
                    }
                }
                else if (itemDataEle.Name.ToString() == "Output")
                {
                    // The output grid follows the same rule, so a voucher with no Output element
                    // keeps the current output rows.
                    _outputDataSource.Clear();
                    foreach (var outputProducts in itemDataEle.Elements())
                    {
                        ProductionInventoryBodyData data = new ProductionInventoryBodyData(this);
                        data.Product = lh.GetMasterDataFromDataBaseUsingMstId(outputProducts.Attribute("ProductId").Value);
                        // Grade is set only on output rows, and only when SizeId is present.
                        if (outputProducts.Attribute("SizeId") != null)
                            data.Grade = lh.GetCommonMstData(outputProducts.Attribute("SizeId").Value);
                        data.Unit = lh.GetCommonMstData(outputProducts.Attribute("Unit").Value);
                        data.OutPutQty = Convert.ToDecimal(outputProducts.Attribute("OutputQty").Value);
                        data.LineInfo = outputProducts.Attribute("LineInfo").Value;
                        _outputDataSource.Add(data);
                    }
                }
            }
            // Each grid gets its own blank row instance.
            ProductionInventoryBodyDataDetails = new ProductionInventoryBodyData(this);
            _outputDataSource.Add(ProductionInventoryBodyDataDetails);
            _inputDataSource.Add(new ProductionInventoryBodyData(this));
        }
        /// <summary>
        /// Loads a captive invoice by passing each child of the root to
        /// HeaderAndBodyFillingValuesForCaptiveInvoices. The output side is filled separately by
        /// FillingValuesOfOutPutProducts.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedCaptiveInvoices(XElement editedDataXEle, bool editMode)
        {
            foreach (var MainEle in editedDataXEle.Elements())
            {
                HeaderAndBodyFillingValuesForCaptiveInvoices(MainEle, editMode);
            }
        }
        /// <summary>
        /// The header goes through the stock-adjustment header loader. The Products element refills
        /// only the input grid: rows whose RouteId is missing or not 1 become input rows, while
        /// RouteId 1 rows are skipped here. A blank row is appended only when Manuval is set, so
        /// outside manual mode the input grid has no trailing blank row.
        /// </summary>
        private void HeaderAndBodyFillingValuesForCaptiveInvoices(XElement dataXEle, bool editMode)
        {
            foreach (var itemDataEle in dataXEle.Elements())
            {
                if (itemDataEle.Name.ToString() == "Header")
                {
                    HeaderFillingValuesForStockAdjustments(itemDataEle, editMode);
                }
                else if (itemDataEle.Name.ToString() == "Products")
                {
                    // Only the input grid is cleared here; the output grid is left to
                    // FillingValuesOfOutPutProducts.
                    _inputDataSource.Clear();
                    foreach (var inputProducts in itemDataEle.Elements())
                    {
                        // productType defaults to 0, so a saved row without RouteId counts as an
                        // input row.
                        int productType = 0;
                        ProductionInventoryBodyData data = new ProductionInventoryBodyData(this);
                        if (inputProducts.Attribute("RouteId") != null)
                            productType = Convert.ToInt32(inputProducts.Attribute("RouteId").Value);
                        if (productType != 1)
                        {
                            if (inputProducts.Attribute("ProductId") != null)
                                data.Product = lh.GetMasterDataFromDataBaseUsingMstId(inputProducts.Attribute("ProductId").Value);
                            // FinishedGood comes from the product's base-unit data. When
                            // IsSerialNoProduct is above 9, that value is used as an id and
                            // loaded; otherwise the product is its own finished good. The BOM
                            // calculations later pair input and output rows by this FinishedGood.
                            MstBaseUnitData mbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                            if (mbu != null && mbu.IsSerialNoProduct > 9)
                                data.FinishedGood = lh.GetMasterDataFromDataBaseUsingMstId(mbu.IsSerialNoProduct.ToString());
                            else
                                data.FinishedGood = data.Product;
                            if (inputProducts.Attribute("UnitId") != null)
                                data.Unit = lh.GetCommonMstData(inputProducts.Attribute("UnitId").Value);
                            if (inputProducts.Attribute("SizeId") != null)
                                data.Grade = lh.GetCommonMstData(inputProducts.Attribute("SizeId").Value);
                            if (inputProducts.Attribute("Qty") != null)
                                data.InPutQty = Convert.ToDecimal(inputProducts.Attribute("Qty").Value);
                            if (inputProducts.Attribute("LineInfo") != null)
                                data.LineInfo = inputProducts.Attribute("LineInfo").Value;
                            _inputDataSource.Add(data);
                        }
                    }
                    // Manuval is whatever the header step left, and that step sets it only when
                    // BeatId is 1.
                    if (_headerData.Manuval)
                        _inputDataSource.Add(new ProductionInventoryBodyData(this));
                }
            }
        }
        /// <summary>
        /// Handles the output side of a captive invoice load. For each Products element, it
        /// rebuilds the output grid when Manuval is set, or otherwise updates only the grades of
        /// existing output rows. It then recomputes the summary, which totals the body grid, not
        /// the output grid.
        /// </summary>
        public void FillingValuesOfOutPutProducts(XElement editedDataXEle, bool editMode)
        {
            foreach (var MainEle in editedDataXEle.Elements())
            {
                foreach (var dataXEle in MainEle.Elements())
                {
                    if (dataXEle.Name.ToString() == "Products")
                    {
                        if (_headerData.Manuval)
                            OutPutBodyFillingValuesForManuval(dataXEle);
                        else
                            OutPutBodyFillingValues(dataXEle);
                        UpdateFooterData();
                    }
                }
            }
        }
        /// <summary>
        /// Adds and removes no rows. For every saved ProductsData row with RouteId 1, each existing
        /// output row with the same product id gets its Grade from SizeId; if two output rows share
        /// a product, both are updated. Saved rows without ProductId are skipped.
        /// </summary>
        public void OutPutBodyFillingValues(XElement productsXEle)
        {
            if (productsXEle != null)
            {
                foreach (XElement productsData in productsXEle.Elements())
                {
                    if (productsData.Name.ToString() == "ProductsData")
                    {
                        int productType = 0;
                        foreach (var fm in _outputDataSource)
                        {
                            if (productsData.Attribute("ProductId") != null)
                            {
                                if (productsData.Attribute("RouteId") != null)
                                    productType = Convert.ToInt32(productsData.Attribute("RouteId").Value);
                                // A saved row without RouteId keeps productType 0, so it matches
                                // no output row.
                                if (productType == 1 && fm.Product.Id == Convert.ToInt64(productsData.Attribute("ProductId").Value))
                                {
                                    if (productsData.Attribute("SizeId") != null)
                                        fm.Grade = lh.GetCommonMstData(productsData.Attribute("SizeId").Value);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Replaces the output grid with the saved rows whose RouteId is 1, taking product, unit,
        /// grade, OutPutQty (from Qty) and LineInfo wherever present. A null element leaves the
        /// grid untouched. A blank row is appended after the rows while Manuval is set.
        /// </summary>
        public void OutPutBodyFillingValuesForManuval(XElement productsXEle)
        {
            if (productsXEle != null)
            {
                _outputDataSource.Clear();
                foreach (XElement productsData in productsXEle.Elements())
                {
                    if (productsData.Name.ToString() == "ProductsData")
                    {
                        int productType = 0;
                        if (productsData.Attribute("ProductId") != null)
                        {
                            if (productsData.Attribute("RouteId") != null)
                                productType = Convert.ToInt32(productsData.Attribute("RouteId").Value);
                            if (productType == 1)
                            {
                                ProductionInventoryBodyData data = new ProductionInventoryBodyData(this);
                                if (productsData.Attribute("ProductId") != null)
                                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsData.Attribute("ProductId").Value);
                                if (productsData.Attribute("UnitId") != null)
                                    data.Unit = lh.GetCommonMstData(productsData.Attribute("UnitId").Value);
                                if (productsData.Attribute("SizeId") != null)
                                    data.Grade = lh.GetCommonMstData(productsData.Attribute("SizeId").Value);
                                if (productsData.Attribute("Qty") != null)
                                    data.OutPutQty = Convert.ToDecimal(productsData.Attribute("Qty").Value);
                                if (productsData.Attribute("LineInfo") != null)
                                    data.LineInfo = productsData.Attribute("LineInfo").Value;
                                _outputDataSource.Add(data);
                            }
                        }
                    }
                }
                if (_headerData.Manuval)
                    _outputDataSource.Add(new ProductionInventoryBodyData(this));
            }
        }
        /// <summary>
        /// Shared by the stock-adjustment and captive-invoice loaders. Besides branch, location and
        /// bin, it reads ToStorageBin from ServiceTaxAccountId, Party from AccountId and
        /// DummyContraAccount from ContraAccountId, checking the last two against PartyList.
        /// ExecutiveId, RefBillNo, RefBillDate and Remarks are required.
        /// </summary>
        private void HeaderFillingValuesForStockAdjustments(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerData in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerData.Attribute("TransId").Value);
                    // Edit mode keeps the saved TransId and Date; otherwise the data is treated as
                    // a new voucher with TransId 0 dated now.
                    _headerData.Date = Convert.ToDateTime(headerData.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                CommonMstData cmpdBranch = lh.GetMasterDataFromDataBaseUsingMstId(headerData.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(cmpdBranch, BranchList);
                _headerData.Location = lh.GetCommonMstData(headerData.Attribute("LocationId").Value);
                if (headerData.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(headerData.Attribute("BinId").Value);
                }
                if (headerData.Attribute("ServiceTaxAccountId") != null)
                {
                    _headerData.ToStorageBin = lh.GetCommonMstData(headerData.Attribute("ServiceTaxAccountId").Value);
                }
                if (headerData.Attribute("AccountId") != null)
                {
                    CommonMstData acc = lh.GetMasterDataFromDataBaseUsingMstId(headerData.Attribute("AccountId").Value);
                    _headerData.Party = lh.ValidateWithGivenIdAndList(acc, PartyList);
                }
                if (headerData.Attribute("ContraAccountId") != null)
                {
                    CommonMstData constrAcc = lh.GetMasterDataFromDataBaseUsingMstId(headerData.Attribute("ContraAccountId").Value);
                    _headerData.DummyContraAccount = lh.ValidateWithGivenIdAndList(constrAcc, PartyList);
                }
                _headerData.Executive = lh.GetCommonMstData(headerData.Attribute("ExecutiveId").Value);
                _headerData.RefBillNo = headerData.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(headerData.Attribute("RefBillDate").Value);
                _headerData.Remarks = headerData.Attribute("Remarks").Value;
                // BeatId 1 turns Manuval on; any other value leaves Manuval as it was.
                // ClearingTextFields is where Manuval is turned off.
                if (headerData.Attribute("BeatId") != null)
                {
                    if (Convert.ToInt32(headerData.Attribute("BeatId").Value) == 1)
                        _headerData.Manuval = true;
                }
            }
        }
        /// <summary>
        /// Loads a stock transfer. The Pending element is captured when it is met and passed to the
        /// body loader, so it applies only if it comes before Products. Otherwise the placeholder
        /// "Data" element, which has no children, leaves every row's PendingId unset. The header is
        /// applied only when requiredClear is true.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForSTB(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            XElement pendingXele = new XElement("Data");
            foreach (var MainEle in editedDataXEle.Elements())
            {
                foreach (var dataXEle in MainEle.Elements())
                {
                    if (dataXEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValuesAtEditModeForSTB(dataXEle, editMode);
                        }
                    }
                    else if (dataXEle.Name.ToString() == "Products")
                    {
                        BodyFillingValuesForStockTransfer(dataXEle, pendingXele, requiredClear);
                        UpdateFooterData();
                    }
                    else if (dataXEle.Name.ToString() == "Pending")
                    {
                        // The captured element replaces the placeholder for any Products met later
                        // in the walk, including those under later root children.
                        pendingXele = dataXEle;
                    }
                }
            }
        }
        /// <summary>
        /// Header loader for transfers to a branch. TaxTypeId is read as ToBranch and RouteId as
        /// TransitBin, matching GetHeaderDataXElementForStockTransferToBranch. ContraAccount is
        /// checked against ContraAccountList. OrderVNoId above 0 sets Inclusive, and 0 or less
        /// clears it. TransactedUser, BinId, RouteId, MRVNoId, LRNo and LRDate are optional.
        /// </summary>
        public void HeaderFillingValuesAtEditModeForSTB(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerData in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerData.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerData.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                _headerData.Branch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerData.Attribute("BranchId").Value), BranchList);
                // ToBranch is fetched by the id in TaxTypeId and checked against ToBranchList.
                _headerData.ToBranch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerData.Attribute("TaxTypeId").Value), ToBranchList);
                _headerData.Location = lh.GetCommonMstData(headerData.Attribute("LocationId").Value);
                if (headerData.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(headerData.Attribute("BinId").Value);
                }
                if (headerData.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = headerData.Attribute("TransactedUser").Value;
                }
                _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerData.Attribute("ContraAccountId").Value), ContraAccountList);
                _headerData.Currency = lh.GetCommonMstData(headerData.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(headerData.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(headerData.Attribute("ExchangeRate").Value);
                _headerData.TaxClass = lh.GetCommonMstData(headerData.Attribute("TaxClassId").Value);
                _headerData.PriceList = lh.GetCommonMstData(headerData.Attribute("PriceListId").Value);
                _headerData.Executive = lh.GetCommonMstData(headerData.Attribute("ExecutiveId").Value);
                _headerData.RefBillNo = headerData.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(headerData.Attribute("RefBillDate").Value);
                if (headerData.Attribute("RouteId") != null)
                {
                    _headerData.TransitBin = lh.GetCommonMstData(headerData.Attribute("RouteId").Value);
                }
                if (headerData.Attribute("MRVNoId") != null)
                {
                    _headerData.IsTBDisable = Convert.ToInt32(headerData.Attribute("MRVNoId").Value);
                }
                if (headerData.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = headerData.Attribute("LRNo").Value;
                }
                if (headerData.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(headerData.Attribute("LRDate").Value);
                }
                if (headerData.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(headerData.Attribute("OrderVNoId").Value) > 0)
                    {
                        _headerData.Inclusive = true;
                    }
                    else
                    {
                        _headerData.Inclusive = false;
                    }
                }
                _headerData.Remarks = headerData.Attribute("Remarks").Value;
            }
        }
        /// <summary>
        /// Rebuilds the body grid for a transfer, either clearing it or dropping only its blank
        /// row, as in BodyFillingValues. Each saved row keeps its RNo, which links it to the
        /// pending element.
        /// </summary>
        public void BodyFillingValuesForStockTransfer(XElement productsXEle, XElement pendingXele, bool clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach (XElement productsData in productsXEle.Elements())
            {
                if (productsData.Name.ToString() == "ProductsData")
                {
                    var data = new ProductionInventoryBodyData(this);
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsData.Attribute("ProductId").Value);
                    data.Description = data.Product.Description;
                    // ProductGroup is read from the product's own Group name here, not from the
                    // parent item master.
                    data.ProductGroup = data.Product.Group.Name;
                    data.RNo = Convert.ToInt32(productsData.Attribute("RNo").Value);
                    if (pendingXele != null && pendingXele.HasElements)
                    {
                        // Pending records are matched to rows by RNo. A row with RNo 2 takes the
                        // PendingId of the PendingData whose RNo is 2; if several match, the last
                        // one is kept.
                        var pendingXeleResult = pendingXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(data.RNo)).ToList();
                        if (pendingXeleResult != null && pendingXeleResult.Count > 0)
                        {
                            foreach (var item in pendingXeleResult)
                            {
                                data.PendingId = Convert.ToInt64(item.Attribute("PendingId").Value);
                            }
                        }
                       
                    }
                    data.Qty = Convert.ToDecimal(productsData.Attribute("Qty").Value);
                    data.Unit = lh.GetCommonMstData(productsData.Attribute("UnitId").Value);
                    data.CF = Convert.ToDecimal(productsData.Attribute("CF").Value);
                    // Qty 5 with CF 10 gives QtyInBase 50. BaseUnit comes from the product's
                    // base-unit data, which must exist.
                    data.QtyInBase = data.Qty * data.CF;
                    MstBaseUnitData mbd = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                    data.BaseUnit = mbd.BaseUnit;                    
                    data.Rate = Convert.ToDecimal(productsData.Attribute("Rate").Value);
                    data.Gross = Convert.ToDecimal(productsData.Attribute("Gross").Value);
                    data.GrossInCC = data.Gross * _headerData.ExchangeRate;
                    if (productsData.Attribute("VATRate") != null)
                    {
                        data.VATRate = Convert.ToDecimal(productsData.Attribute("VATRate").Value);
                    }
                    if (data.Product != null)
                    {
                        MstType mstTypeData = new MstType();
                        mstTypeData.Id = data.Product.ParentId;
                        mstTypeData.Name = data.Product.Group.Name;

                        List<MstType> resulta = new List<MstType>();
                        resulta = ProductGroupList.Where(x => x.Id.Equals(mstTypeData.Id)).ToList();
                        if (resulta != null && resulta.Count == 0)
                        {
                            ProductGroupList.Add(mstTypeData);
                        }
                        data.ProductsGroupMstType = mstTypeData;
                    }
                    // SizeId fills both Grade and Size.
                    if (productsData.Attribute("SizeId") != null)
                        data.Grade = lh.GetCommonMstData(productsData.Attribute("SizeId").Value);
                    if (productsData.Attribute("ColorId") != null)
                        data.Color = lh.GetCommonMstData(productsData.Attribute("ColorId").Value);
                    if (productsData.Attribute("SizeId") != null)
                        data.Size = lh.GetCommonMstData(productsData.Attribute("SizeId").Value);
                    data.Balance = data.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                    data.Executive = lh.GetCommonMstData(productsData.Attribute("ExecutiveId").Value);
                    // An executive id of 0 falls back to the header's executive object.
                    if (data.Executive.Id == 0)
                    {
                        data.Executive = _headerData.Executive;
                    }
                    data.LineInfo = productsData.Attribute("LineInfo").Value;
                    _bodyDataSource.Add(data);
                }
            }
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Server-side receipt load. When a PendingSetoff element is met, the main element's
        /// VoucherNo is copied onto it as an attribute, changing the passed XML. That element is
        /// then kept for the Products that follow in the walk. Each root child containing
        /// PendingSetoff must carry VoucherNo.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForSRBServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            XElement pendingXele = new XElement("Data");
            foreach (var MainEle in editedDataXEle.Elements())
            {
                foreach (var dataXEle in MainEle.Elements())
                {
                    if (dataXEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValuesAtEditMode(dataXEle, editMode);
                        }
                    }
                    else if (dataXEle.Name.ToString() == "Products")
                    {
                        BodyFillingValuesForStockReceived(dataXEle, pendingXele, requiredClear);
                        UpdateFooterData();
                    }
                    else if (dataXEle.Name.ToString() == "PendingSetoff")
                    {
                        // The body loader reads this VoucherNo as the PendingVNo of every row.
                        dataXEle.Add(new XAttribute("VoucherNo", MainEle.Attribute("VoucherNo").Value));
                        pendingXele = dataXEle;
                    }
                }
            }
        }
        /// <summary>
        /// Receipt header loader. It follows the transfer loader, but TaxTypeId is read as
        /// BranchTransfered and checked against ToBranchList, and no transit bin is read.
        /// OrderVNoId above 0 sets Inclusive.
        /// </summary>
        public void HeaderFillingValuesAtEditMode(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerData in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerData.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerData.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                _headerData.Branch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerData.Attribute("BranchId").Value), BranchList);
                _headerData.BranchTransfered = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerData.Attribute("TaxTypeId").Value), ToBranchList);
                _headerData.Location = lh.GetCommonMstData(headerData.Attribute("LocationId").Value);
                if (headerData.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(headerData.Attribute("BinId").Value);
                }
                if (headerData.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = headerData.Attribute("TransactedUser").Value;
                }
                _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerData.Attribute("ContraAccountId").Value), ContraAccountList);
                _headerData.Currency = lh.GetCommonMstData(headerData.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(headerData.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(headerData.Attribute("ExchangeRate").Value);
                _headerData.TaxClass = lh.GetCommonMstData(headerData.Attribute("TaxClassId").Value);
                _headerData.PriceList = lh.GetCommonMstData(headerData.Attribute("PriceListId").Value);
                _headerData.Executive = lh.GetCommonMstData(headerData.Attribute("ExecutiveId").Value);
                _headerData.RefBillNo = headerData.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(headerData.Attribute("RefBillDate").Value);
                if (headerData.Attribute("MRVNoId") != null)
                {
                    _headerData.IsTBDisable = Convert.ToInt32(headerData.Attribute("MRVNoId").Value);
                }
                if (headerData.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = headerData.Attribute("LRNo").Value;
                }
                if (headerData.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(headerData.Attribute("LRDate").Value);
                }
                if (headerData.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(headerData.Attribute("OrderVNoId").Value) > 0)
                    {
                        _headerData.Inclusive = true;
                    }
                    else
                    {
                        _headerData.Inclusive = false;
                    }
                }
                _headerData.Remarks = headerData.Attribute("Remarks").Value;
            }
        }
        /// <summary>
        /// Rebuilds the body grid for a receipt. When the setoff element has children, every row
        /// takes PendingVNo from its VoucherNo attribute, and a row whose RNo matches a setoff
        /// entry takes that entry's PendingId. TransitBin and FromLocation come from BinId and
        /// LocationId, mirroring GetProductsDataXElementRowWiseForSRFB.
        /// </summary>
        public void BodyFillingValuesForStockReceived(XElement productsXEle, XElement pendingSetoffXele, bool clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach (XElement productsData in productsXEle.Elements())
            {
                if (productsData.Name.ToString() == "ProductsData")
                {
                    var data = new ProductionInventoryBodyData(this);
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsData.Attribute("ProductId").Value);
                    data.RNo = Convert.ToInt32(productsData.Attribute("RNo").Value);
                    data.Qty = Convert.ToDecimal(productsData.Attribute("Qty").Value);
                    if (pendingSetoffXele != null && pendingSetoffXele.HasElements)
                    {
                        // The setoff element must carry VoucherNo at this point, as added by the
                        // SRBServer loader.
                        data.PendingVNo = pendingSetoffXele.Attribute("VoucherNo").Value;
                        var pendingXeleResult = pendingSetoffXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(data.RNo)).ToList();
                        if (pendingXeleResult != null && pendingXeleResult.Count > 0)
                        {
                            foreach (var item in pendingXeleResult)
                            {
                                data.PendingId = Convert.ToInt64(item.Attribute("PendingId").Value);
                            }
                        }
                    }

                    // The group name comes from the parent item master, as in BodyFillingValues,
                    // while the MstType name comes from the product's own group.
                    data.ProductGroup = lh.GetItemMstData(data.Product.ParentId).BaseData.Name;
                    if (data.ProductGroup != null)
                    {
                        MstType mstTypeData = new MstType();
                        mstTypeData.Id = data.Product.ParentId;
                        mstTypeData.Name = data.Product.Group.Name;

                        List<MstType> resulta = new List<MstType>();
                        resulta = ProductGroupList.Where(x => x.Id.Equals(mstTypeData.Id)).ToList();
                        if (resulta != null && resulta.Count == 0)
                        {
                            ProductGroupList.Add(mstTypeData);
                        }
                        data.ProductsGroupMstType = mstTypeData;
                    }
                    if (productsData.Attribute("SizeId") != null)
                        data.Grade = lh.GetCommonMstData(productsData.Attribute("SizeId").Value);
                    if (productsData.Attribute("ColorId") != null)
                        data.Color = lh.GetCommonMstData(productsData.Attribute("ColorId").Value);
                    data.Unit = lh.GetCommonMstData(productsData.Attribute("UnitId").Value);
                    data.CF = Convert.ToDecimal(productsData.Attribute("CF").Value);
                    // Qty 3 with CF 24 gives QtyInBase 72.
                    data.QtyInBase = data.Qty * data.CF;
                    MstBaseUnitData mbd = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                    data.BaseUnit = mbd.BaseUnit;
                    data.Rate = Convert.ToDecimal(productsData.Attribute("Rate").Value);
                    data.Gross = Convert.ToDecimal(productsData.Attribute("Gross").Value);
                    data.GrossInCC = data.Gross * _headerData.ExchangeRate;
                    // BinId and LocationId must be present on every saved row.
                    data.TransitBin = lh.GetCommonMstData(productsData.Attribute("BinId").Value);
                    data.FromLocation = lh.GetCommonMstData(productsData.Attribute("LocationId").Value);
                    if (productsData.Attribute("Narration1") != null)
                        data.Narration1 = productsData.Attribute("Narration1").Value;
                    data.Balance = data.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                    data.Executive = lh.GetCommonMstData(productsData.Attribute("ExecutiveId").Value);
                    if (data.Executive.Id == 0)
                    {
                        data.Executive = _headerData.Executive;
                    }
                    data.LineInfo = productsData.Attribute("LineInfo").Value;
                    _bodyDataSource.Add(data);
                }
            }
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Single-level variant of the receipt load: the root's own children are Header, Products
        /// and PendingSetoff. PendingSetoff must come before Products to be used.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForSRB(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            XElement pendingXele = new XElement("Data");
            foreach (var dataXEle in editedDataXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "Header")
                {
                    if (requiredClear)
                    {
                        HeaderFillingValuesAtEditMode(dataXEle, editMode);
                    }
                }
                else if (dataXEle.Name.ToString() == "Products")
                {
                    BodyFillingValuesForStockReceived(dataXEle, pendingXele, requiredClear);
                    UpdateFooterData();
                }
                else if (dataXEle.Name.ToString() == "PendingSetoff")
                {
                    pendingXele = dataXEle;
                }
            }
        }
        /// <summary>
        /// Builds body rows from pending records that are to be received. RNo, PendingId,
        /// PendingVNo, PendingQty and PendingBalanceQty must all be present.
        /// </summary>
        public void BodyFillingValuesForPendingsFillingAtServer(XElement productsXEle,bool clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach (XElement productsData in productsXEle.Elements())
            {
                if (productsData.Name.ToString() == "ProductsData")
                {
                    var data = new ProductionInventoryBodyData(this);
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsData.Attribute("ProductId").Value);
                    data.ProductGroup = lh.GetItemMstData(data.Product.ParentId).BaseData.Name;
                    if (productsData.Attribute("SizeId") != null)
                        data.Grade = lh.GetCommonMstData(productsData.Attribute("SizeId").Value);
                    data.RNo = Convert.ToInt32(productsData.Attribute("RNo").Value);
                    data.PendingId = Convert.ToInt64(productsData.Attribute("PendingId").Value);
                    data.PendingVNo = productsData.Attribute("PendingVNo").Value;
                    data.PendingQty = Convert.ToDecimal(productsData.Attribute("PendingQty").Value);
                    data.PendingBalanceQty = Convert.ToDecimal(productsData.Attribute("PendingBalanceQty").Value);
                    if (productsData.Attribute("ColorId") != null)
                        data.Color = lh.GetCommonMstData(productsData.Attribute("ColorId").Value);
                    // A row carrying MRVNoId overwrites the header's IsTBDisable, so the last such
                    // row decides the value.
                    if (productsData.Attribute("MRVNoId") != null)
                        _headerData.IsTBDisable = Convert.ToInt32(productsData.Attribute("MRVNoId").Value);
                    data.Unit = lh.GetCommonMstData(productsData.Attribute("UnitId").Value);
                    data.CF = Convert.ToDecimal(productsData.Attribute("CF").Value);
                    // Qty is the outstanding balance, not a saved quantity. PendingQty 10 with
                    // PendingBalanceQty 4 and CF 6 gives Qty 4 and QtyInBase 24.
                    data.Qty = data.PendingBalanceQty;
                    data.QtyInBase = data.Qty * data.CF;
                    MstBaseUnitData mbd = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                    data.BaseUnit = mbd.BaseUnit;
                    data.Rate = Convert.ToDecimal(productsData.Attribute("Rate").Value);
                    data.Gross = Convert.ToDecimal(productsData.Attribute("Gross").Value);
                    data.GrossInCC = data.Gross * _headerData.ExchangeRate;
                    // The transit bin and source location come from TransitBinId and
                    // TransferedLocationId; both are optional.
                    if (productsData.Attribute("TransitBinId") != null)
                    {
                        data.TransitBin = lh.GetCommonMstData(productsData.Attribute("TransitBinId").Value);
                    }
                    if (productsData.Attribute("TransferedLocationId") != null)
                    {
                        data.FromLocation = lh.GetCommonMstData(productsData.Attribute("TransferedLocationId").Value);
                    }
                    data.Balance = data.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                    data.Executive = lh.GetCommonMstData(productsData.Attribute("ExecutiveId").Value);
                    if (data.Executive.Id == 0)
                    {
                        data.Executive = _headerData.Executive;
                    }
                    data.LineInfo = productsData.Attribute("LineInfo").Value;
                    _bodyDataSource.Add(data);
                }
            }
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Appends the blank entry row to the body grid. The row gets the header's executive and a
        /// balance read at the header's branch, location and bin for the row's product as created.
        /// Header Branch, Location and StorageBin must be set.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            ProductionInventoryBodyData data = new ProductionInventoryBodyData(this);
            data.Executive = _headerData.Executive;
            data.Balance = data.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
            _bodyDataSource.Add(data);
        }
        #endregion
        /// <summary>
        /// Appends a body row whose Executive is the same object as the header's Executive, not a
        /// copy, so changes made through either reference show in both.
        /// </summary>
        public void DependencyDataBindingProcess()
        {
            ProductionInventoryBodyData dataGridRowData = new ProductionInventoryBodyData(this);
            CommonMstData fromMstComboBoxData = _headerData.Executive;
            dataGridRowData.Executive = fromMstComboBoxData;
            dataGridRowData.Executive.Name = fromMstComboBoxData.Name;
            _bodyDataSource.Add(dataGridRowData);
        }
        /// <summary>
        /// Recomputes the summary by summing Qty, Gross, GrossInCC, TotalWeight and UnitWeight over
        /// every body row, the blank row included. For example, rows with Qty 2 and 3 give Qty 5
        /// when the blank row's Qty is 0. The input and output grids are not counted.
        /// </summary>
        public void UpdateFooterData()
        {
            _summaryData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _summaryData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _summaryData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
            _summaryData.TotalWeight = _bodyDataSource.Sum(x => x.TotalWeight);
            _summaryData.UnitWeight = _bodyDataSource.Sum(x => x.UnitWeight);

        }

        /// <summary>
        /// Same effect as ClearingBodyValues.
        /// </summary>
        public void ClearingProductsBodyValues()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Resets the header's date and RefBillDate to now, empties the free-text fields and turns
        /// Manuval off. Ids, branch, location, bins and grids are left as they are.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.Date = DateTime.Now;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.Manuval = false;
        }

        #region Product Qty Dictionary
        /// <summary>
        /// Totals body Qty by product for the header's storage bin. Rows without a product, rows
        /// with Qty 0, and every row while the header bin Id is 0 are skipped. Each new product
        /// gets one entry holding the header's branch, location and bin, and later rows for it add
        /// to that entry: product 7 with Qty 2 and 3 gives one entry of 5. Qty is in the row's
        /// unit, not QtyInBase.
        /// </summary>
        public List<ProductBalancesData> GetInventoryInputProductQtyList()
        {
            List<ProductBalancesData> productQtyList = new List<ProductBalancesData>();
            List<ProductBalancesData> balancesResult;
            ProductBalancesData balanceData;
            foreach (var item in _bodyDataSource)
            {
                if (item.Product != null && item.Product.Id > 0 && item.Qty != 0 && _headerData.StorageBin.Id > 0)
                {
                    // Every entry carries the header bin, so the bin part of the match always
                    // holds and the lookup is by product id.
                    balancesResult = productQtyList.Where(x => x.Product.BaseData.Id.Equals(item.Product.Id) && x.StorageBin.Id.Equals(_headerData.StorageBin.Id)).ToList();
                    if (balancesResult != null && balancesResult.Count == 0)
                    {
                        balanceData = new ProductBalancesData();
                        balanceData.Product.BaseData = item.Product;
                        balanceData.Branch.BaseData = _headerData.Branch;
                        balanceData.Location = _headerData.Location;
                        balanceData.Qty = item.Qty;
                        balanceData.StorageBin = _headerData.StorageBin;
                        productQtyList.Add(balanceData);
                    }
                    else
                    {
                        balancesResult[0].Qty = balancesResult[0].Qty + item.Qty;
                    }
                }
            }
            return productQtyList;
        }
        /// <summary>
        /// Same grouping as the input list but with signs flipped, so later stock changes are
        /// negative. Product 7 with Qty 2 and 3 gives one entry of −5.
        /// </summary>
        public List<ProductBalancesData> GetInventoryOutputProductQtyList()
        {
            List<ProductBalancesData> productQtyList = new List<ProductBalancesData>();
            List<ProductBalancesData> balancesResult;
            ProductBalancesData balanceData;
            foreach (var item in _bodyDataSource)
            {
                if (item.Product != null && item.Product.Id > 0 && item.Qty != 0 && _headerData.StorageBin.Id > 0)
                {

                    balancesResult = productQtyList.Where(x => x.Product.BaseData.Id.Equals(item.Product.Id) && x.StorageBin.Id.Equals(_headerData.StorageBin.Id)).ToList();
                    if (balancesResult != null && balancesResult.Count == 0)
                    {
                        balanceData = new ProductBalancesData();
                        balanceData.Product.BaseData = item.Product;
                        balanceData.Branch.BaseData = _headerData.Branch;
                        balanceData.Location = _headerData.Location;
                        // The first row of a product starts its entry at the negated quantity;
                        // later rows subtract from it.
                        balanceData.Qty = -item.Qty;
                        balanceData.StorageBin = _headerData.StorageBin;
                        productQtyList.Add(balanceData);
                    }
                    else
                    {
                        balancesResult[0].Qty = balancesResult[0].Qty - item.Qty;
                    }
                }
            }
            return productQtyList;
        }
        /// <summary>
        /// Sums body Qty per product id, without the bin condition. Product 7 with Qty 2 and 3 maps
        /// 7 to 5.
        /// </summary>
        public Dictionary<long, decimal> GetInventoryInputProductQtyDictionary()
        {
            Dictionary<long, decimal> temp = new Dictionary<long, decimal>();
            foreach (var item in _bodyDataSource)
            {
                if (item.Product != null && item.Product.Id > 0 && item.Qty != 0)
                {
                    if (!temp.Keys.Contains(item.Product.Id))
                    {
                        temp.Add(item.Product.Id, item.Qty);
                    }
                    else
                    {
                        temp[item.Product.Id] = temp[item.Product.Id] + item.Qty;
                    }
                }
            }
            return temp;
        }
        /// <summary>
        /// Negated form of the input dictionary: the same rows map 7 to −5.
        /// </summary>
        public Dictionary<long, decimal> GetInventoryOutputProductQtyDictionary()
        {
            Dictionary<long, decimal> temp = new Dictionary<long, decimal>();
            foreach (var item in _bodyDataSource)
            {
                if (item.Product != null && item.Product.Id > 0 && item.Qty != 0)
                {
                    if (!temp.Keys.Contains(item.Product.Id))
                    {
                        temp.Add(item.Product.Id, -item.Qty);
                    }
                    else
                    {
                        temp[item.Product.Id] = temp[item.Product.Id] - item.Qty;
                    }
                }
            }
            return temp;
        }
        #endregion
        #region Header Transactions Validation
        /// <summary>
        /// Requires non-null Branch and Location, a date string, and Branch, Location, StorageBin
        /// and ToStorageBin ids above 0. StorageBin and ToStorageBin must be set before the call.
        /// </summary>
        public bool HeaderValidationForStockAdjustments()
        {
            if (_headerData.Branch != null && _headerData.Location != null)
            {
                if (!string.IsNullOrEmpty(_headerData.DateAsString)
                    && _headerData.Branch.Id > 0 && _headerData.Location.Id > 0
                    && _headerData.StorageBin.Id > 0 && _headerData.ToStorageBin.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same checks as HeaderValidationForStockAdjustments, plus Party.Id above 0.
        /// </summary>
        public bool HeaderValidation()
        {
            if (_headerData.Branch != null && _headerData.Location != null)
            {
                if (!string.IsNullOrEmpty(_headerData.DateAsString)
                    && _headerData.Branch.Id > 0 && _headerData.Location.Id > 0
                    && _headerData.StorageBin.Id > 0 && _headerData.ToStorageBin.Id > 0 && _headerData.Party.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Checks every input row, the last one included: each needs Product.Id and InPutQty above
        /// 0. An empty grid returns false, and so does a grid ending in a row without a product.
        /// </summary>
        public bool ProductionInputValidate()
        {
            bool isValid = false;
            foreach (var inputDataRowData in _inputDataSource)
            {
                if (inputDataRowData.Product.Id > 0 && inputDataRowData.InPutQty > 0)
                {
                    isValid = true;
                }
                else
                {
                    return false;
                }
            }
            return isValid;
        }
        /// <summary>
        /// Manual-mode variant that skips the last row. With a single row, nothing is checked and
        /// the result is false; with 3 rows, rows 1 and 2 must each have a product and positive
        /// InPutQty.
        /// </summary>
        public bool ProductionInputValidateForManuval()
        {
            bool isValid = false;
            int rownum = 0;
            foreach (var inputDataRowData in _inputDataSource)
            {
                if (_inputDataSource.Count > 1)
                {
                    rownum++;
                    if (rownum != _inputDataSource.Count)
                    {
                        if (inputDataRowData.Product.Id > 0 && inputDataRowData.InPutQty > 0)
                        {
                            isValid = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return isValid;
        }
        /// <summary>
        /// Every output row needs OutPutQty and Product.Id above 0. With Manuval on,
        /// FinishedGood.Id must be 0 on each row. With Manuval off, FinishedGood.Id must be above
        /// 0, and a row with IsMasterBatch 0 then also needs a Grade. An empty grid returns false.
        /// </summary>
        public bool ProductionOutputValidate()
        {
            bool isValid = false;
            foreach (var outputDataRowData in _outputDataSource)
            {
                if (outputDataRowData.OutPutQty > 0 && outputDataRowData.Product.Id > 0)
                {
                    // A row that has a finished good but is not flagged by IsMasterBatch must
                    // carry a grade.
                    if (outputDataRowData.IsMasterBatch == 0 && outputDataRowData.Grade.Id == 0 && outputDataRowData.FinishedGood.Id > 0)
                        return false;
                    if ((outputDataRowData.FinishedGood.Id) > 0 && _headerData.Manuval)
                        return false;
                    if ((outputDataRowData.FinishedGood.Id) == 0 && !_headerData.Manuval)
                        return false;
                    isValid = true;
                }
                else
                {
                    return false;
                }
            }
            return isValid;
        }
        /// <summary>
        /// Applies the ProductionOutputValidate rules to every row except the last; a single-row
        /// grid returns false.
        /// </summary>
        public bool ProductionOutputValidateForManuval()
        {
            bool isValid = false;
            int rownum = 0;
            foreach (var outputDataRowData in _outputDataSource)
            {
                if (_outputDataSource.Count > 1)
                {
                    rownum++;
                    if (rownum != _outputDataSource.Count)
                    {
                        if (outputDataRowData.OutPutQty > 0 && outputDataRowData.Product.Id > 0)
                        {
                            if (outputDataRowData.IsMasterBatch == 0 && outputDataRowData.Grade.Id == 0 && outputDataRowData.FinishedGood.Id > 0)
                                return false;
                            if ((outputDataRowData.FinishedGood.Id) > 0 && _headerData.Manuval)
                                return false;
                            if ((outputDataRowData.FinishedGood.Id) == 0 && !_headerData.Manuval)
                                return false;
                            isValid = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return isValid;
        }
        /// <summary>
        /// Every input row needs a product and a positive InPutQty no greater than its Balance.
        /// Balance 10 allows InPutQty 10 but rejects 12. An empty grid returns false.
        /// </summary>
        public bool ProductionBalanceAndInputQtyValidate()
        {
            bool isValid = false;
            foreach (ProductionInventoryBodyData inputData in _inputDataSource)
            {
                if (inputData.InPutQty > 0 && inputData.Product.Id > 0)
                {
                    if (inputData.InPutQty <= inputData.Balance)
                        isValid = true;
                    else
                        return false;
                }
                else
                {
                    return false;
                }
            }
            return isValid;
        }
        /// <summary>
        /// Same balance rule, skipping the last row, so a grid holding one row returns false.
        /// </summary>
        public bool ProductionBalanceAndInputQtyValidateForManuval()
        {
            bool isValid = false;
            int rownum = 0;
            foreach (ProductionInventoryBodyData inputData in _inputDataSource)
            {
                rownum++;
                if (rownum != _inputDataSource.Count)
                {
                    if (inputData.InPutQty > 0 && inputData.Product.Id > 0)
                    {
                        if (inputData.InPutQty <= inputData.Balance)
                            isValid = true;
                        else
                            return false;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return isValid;
        }
        /// <summary>
        /// Fills output-row OutPutQty from BOM data when the header has a product group chosen and
        /// no single product. For each input row except the last that has a FinishedGood, it loads
        /// that good's ingredients and base-unit data, then walks the output grid. An output row is
        /// updated when its product is one of the ingredients and its FinishedGood matches the
        /// input row's.
        /// </summary>
        public void GetConsumedQtyOfRamaterials()
        {
            int index = 0;
            bool flag = false;
            if (_headerData.ProductsGroupMstType.Id > 0 && _headerData.Product.Id == 0)
            {
                if (_outputDataSource.Count > 0)
                {
                    foreach (var inputBodydata in _inputDataSource)
                    {
                        index++;
                        // index reaches Count on the last input row, so the blank entry row is
                        // never used as a BOM parent.
                        if (index < _inputDataSource.Count)
                        {
                            if (inputBodydata.FinishedGood.Id > 0)
                            {
                                List<ItemIngradientsData> ingradients = new MasterPropertiesHelper().GetMstIngradientsDataByGivenId(inputBodydata.FinishedGood.Id);
                                MstBaseUnitData mbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(inputBodydata.FinishedGood.Id);
                                if (ingradients != null && mbu != null)
                                {
                                    flag = false;
                                    foreach (var outputBodydata in _outputDataSource)
                                    {
                                        if (ingradients != null && ingradients.Where(x => x.Ingradient.Id.Equals(outputBodydata.Product.Id)).Count() > 0 && outputBodydata.FinishedGood.Id == inputBodydata.FinishedGood.Id)
                                        {
                                            // sum is the total BOMPercentage of all output rows
                                            // for this finished good; the input quantity is shared
                                            // out by these percentages.
                                            var sum = _outputDataSource.Where(x => x.FinishedGood.Id.Equals(inputBodydata.FinishedGood.Id)).Sum(x => x.BOMPercentage);
                                            if (outputBodydata.BOMQty != 0 && mbu.Weight > 0)
                                            {
                                                // With a BOM quantity, OutPutQty is InPutQty times
                                                // BOMQty divided by Weight: InPutQty 50, BOMQty 2
                                                // and Weight 10 give 10.
                                                outputBodydata.OutPutQty = inputBodydata.InPutQty * outputBodydata.BOMQty / (mbu.Weight);
                                            }
                                            else
                                            {
                                                if (sum > 0 && mbu.Weight > 0)
                                                {
                                                    // Percentage share: Weight cancels out, leaving
                                                    // InPutQty × BOMPercentage / sum. InPutQty 50,
                                                    // BOMPercentage 30 and sum 100 give 15. Nothing is
                                                    // set when sum or Weight is 0.
                                                    outputBodydata.OutPutQty = inputBodydata.InPutQty * ((outputBodydata.BOMPercentage * mbu.Weight) / sum) / (mbu.Weight);
                                                }
                                            }
                                            flag = true;
                                        }
                                        else
                                        {
                                            // Once a matching run has started, the first
                                            // non-matching output row ends the scan for this input
                                            // row, so each finished good's rows must sit together.
                                            // Output rows for goods A, A, B, A update only the
                                            // first two A rows.
                                            if (flag)
                                            {
                                                flag = false;
                                                break;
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
        /// <summary>
        /// Edit-mode recalculation. It is skipped for captive invoices and runs only when the
        /// header has a product but no product group. Each input row except the last supplies its
        /// own Product as the BOM parent. For every ingredient, each output row with that
        /// ingredient's product gets a new OutPutQty; when several input rows reach the same output
        /// row, the last one wins.
        /// </summary>
        public void GetConsumedQtyOfRamaterialsInEditMode()
        {
            int index = 0;
            if (_menuItemId != Convert.ToInt32(MenuItemId.CaptiveInvoices))
            {
                if (_headerData.Product.Id > 0 && _headerData.ProductsGroupMstType.Id == 0)
                {
                    if (_outputDataSource.Count > 0)
                    {
                        foreach (var inputBodydata in _inputDataSource)
                        {
                            index++;
                            if (index < _inputDataSource.Count)
                            {
                                if (inputBodydata.Product.Id > 0)
                                {
                                    List<ItemIngradientsData> ingradients = new MasterPropertiesHelper().GetMstIngradientsDataByGivenId(inputBodydata.Product.Id);
                                    MstBaseUnitData mbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(inputBodydata.Product.Id);
                                    
                                    if (ingradients != null && mbu != null )
                                    {
                                        foreach (var itemIngradient in ingradients)
                                        {
                                            foreach (var outputBodydata in _outputDataSource)
                                            {
                                                if (itemIngradient.Ingradient.Id == outputBodydata.Product.Id)
                                                {
                                                    // sum is the total Percentage across all of the
                                                    // parent's ingredients.
                                                    var sum = ingradients.Sum(x => x.Percentage);
                                                    if (outputBodydata.BOMQty != 0 && mbu.Weight > 0)
                                                    {
                                                        // Weight multiplies and then divides out, so the
                                                        // result is InPutQty × the ingredient's Qty: 50 ×
                                                        // 0.4 gives 20. The output row's BOMQty only chooses
                                                        // this branch; the value itself comes from the
                                                        // ingredient.
                                                        outputBodydata.OutPutQty = inputBodydata.InPutQty * (mbu.Weight) * itemIngradient.Qty / (mbu.Weight);
                                                    }
                                                    else
                                                    {
                                                        if (sum > 0 && mbu.Weight > 0)
                                                        {
                                                            // One factor of Weight remains here: InPutQty ×
                                                            // Weight × Percentage / sum. InPutQty 5, Weight 10,
                                                            // Percentage 30 and sum 100 give 15.
                                                            outputBodydata.OutPutQty = inputBodydata.InPutQty * (mbu.Weight) * ((itemIngradient.Percentage * mbu.Weight) / sum) / (mbu.Weight);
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
                }
            }
        }
        /// <summary>
        /// Captive invoice recalculation. For every input row with a FinishedGood, including the
        /// last, each output row with the same FinishedGood gets its OutPutQty from that good's
        /// base-unit weight and the row's BOM quantity or percentage. Base-unit data is fetched
        /// once for each matching pair.
        /// </summary>
        public void GetConsumedQtyOfRamaterialsForCaptiveInvoice()
        {
            if (_menuItemId == Convert.ToInt32(MenuItemId.CaptiveInvoices))
            {
                if (_outputDataSource.Count > 0)
                {
                    foreach (var inputBodydata in _inputDataSource)
                    {
                        if (inputBodydata.FinishedGood.Id > 0)
                        {
                            foreach (var outputBodydata in _outputDataSource)
                            {
                                if (inputBodydata.FinishedGood.Id == outputBodydata.FinishedGood.Id)
                                {
                                    MstBaseUnitData mbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(inputBodydata.FinishedGood.Id);
                                    // sum totals BOMPercentage over all output rows sharing this
                                    // finished good.
                                    var sum = _outputDataSource.Where(x => x.FinishedGood.Id.Equals(inputBodydata.FinishedGood.Id)).Sum(x => x.BOMPercentage);
                                    if (mbu != null && outputBodydata.BOMQty != 0 && mbu.Weight > 0)
                                    {
                                        // Weight cancels out, leaving InPutQty × BOMQty: 8 × 0.5
                                        // gives 4.
                                        outputBodydata.OutPutQty = inputBodydata.InPutQty * (mbu.Weight) * outputBodydata.BOMQty / (mbu.Weight);
                                    }
                                    else
                                    {
                                        if (mbu != null && sum > 0 && mbu.Weight > 0)
                                        {
                                            // One Weight factor remains: InPutQty × Weight ×
                                            // BOMPercentage / sum. InPutQty 8, Weight 25,
                                            // BOMPercentage 40 and sum 100 give 80.
                                            outputBodydata.OutPutQty = inputBodydata.InPutQty * (mbu.Weight) * ((outputBodydata.BOMPercentage * mbu.Weight) / sum) / (mbu.Weight);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Whether any row is checked depends only on the first input row. If its FinishedGood.Id
        /// is 0, no row is checked and the result is false. Otherwise every row, the last included,
        /// needs a product and positive InPutQty. An empty grid returns false.
        /// </summary>
        public bool ProductionInputValidationForCaptiveInvoices()
        {
            bool isValid = false;

            foreach (var inputDataRowData in _inputDataSource)
            {
                var result = _inputDataSource.ToList();
                if (result[0].FinishedGood.Id > 0)
                {
                    if (inputDataRowData.Product.Id > 0 && inputDataRowData.InPutQty > 0)
                    {
                        isValid = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return isValid;
        }
        /// <summary>
        /// Uses the same first-row gate over the output grid. Each row then needs a positive
        /// OutPutQty and a product, plus a Grade when CheckIsItRawMaterialOrNot returns non-zero.
        /// </summary>
        public bool ProductionOutputValidateForCaptiveInvoices()
        {
            bool isValid = false;

            foreach (var outputDataRowData in _outputDataSource)
            {
                var result = _outputDataSource.ToList();
                if (result[0].FinishedGood.Id > 0)
                {
                    if (outputDataRowData.OutPutQty > 0 && outputDataRowData.Product.Id > 0)
                    {
                        if (lh.CheckIsItRawMaterialOrNot(outputDataRowData.Product.Id) == 0)
                        {
                            isValid = true;
                        }
                        else if (outputDataRowData.Grade.Id > 0)
                        {
                            isValid = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return isValid;
        }
        /// <summary>
        /// Uses the same first-row gate. Each input row then needs a product and an InPutQty above
        /// 0 and no greater than its Balance; Balance 6 rejects 7.
        /// </summary>
        public bool ProductionBalanceAndInputQtyValidateForCaptiveInvoices()
        {
            bool isValid = false;
            foreach (ProductionInventoryBodyData inputData in _inputDataSource)
            {
                var result = _inputDataSource.ToList();
                if (result[0].FinishedGood.Id > 0)
                {
                    if (inputData.InPutQty > 0 && inputData.Product.Id > 0)
                    {
                        if (inputData.InPutQty <= inputData.Balance)
                            isValid = true;
                        else
                            return false;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            return isValid;
        }
        #endregion
    }
}
