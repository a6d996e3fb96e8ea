/*
 * Keeps the working state of a stock transfer voucher, which moves goods from a source branch,
 * location and storage bin to a destination branch, location and bin. It also converts that state
 * to and from the XML sections a save sends. The constructor creates the header object, the
 * observable grid of body rows and a one-row summary together. The grid is kept ending in one
 * blank row, and most save builders leave that row out by looping only up to Count - 1.
 * FillingValuesForServer loads a saved voucher into the same objects and records each row's loaded
 * quantity and attributes, which the balance checks, the scan methods and the barcode attribute
 * builders later compare against. The import-save builders work on a list passed in by the caller
 * instead of the grid.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Windows;
using BrivaVio;
namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// One instance serves one voucher screen, identified by the menu item id given to the
    /// constructor. Each header and row object it creates receives a reference to this instance.
    /// </summary>
    public class StockTransfersViewModel
    {
        MasterPropertiesHelper _mph;
        /// <summary>
        /// The current header. It holds the source and destination selections, the currency and
        /// exchange rate, and the scan inputs Product and SerialNo. The scan methods read those two
        /// inputs and then clear them.
        /// </summary>
        public StockTransfersHeaderData _headerData;
        /// <summary>
        /// The first blank row put into the grid by the constructor. Later blank rows are new local
        /// objects, so this field does not follow the grid's current trailing row.
        /// </summary>
        StockTransfersBodyData _bodyData;
       /// <summary>
       /// Grid rows in display order. The last row is the blank entry row. Builders with a Count -
       /// 1 limit, the negative stock check and body validation all treat that position as empty.
       /// </summary>
       public ObservableCollection<StockTransfersBodyData> _bodyDataSource;
        /// <summary>
        /// The single footer row. UpdateFooterData recomputes its totals after any change to row
        /// quantities or loaded rows.
        /// </summary>
        public OpeningStockSummaryData _summaryData;
        public ObservableCollection<OpeningStockSummaryData> _summaryDataSource;
        /// <summary>
        /// Three attachment slots. DocumentPath1 to DocumentPath3 hold absolute paths under the
        /// application base directory, while the saved XML holds those paths with that directory
        /// prefix removed.
        /// </summary>
        public DocumentAttachment _documentAttachmentsData;
        /// <summary>
        /// Lookup lists assigned by AssignDataToComboBoxItemsSourceList. The lists declared here
        /// without an initializer stay null if that method throws before reaching their assignment.
        /// </summary>
        public List<CommonMstData> BranchList;
        public List<CommonMstData> ToBranchList;
        public List<CommonMstData> LocationList;
        public List<CommonMstData> ToLocationList;
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> VoucherTypeList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> UnitList;
        public List<CommonMstData> SizeList;
        public List<CommonMstData> ColorList;
        public List<CommonMstData> StorageBinList;
        public List<CommonMstData> ToStorageBinList;
        public List<CommonMstData> CostCentresList;
        public List<CommonMstData> WSProductList;
        /// <summary>
        /// Written as MenuItemId into every XML node this class builds.
        /// </summary>
        private int _menuItemId;
        /// <summary>
        /// 0 for a new voucher. It is set from the TransId attribute only when a voucher is loaded
        /// in edit mode, and it is written as TransId into every XML node.
        /// </summary>
        public long _transId;
        TrailVersionHelper tvh;
        TalleTor.Helpers.ListHelper lh;
        /// <summary>
        /// These lists start as empty lists at construction, before
        /// AssignDataToComboBoxItemsSourceList runs, so they are not null even if that method fails
        /// early.
        /// </summary>
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        public List<MstType> ProductGroupList = new List<MstType>();
        public List<StockTransfersBodyData> beforeEditingList;
        /// <summary>
        /// Its ValidationForAllBarcodeTypes(IsSerialNoProduct) result decides throughout this class
        /// whether a product is handled as a barcode item. That choice affects per-row balance
        /// checks, the barcode XML sections and the stricter scan matching.
        /// </summary>
        public BarcodesValidationHelper bvh;

        /// <summary>
        /// Order matters here. Helpers are created first, the header and first row receive this
        /// instance, the grid and footer each get their single starting row, and the lookup lists
        /// are loaded last.
        /// </summary>
        public StockTransfersViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            _mph = new MasterPropertiesHelper();
            lh = new TalleTor.Helpers.ListHelper();
            tvh = new TrailVersionHelper();
            bvh = new BarcodesValidationHelper();
            ProductGroupList = new List<MstType>();
            _documentAttachmentsData = new DocumentAttachment();
            _headerData = new StockTransfersHeaderData(this);
            _bodyData = new StockTransfersBodyData(this);
            _bodyDataSource = new ObservableCollection<StockTransfersBodyData>();
            // Seeds the trailing blank row that the save builders skip and the scan methods fill.
            _bodyDataSource.Add(_bodyData);
            _summaryData = new OpeningStockSummaryData();
            _summaryDataSource = new ObservableCollection<OpeningStockSummaryData>();
            _summaryDataSource.Add(_summaryData);
            beforeEditingList = new List<StockTransfersBodyData>();
            // Runs last. Any exception inside it is caught and shown there, so construction still
            // finishes when a lookup fails.
            AssignDataToComboBoxItemsSourceList();
        }
        /// <summary>
        /// Assigns the lookup lists in a fixed order. Branch, location, bin and product lists are
        /// set to new empty lists here. Master-data lists come from ListHelper by type.
        /// </summary>
        void AssignDataToComboBoxItemsSourceList()
        {
            // If one lookup throws, every assignment after it is skipped and the error is shown in
            // a dialog. The skipped fields keep their earlier value, which is null for the lists
            // declared without an initializer.
            try
            {
                CurrencyList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Currency);
                ExchangeRateTypeList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.ExchangeRateType);
                StorageBinList = new List<CommonMstData>();
                LocationList = new List<CommonMstData>();
                ToLocationList = new List<CommonMstData>();
                VoucherTypeList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.VoucherType);
                PriceListList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.PriceList);
                ExecutiveList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Executive);
                UnitList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Unit);
                SizeList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Size);
                ColorList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Color);
                BranchList = new List<CommonMstData>();
                // The destination branch list is the only branch list preloaded, through
                // GetTop50MastersFromDataBase with the PreLoad master type. BranchList starts
                // empty.
                ToBranchList = lh.GetTop50MastersFromDataBase(TalleTor.LandevelEnums.MstTypeId.Branch, TalleTor.LandevelEnums.MasterType.PreLoad);
                ProductList = new List<CommonMstData>();
                ToStorageBinList = new List<CommonMstData>();
                CostCentresList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.CostCentre);
                WSProductList = new List<CommonMstData>();
            }
            catch (Exception ex)
            {
                // Only the exception message reaches the user. The stack trace is not shown.
                BrivaVio.DataLibCustomMessageBox customMessageBox = new BrivaVio.DataLibCustomMessageBox(BrivaVio.MessageType.Error, ex.Message);
                customMessageBox.ShowDialog();
            }
        }
        /// <summary>
        /// Returns true only when the header date text is non-empty and all six selections are
        /// non-null with Id above 0. The six selections are branch, location and bin on the source
        /// side and on the destination side. The null checks run first because the Id checks would
        /// throw on a null selection.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Location != null && _headerData.ToBranch != null && _headerData.ToLocation != null && _headerData.StorageBin != null && _headerData.ToStorageBin != null)
            {
                // An Id of 0 or below counts as nothing selected, even when the selection object
                // exists.
                if (_headerData.Branch.Id > 0 && _headerData.Location.Id > 0 && _headerData.ToBranch.Id > 0 && _headerData.ToLocation.Id > 0 && _headerData.StorageBin.Id > 0 && _headerData.ToStorageBin.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns true when the source and destination bin Ids differ. Only bins are compared, so
        /// a transfer within the same branch and location between two different bins passes. Both
        /// bins are dereferenced, so call this only after DoHeaderTransactionValidation has
        /// returned true.
        /// </summary>
        public bool StorageBinValidation()
        {
            if (_headerData.StorageBin.Id!= _headerData.ToStorageBin.Id)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true when every row before the last has a product Id above 0 and a quantity
        /// above 0, and the last row is blank. Any incomplete earlier row returns false at once. A
        /// grid with only the blank row returns false, because that row never reaches either
        /// branch.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool status = false;
            // An empty grid falls through to the final return with status still false.
            if (_bodyDataSource.Count > 0)
            {
                int bodyProCnt = 0;
                foreach (StockTransfersBodyData row in _bodyDataSource)
                {
                    bodyProCnt++;
                    // bodyProCnt is 1-based, so this branch covers every row except the last. With
                    // 3 rows, rows 1 and 2 land here and row 3 goes to the else-if.
                    if (bodyProCnt < _bodyDataSource.Count)
                    {
                        if (row.Product.Id > 0 && row.Qty > 0 )
                        {
                            status = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if (_bodyDataSource.Count > 1 && bodyProCnt == _bodyDataSource.Count)
                    {
                        // The && binds tighter than ||, so the last row fails when it has a
                        // selected product or any quantity above 0. A last row holding only a
                        // quantity and no product still fails.
                        if (row.Product != null && row.Product.Id > 0 || row.Qty > 0)
                        {
                            return false;
                        }
                        else
                        {
                            status = true;
                        }
                    }
                }
                // Example: with one blank row, bodyProCnt becomes 1, which is not below Count 1,
                // and Count > 1 is false. Neither branch runs and false is returned.
                return status;
            }
            return status;
        }
        /// <summary>
        /// Returns one entry per product name whose quantity in this voucher would exceed the
        /// available stock at the source branch, location and bin. It also writes each row's
        /// Balance as a side effect, for display.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            List<NegativeBalancesData> negativeBalancesList = new List<NegativeBalancesData>();
            // When neither negative-stock option is on, the check is skipped and an empty list is
            // returned, which callers read as no shortage.
            if (LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock)
            {
                
                int i = 0;
                foreach (var item in _bodyDataSource)
                {
                    i++;
                    // i is 1-based, so the trailing blank row (i == Count) is never checked.
                    if (i < _bodyDataSource.Count)
                    {
                        // This is the stock currently available at the source side of the transfer
                        // for this row's product.
                        decimal balancesQty = item.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, item.Product);
                        decimal pendingRaisedQuantity = 0;
                        decimal totalQuantitySum =0;
                        // Barcode items under RMA are checked row by row. Otherwise all rows of
                        // the same product are summed, so splitting one product over several rows
                        // cannot hide a shortage.
                        if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(item.IsSerialNoProduct))
                        {
                            totalQuantitySum = item.Qty;
                            pendingRaisedQuantity = item.PendingRaisedQty;
                        }
                        else
                        {
                            // Example: product A appears in two rows with quantities 4 and 3, and
                            // its balance is 6. Both rows compare 6 against a total of 7, and A is
                            // reported once.
                            totalQuantitySum = _bodyDataSource.Where(x => x.Product.Id.Equals(item.Product.Id)).Sum(x => x.Qty); pendingRaisedQuantity = _bodyDataSource.Where(x => x.Product.Id.Equals(item.Product.Id)).Sum(x => x.PendingRaisedQty);
                        }
                        item.Balance = balancesQty;
                        // EditBinId is the source bin a saved voucher was loaded with. While that
                        // bin is still selected, the quantities loaded from the saved voucher
                        // (PendingRaisedQty) are added to the balance. Example: balance 2, loaded
                        // 5, now asking 6 gives 7 against 6, so there is no shortage.
                        if (_headerData.StorageBin != null && _headerData.StorageBin.Id == _headerData.EditBinId)
                        {
                            item.Balance = item.Balance + item.PendingRaisedQty;
                            balancesQty = balancesQty + pendingRaisedQuantity;
                        }
                        // Non-inventory rows are never reported. A negative balance is reported
                        // even when the requested quantity is 0.
                        if (!item.IsNonInventory && (balancesQty < 0 || balancesQty < totalQuantitySum))
                        {
                            // Duplicates are detected by product name, so a product in several
                            // rows gives one entry.
                            if (negativeBalancesList != null && negativeBalancesList.Where(x=>x.Product.Equals(item.Product.Name)).Count()==0)
                            {
                                NegativeBalancesData negativeBalancesData = new NegativeBalancesData();
                                negativeBalancesData.Product = item.Product.Name;
                                negativeBalancesData.Description = item.Product.Description;
                                negativeBalancesList.Add(negativeBalancesData);
                            }
                        }
                    }
                }     
            }
            return negativeBalancesList;
        }
        /// <summary>
        /// Builds the Header section that HeaderFillingValues reads back on load. Account,
        /// department, tax and similar ids are fixed at 0. DueDate and LRDate are always today's
        /// date in yyyy-MM-dd form. BinId is the source bin.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            // XAttribute rejects a null value, so RefBillNo, Remarks, Broker, Waybill, Vehicle and
            // Driver must be non-null strings, as ClearingTextFields sets them. VoucherType,
            // Executive, CostCentre, PriceList, Currency, ExchangeRateType and StorageBin must
            // also be selected, or the Id access throws.
            XElement TransactionXEle = new XElement("Header");
            XElement node1 = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", 0),
                new XAttribute("ContraAccountId", 0),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", string.Empty),
                new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", 0),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.Waybill),
                new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", _headerData.Driver),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
               );

            TransactionXEle.Add(node1);

            return TransactionXEle;
        }
        /// <summary>
        /// Builds the destination side of the transfer as a separate section with RNo 0.
        /// HeaderFillingValuesForToLocation reads it back into ToBranch, ToLocation and
        /// ToStorageBin.
        /// </summary>
        public XElement GetHeaderToLocationDataXElement()
        {
            XElement TransactionXEle = new XElement("ToLocationHeader");
            XElement node1 = new XElement("ToLocationHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", 0),
                new XAttribute("ToLocationId", _headerData.ToLocation.Id),
                new XAttribute("ToBranchId", _headerData.ToBranch.Id),
                new XAttribute("ToBinId", _headerData.ToStorageBin.Id)
               );
            TransactionXEle.Add(node1);
            return TransactionXEle;
        }
        /// <summary>
        /// Builds one ProductsData node per grid row except the trailing blank row. Rows are
        /// numbered from 1 in grid order, and that number is written back to each row's RNo.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement ProductsXEle = new XElement("Products");
            int rowCount = 0;
            foreach (var item in _bodyDataSource)
            {
                // rowCount counts emitted rows. With 4 rows, the loop emits rows 1 to 3 and the
                // check fails on the fourth.
                if (rowCount < _bodyDataSource.Count - 1)
                {
                    rowCount = rowCount + 1;
                    // A positive NewExchangeRate replaces each emitted row's own ExchangeRate
                    // permanently, not only in the XML. That rate is then saved in the BEDRate
                    // attribute.
                    if(_headerData.NewExchangeRate>0)
                    {
                        item.ExchangeRate = _headerData.NewExchangeRate;
                    }
                    // Storing RNo back on the row keeps the row number matching the RNo used in
                    // this section.
                    item.RNo = rowCount;
                    // Several attributes carry other row values under fixed names. AreaId, BeatId
                    // and RouteId hold the Brand, Category and SubCategory ids. Narration2 and
                    // Narration3 hold PartNo2 and ConsignmentNo. Net equals Gross.
                    // BodyFillingValues reads the same names back into the same properties.
                    XElement node1 = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rowCount),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", item.Product.Id),
                        new XAttribute("ContraAccountId", 0),
                        new XAttribute("UnitId", item.Unit.Id),
                        new XAttribute("Qty", item.Qty),
                        new XAttribute("CF", item.CF),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("MRP", item.MRP),
                        new XAttribute("MRPAmount", item.MRPAmount),
                        new XAttribute("Rate", item.Rate),
                        new XAttribute("Gross", item.Gross),
                        new XAttribute("DiscRate", 0.0),
                        new XAttribute("Disc", 0.0),
                        new XAttribute("AddlDiscRate", 0.0),
                        new XAttribute("AddlDisc", 0.0),
                        new XAttribute("GrossMinusDisc", 0.0),
                        new XAttribute("AssVal", 0.0),
                        new XAttribute("ServiceTaxRate", 0.0),
                        new XAttribute("ServiceTax", 0.0),
                        new XAttribute("BEDRate", item.ExchangeRate),
                        new XAttribute("BED", 0.0),
                        new XAttribute("EdCessRate", 0.0),
                        new XAttribute("EdCess", 0.0),
                        new XAttribute("SHEdCessRate", 0.0),
                        new XAttribute("SHEdCess", 0.0),
                        new XAttribute("CSTRate", 0.0),
                        new XAttribute("CST", 0.0),
                        new XAttribute("VATRate", 0.0),
                        new XAttribute("VAT", 0.0),
                        new XAttribute("Net", item.Gross),
                        new XAttribute("ExecutiveId", item.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", item.CostCentre.Id),
                        new XAttribute("BinId", 0),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AreaId", item.Brand.Id),
                        new XAttribute("BeatId", item.Category.Id),
                        new XAttribute("RouteId", item.SubCategory.Id),
                        new XAttribute("LocationId", 0),
                        new XAttribute("AgentId", 0),
                        new XAttribute("TransporterId", 0),
                        new XAttribute("LineInfo",item.LineInfo),
                        new XAttribute("SizeId", item.Size.Id),
                        new XAttribute("ColorId", item.Color.Id),
                        new XAttribute("DueDate", DateTime.Now),
                        new XAttribute("Narration1", item.Narration1),
                        new XAttribute("Narration2",item.PartNo2),
                        new XAttribute("Narration3", item.ConsignmentNo),
                        new XAttribute("Narration4", item.Narration4),
                        new XAttribute("Narration5", item.Narration5),
                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", 0M),
                        new XAttribute("CustomsDuty", 0M),
                        new XAttribute("AddlDutyRate", 0M),
                        new XAttribute("AddlDuty", 0M),
                        new XAttribute("TypeId", item.Type.Id),
                        new XAttribute("SubTypeId", item.SubType.Id),
                        new XAttribute("StyleId", item.Style.Id),
                        new XAttribute("VariantId", item.Variant.Id),
                        new XAttribute("MarginRate", item.MarginPercentage),
                        new XAttribute("SDiscRate", item.SaleDiscPercentage),
                        new XAttribute("RackId", item.Rack.Id),
                        new XAttribute("StyleNo",item.StyleNo),
                        new XAttribute("UPLUG", item.UPLUG)
                        );
                    ProductsXEle.Add(node1);
                }
            }

            return ProductsXEle;
        }
        /// <summary>
        /// Builds two stock ledger entries per emitted row. The first is an outflow at the source
        /// branch, location and bin, and the second is an inflow of the same base quantity and
        /// gross at the destination. Row numbers match those in the Products section.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWise()
        {
            XElement ledgerXEle = new XElement("StockLedger");
            int rowCount = 0;
            foreach (var item in _bodyDataSource)
            {
                if (rowCount < _bodyDataSource.Count - 1)
                {
                    rowCount = rowCount + 1;

                    // The source entry leaves the input quantity and value at 0 and puts QtyInBase
                    // and Gross in the output position.
                    XElement node1 = GetStockLedgerDataXElement(_menuItemId, _transId, rowCount, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id,
                        item.Product.Id, 0, 0, item.QtyInBase, item.Gross, item.Size.Id, item.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);

                    // The destination entry mirrors the source entry: QtyInBase and Gross go in
                    // the input position and the outputs are 0.
                    XElement node2 = GetStockLedgerDataXElement(_menuItemId, _transId, rowCount, _headerData.DateAsString, _headerData.ToBranch.Id, _headerData.ToLocation.Id,
                        item.Product.Id, item.QtyInBase, item.Gross, 0, 0, item.Size.Id, item.Color.Id, _headerData.ToStorageBin.Id, item.CostCentre.Id, string.Empty, 0);

                    ledgerXEle.Add(node1, node2);
                }
            }

            return ledgerXEle;
        }
        /// <summary>
        /// Returns a StockLedgerData element when CheckProductIsInventoryOrNonInventory gives 0 for
        /// the product. For any other result it returns an empty NonInventoryData element, so
        /// callers always get an element to add.
        /// </summary>
        public XElement GetStockLedgerDataXElement(int menuItemId, long transId, int rno, string dateAsString, long branchId, long locationId, long productId, decimal inputQty, decimal inputValue, decimal outputQty, decimal outputValue, long sizeId, long colorId, long bindId, long batchId, string serialNo, int TabId)
        {
            // A new ListHelper is created on each call, so each ledger entry makes its own product
            // check, which is two checks per transferred row.
            int checVal = new ListHelper().CheckProductIsInventoryOrNonInventory(productId);
            if (checVal == 0)
            {    
                XElement stockLedgerXEle = new XElement("StockLedgerData",
                       new XAttribute("MenuItemId", menuItemId),
                       new XAttribute("TransId", transId),
                       new XAttribute("RNo", rno),
                       new XAttribute("Date", dateAsString),
                       new XAttribute("BranchId", branchId),
                       new XAttribute("LocationId", locationId),
                       new XAttribute("ProductId", productId),
                       new XAttribute("InputQty", inputQty),
                       new XAttribute("InputValue", inputValue),
                       new XAttribute("OutputQty", outputQty),
                       new XAttribute("OutputValue", outputValue),
                       new XAttribute("SizeId", sizeId),
                       new XAttribute("ColorId", colorId),
                       new XAttribute("BinId", bindId),
                       new XAttribute("BatchId", _headerData.CostCentre.Id),
                       new XAttribute("SerialNo", serialNo),
                       new XAttribute("TabId", TabId)
                       );

                return stockLedgerXEle;
            }
            else
            {
                // The placeholder element has no attributes and is still added to the StockLedger
                // section alongside real entries.
                return new XElement("NonInventoryData");
            }
        }
        /// <summary>
        /// Builds two valuation entries per emitted row through VoucherDataHelper: an outgoing
        /// entry at the source bin and an incoming entry at the destination bin. Each entry carries
        /// the header currency and exchange rate.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWise()
        {
            XElement StockValuationXEle = new XElement("StockValuation");
            int rowCount = 0;
            foreach (var item in _bodyDataSource)
            {
                if (rowCount < _bodyDataSource.Count - 1)
                {
                    rowCount = rowCount + 1;

                    // The source entry leaves the first three value slots at 0 and fills the next
                    // three with QtyInBase, Gross and Gross times the header exchange rate.
                    // Example: 10 units, gross 500 and rate 2 give 10, 500 and 1000.
                    XElement node1 = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, rowCount, _headerData.DateAsString, _headerData.StorageBin.Id, item.Product.Id,
                                                                                         0, 0, 0, item.QtyInBase, item.Gross, (item.Gross * _headerData.ExchangeRate), _headerData.Currency.Id, _headerData.ExchangeRate, 0);

                    // The destination entry puts the same three values in the first slots and
                    // zeros in the next three, mirroring the source entry.
                    XElement node2 = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, rowCount, _headerData.DateAsString, _headerData.ToStorageBin.Id, item.Product.Id,
                                                                                         item.QtyInBase, item.Gross, (item.Gross * _headerData.ExchangeRate), 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);

                    StockValuationXEle.Add(node1, node2);
                }
            }
            
            return StockValuationXEle;
        }
        /// <summary>
        /// Returns a VoucherDocuments section with at most one VoucherDocumentsData node holding
        /// all three attachment slots as paths relative to the application base directory.
        /// </summary>
        public XElement GetDocumentAttachmentsDataXElement()
        {
            XElement documentAttachmentsXEle = new XElement("VoucherDocuments");
            // When all three paths are empty, the section is returned with no child node.
            if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1) || !string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2) || !string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
            {
                string LocalDrive = AppDomain.CurrentDomain.BaseDirectory;
                string path1 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1))
                {
                    // The first BaseDirectory.Length characters are removed without checking what
                    // they are, so a path must start with the base directory. Example: base
                    // C:\App\ and path C:\App\Documents\a.pdf give Documents\a.pdf. A path shorter
                    // than the base directory makes Remove throw.
                    path1 = _documentAttachmentsData.DocumentPath1.Remove(0, LocalDrive.Length);
                }
                string path2 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2))
                {
                    path2 = _documentAttachmentsData.DocumentPath2.Remove(0, LocalDrive.Length);
                }
                string path3 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
                {
                    path3 = _documentAttachmentsData.DocumentPath3.Remove(0, LocalDrive.Length);
                }

                // Only paths are saved. The photo attributes are always empty strings.
                XElement attachmentXEle = new XElement("VoucherDocumentsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("DocumentPath1", path1),
                        new XAttribute("DocumentPhoto1", ""),
                        new XAttribute("DocumentPath2", path2),
                        new XAttribute("DocumentPhoto2", ""),
                        new XAttribute("DocumentPath3", path3),
                        new XAttribute("DocumentPhoto3", "")
                        );
                documentAttachmentsXEle.Add(attachmentXEle);

            }

            return documentAttachmentsXEle;
        }
        /// <summary>
        /// Builds one MultiCurrencyBodyData node per row except the trailing blank row. Only
        /// GrossInCC carries a value, and every other converted amount is 0.
        /// </summary>
        public XElement GetMultiCurrencyBodyDataXElement()
        {
            XElement MultiCurrencyBodyXEle = new XElement("MultiCurrencyBody");
            int bodyProCnt = 0;
            foreach (StockTransfersBodyData item in _bodyDataSource)
            {
                bodyProCnt = bodyProCnt + 1;
                // bodyProCnt is 1-based, so RNo here matches the RNo of the same row in the
                // Products section.
                if (bodyProCnt < _bodyDataSource.Count)
                {
                    XElement node1 = new XElement("MultiCurrencyBodyData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", bodyProCnt),
                        new XAttribute("GrossMinusDiscInCC", 0M),
                        new XAttribute("AssValInCC", 0M),
                        new XAttribute("GrossInCC", item.GrossInCC),
                        new XAttribute("DiscInCC", 0M),
                        new XAttribute("VATInCC", 0M),
                        new XAttribute("NetInCC", 0M)
                        );
                    MultiCurrencyBodyXEle.Add(node1);
                }
            }

            return MultiCurrencyBodyXEle;
        }
        /// <summary>
        /// Builds destination-side barcode entries for rows whose product is a barcode type. Unlike
        /// the other body builders, the loop has no Count - 1 limit, so RNo and RefRowNo simply
        /// count every grid row and equal the row's position. Each entry uses LineInfo as the
        /// barcode and the destination branch, location and bin.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForToBranch()
        {
            XElement node1 = new XElement("ProductsBarcode");
            int rowCount = 0;
            foreach (var item in _bodyDataSource)
            {
                rowCount = rowCount + 1;
                // The barcode type is read from the product's master data, not from the row, with
                // one lookup per row.
                MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                {
                    XElement node2 = new XElement("ProductsBarcodeData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rowCount),
                        new XAttribute("RefRowNo", rowCount),
                        new XAttribute("Barcode", item.LineInfo),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", item.Product.Id),
                        new XAttribute("BatchId", 0),
                        new XAttribute("ColorId", 0),
                        new XAttribute("SizeId", 0),
                        new XAttribute("BrandId", 0),
                        new XAttribute("CategoryId", 0),
                        new XAttribute("SubCategoryId", 0),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("Qty", item.Qty),
                        new XAttribute("Rate", item.Rate),
                        new XAttribute("Margin", 0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("SalesRate", 0),
                        new XAttribute("SDiscRate", 0),
                        new XAttribute("DiscRate", 0),
                        new XAttribute("AddlCommissionRate", 0),
                        new XAttribute("PartNo2", string.Empty),
                         new XAttribute("BranchId", _headerData.ToBranch.Id),
                        new XAttribute("LocationId", _headerData.ToLocation.Id),
                        new XAttribute("BinId", _headerData.ToStorageBin.Id)
                        );
                    node1.Add(node2);
                }
            }
            return node1;
        }
        /// <summary>
        /// Builds two accounting barcode entries per barcode row: one at the source branch,
        /// location and bin, and one at the destination. The only difference between them is the
        /// argument position that carries item.Qty.
        /// </summary>
        public XElement GetAccountingBarcodesDataXElementRowWise()
        {
            VoucherDataHelper voucherDataHelper = new VoucherDataHelper();
            XElement AccountingBarcodesXEle = new XElement("AccountingBarcodes");
            int bodyProCnt = 0;
            int bodyBarcode = 0;
            foreach (var item in _bodyDataSource)
            {
                // bodyProCnt is raised once per row and never passes Count inside the loop, so
                // this test admits every row. Rows are filtered only by the LineInfo and
                // barcode-type check below.
                if (bodyProCnt < _bodyDataSource.Count)
                {
                    bodyProCnt = bodyProCnt + 1;
                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                    if (!string.IsNullOrEmpty(item.LineInfo)&& bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                    {
                        // bodyBarcode counts only emitted barcode rows, while bodyProCnt counts
                        // all rows. Example: rows barcode, plain, barcode get barcode numbers 1
                        // and 2 with row numbers 1 and 3.
                        bodyBarcode = bodyBarcode + 1;
                        // In the source entry item.Qty is the third of the three quantity
                        // arguments, after two zeros.
                        XElement node1 = voucherDataHelper.GetAccountingBarcodesXelementData(_menuItemId, _transId, bodyBarcode, bodyProCnt, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, item.LineInfo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id,
                                       0, 0, item.Qty, item.Rate, item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate,
                                        _headerData.Currency.Id, item.ExchangeRate, item.ExpiryDateAsString, item.MRP,
                                         item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, item.UPLUG, item.SchemeQty, item.SchemeDiscRate
                                       );
                        AccountingBarcodesXEle.Add(node1);
                        // In the destination entry item.Qty moves to the second quantity argument,
                        // between zeros.
                        XElement node2 = voucherDataHelper.GetAccountingBarcodesXelementData(_menuItemId, _transId, bodyBarcode, bodyProCnt, _headerData.ToBranch.Id, _headerData.ToLocation.Id, _headerData.ToStorageBin.Id, item.LineInfo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id,
                                      0, item.Qty, 0, item.Rate, item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate,
                                       _headerData.Currency.Id, item.ExchangeRate, item.ExpiryDateAsString, item.MRP,
                                        item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, item.UPLUG, item.SchemeQty, item.SchemeDiscRate);
                        AccountingBarcodesXEle.Add(node2);
                    }
                }
            }
            return AccountingBarcodesXEle;
        }
        /// <summary>
        /// Delegates unchanged to FillingValuesForServer.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {

            FillingValuesForServer(editedDataXEle, requiredClear, editMode);

        }
        /// <summary>
        /// Walks two levels below the given root and dispatches each grandchild by name.
        /// requiredClear false skips both header sections and appends rows after the existing ones
        /// instead of replacing them. editMode keeps the saved TransId and Date. Otherwise the
        /// voucher is loaded as a new one.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (var element in editedDataXEle.Elements())
            {
                foreach (var item in element.Elements())
                {
                    // Order among grandchildren matters. BodyFillingValues computes GrossInCC from
                    // the header exchange rate, so a Header placed after Products leaves the rows
                    // converted at the previous rate.
                    if (item.Name.ToString() == "Header")
                    {
                        if (requiredClear == true)
                        {
                            HeaderFillingValues(item, editMode);
                        }
                    }
                    else if (item.Name.ToString() == "ToLocationHeader")
                    {
                        if (requiredClear == true)
                        {
                            HeaderFillingValuesForToLocation(item, editMode);
                        }
                    }
                    else if (item.Name.ToString() == "Products")
                    {
                        // The footer is recomputed after each Products section, because
                        // BodyFillingValues does not update it itself.
                        BodyFillingValues(item, requiredClear);
                        UpdateFooterData();
                    }
                    else if (item.Name.ToString() == "VoucherDocuments")
                    {
                        // Clearing first makes sure a slot that is empty in the loaded voucher
                        // does not keep a path from the previous one.
                        DocumentAttachmentClearProcess();
                        DocumentAttachmentFillingProcess(item);
                    }
                }
            }
        }
        /// <summary>
        /// Resets all twelve path fields of the three attachment slots to empty strings. The empty
        /// state is what GetDocumentAttachmentsDataXElement tests for.
        /// </summary>
        private void DocumentAttachmentClearProcess()
        {
            _documentAttachmentsData.DocumentPath1 = string.Empty;
            _documentAttachmentsData.DocumentPath2 = string.Empty;
            _documentAttachmentsData.DocumentPath3 = string.Empty;
            _documentAttachmentsData.DestinationPath1 = string.Empty;
            _documentAttachmentsData.DestinationPath2 = string.Empty;
            _documentAttachmentsData.DestinationPath3 = string.Empty;
            _documentAttachmentsData.ImagePath1 = string.Empty;
            _documentAttachmentsData.ImagePath2 = string.Empty;
            _documentAttachmentsData.ImagePath3 = string.Empty;
            _documentAttachmentsData.DocPath1 = string.Empty;
            _documentAttachmentsData.DocPath2 = string.Empty;
            _documentAttachmentsData.DocPath3 = string.Empty;
        }
        /// <summary>
        /// Reverses GetDocumentAttachmentsDataXElement. Each stored relative path is turned back
        /// into an absolute DocumentPath under the base directory, and DocPath gets a shorter form.
        /// All three DocumentPath attributes must be present, or the Value access throws.
        /// </summary>
        private void DocumentAttachmentFillingProcess(XElement XEle)
        {
            foreach (XElement attachmentele in XEle.Elements())
            {
               
                string LocalDrive = AppDomain.CurrentDomain.BaseDirectory;
                DirectoryInfo dirInfo = new DirectoryInfo(LocalDrive);
                // The application base directory is created if it is missing, so the absolute
                // paths built below point into an existing folder.
                if (!dirInfo.Exists) dirInfo.Create();       
                if (!string.IsNullOrEmpty(attachmentele.Attribute("DocumentPath1").Value))
                {
                    _documentAttachmentsData.DocPath1 = attachmentele.Attribute("DocumentPath1").Value;
                    // Documents\ is 10 characters, and the first 10 are removed whenever that text
                    // occurs anywhere in the path. Example: Documents\a.pdf becomes a.pdf. The
                    // removal assumes the text is at the start.
                    if (_documentAttachmentsData.DocPath1.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath1 = _documentAttachmentsData.DocPath1.Remove(0, 10);
                    // The base directory string is prepended as is, with no separator added.
                    // BaseDirectory normally ends with one, matching how the prefix was removed on
                    // save.
                    _documentAttachmentsData.DocumentPath1 = LocalDrive + attachmentele.Attribute("DocumentPath1").Value;
                }
                if (!string.IsNullOrEmpty(attachmentele.Attribute("DocumentPath2").Value))
                {
                    _documentAttachmentsData.DocPath2 = attachmentele.Attribute("DocumentPath2").Value;
                    if (_documentAttachmentsData.DocPath2.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath2 = _documentAttachmentsData.DocPath2.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath2 = LocalDrive + attachmentele.Attribute("DocumentPath2").Value;
                }
                if (!string.IsNullOrEmpty(attachmentele.Attribute("DocumentPath3").Value))
                {
                    _documentAttachmentsData.DocPath3 = attachmentele.Attribute("DocumentPath3").Value;
                    if (_documentAttachmentsData.DocPath3.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath3 = _documentAttachmentsData.DocPath3.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath3 = LocalDrive + attachmentele.Attribute("DocumentPath3").Value;
                }
            }
        }
        /// <summary>
        /// Loads the Header section into _headerData. Selections come from the ids through
        /// ListHelper lookups. CurrencyId, ExchangeRateTypeId, ExchangeRate, RefBillNo, RefBillDate
        /// and Remarks are read without a presence check, so a Header missing any of them throws.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerele in headerXEle.Elements())
            {
                // Edit mode reopens the saved voucher under its TransId and date. TransId and Date
                // must then be present.
                if (editMode == true)
                {
                    _transId = Convert.ToInt64(headerele.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerele.Attribute("Date").Value);

                }
                else
                {
                    // Outside edit mode the loaded data becomes a new voucher: TransId 0 and
                    // today's date, so saving it creates a new voucher.
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                if (headerele.Attribute("BranchId") != null)
                {
                    // The branch is fetched from the database by id and then checked against
                    // BranchList, which AssignDataToComboBoxItemsSourceList leaves empty.
                    _headerData.Branch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerele.Attribute("BranchId").Value), BranchList);
                }
                if (headerele.Attribute("LocationId") != null)
                {
                    _headerData.Location = lh.GetCommonMstDataByGivenList(headerele.Attribute("LocationId").Value, LocationList);
                }
                if (headerele.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstDataByGivenList(headerele.Attribute("BinId").Value, StorageBinList);
                    // EditBinId remembers the source bin as loaded. The negative stock check and
                    // the scan balance updates add the loaded quantities back only while the
                    // selected source bin still equals it.
                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }
                if (headerele.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = headerele.Attribute("TransactedUser").Value;
                }
                if (headerele.Attribute("PriceListId") != null)
                {
                    _headerData.PriceList = lh.GetCommonMstDataByGivenList(headerele.Attribute("PriceListId").Value, PriceListList);
                }
                if (headerele.Attribute("VoucherTypeId") != null)
                {
                    _headerData.VoucherType = lh.GetCommonMstDataByGivenList(headerele.Attribute("VoucherTypeId").Value, VoucherTypeList);
                }
                // The exchange rate is restored before any Products section is read, and
                // BodyFillingValues converts every row's gross with it.
                _headerData.Currency = lh.GetMstNamefromDBifnotexistinLogsession(headerele.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetMstNamefromDBifnotexistinLogsession(headerele.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(headerele.Attribute("ExchangeRate").Value);
                if (headerele.Attribute("ExecutiveId") != null)
                {
                    _headerData.Executive = lh.GetCommonMstDataByGivenList(headerele.Attribute("ExecutiveId").Value, ExecutiveList);
                }
                if (headerele.Attribute("CostCentreId") != null)
                    _headerData.CostCentre = lh.GetMstNamefromDBifnotexistinLogsession(headerele.Attribute("CostCentreId").Value);
                _headerData.RefBillNo = headerele.Attribute("RefBillNo").Value;
                // Convert.ToDateTime parses with the current culture, so the saved date text must
                // be in a form that culture accepts.
                _headerData.RefBillDate = Convert.ToDateTime(headerele.Attribute("RefBillDate").Value);
                if (headerele.Attribute("Broker") != null)
                {
                    _headerData.Broker = headerele.Attribute("Broker").Value;
                }
                if (headerele.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = headerele.Attribute("Waybill").Value;
                }
                if (headerele.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = headerele.Attribute("Vehicle").Value;
                }
                if (headerele.Attribute("Driver") != null)
                {
                    _headerData.Driver = headerele.Attribute("Driver").Value;
                }
                _headerData.Remarks = headerele.Attribute("Remarks").Value;

            }
        }
        /// <summary>
        /// Restores the destination selections from the ToLocationHeader section. It also sets
        /// _transId by the same editMode rule as HeaderFillingValues, so both header sections
        /// agree.
        /// </summary>
        private void HeaderFillingValuesForToLocation(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerele in headerXEle.Elements())
            {
                if (editMode == true)
                {
                    // TransId must be present in edit mode, or the Value access throws.
                    _transId = Convert.ToInt64(headerele.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }
                if (headerele.Attribute("ToBranchId") != null)
                {
                    _headerData.ToBranch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerele.Attribute("ToBranchId").Value), ToBranchList);
                }
                if (headerele.Attribute("ToLocationId") != null)
                {
                    _headerData.ToLocation = lh.GetCommonMstDataByGivenList(headerele.Attribute("ToLocationId").Value, ToLocationList);
                }
                if (headerele.Attribute("ToBinId") != null)
                {
                    _headerData.ToStorageBin = lh.GetCommonMstDataByGivenList(headerele.Attribute("ToBinId").Value, ToStorageBinList);
                }
            }
        }
        /// <summary>
        /// Rebuilds grid rows from ProductsData nodes and leaves the grid ending in a fresh blank
        /// row. Each loaded row records its quantity, consignment number and ratios as loaded, for
        /// later comparison.
        /// </summary>
        private void BodyFillingValues(XElement productsXEle, bool clearingRequired)
        {
            if (clearingRequired == true)
            {
                // Replacing: all rows, including the blank one, are removed.
                _bodyDataSource.Clear();
            }
            else
            {
                // Appending: only the trailing blank row is removed, so loaded rows follow the
                // existing ones directly. On an empty grid RemoveAt throws
                // ArgumentOutOfRangeException.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach (XElement element in productsXEle.Elements())
            {
                if (element.Name.ToString() == "ProductsData")
                {
                    StockTransfersBodyData item = new StockTransfersBodyData(this);
                    // The product comes from the database by id, and its group name is read from
                    // the parent item right after.
                    item.Product = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("ProductId").Value);
                    item.ProductGroup= lh.GetProductMstItemMstDataById(item.Product.ParentId).BaseData.Name;
                    // A row whose ProductsGroupMstType is already set gets a fresh group entry.
                    // ProductGroupList gains that group only if no entry with the same Id exists,
                    // so it keeps one entry per group.
                    if (item.ProductsGroupMstType != null)
                    {

                        MstType mstTypeData = new MstType();
                        mstTypeData.Id = item.Product.ParentId;
                        mstTypeData.Name = item.Product.Group.Name;
                        List<MstType> tempData = new List<MstType>();
                        tempData = ProductGroupList.Where(x => x.Id.Equals(mstTypeData.Id)).ToList();
                        if (tempData != null && tempData.Count == 0)
                        {
                            ProductGroupList.Add(mstTypeData);
                        }
                        item.ProductsGroupMstType = mstTypeData;
                    }
                    // AreaId, BeatId and RouteId are read back into Brand, Category and
                    // SubCategory, mirroring how GetProductsDataXElementRowWise writes them.
                    if (element.Attribute("AreaId") != null)
                        item.Brand = lh.GetMstNamefromDBifnotexistinLogsession(element.Attribute("AreaId").Value);
                    if (element.Attribute("BeatId") != null)
                        item.Category = lh.GetMstNamefromDBifnotexistinLogsession(element.Attribute("BeatId").Value);
                    if (element.Attribute("RouteId") != null)
                        item.SubCategory = lh.GetMstNamefromDBifnotexistinLogsession(element.Attribute("RouteId").Value);
                    if (element.Attribute("TypeId") != null)
                        item.Type = lh.GetMstNamefromDBifnotexistinLogsession(element.Attribute("TypeId").Value);
                    if (element.Attribute("SubTypeId") != null)
                        item.SubType = lh.GetMstNamefromDBifnotexistinLogsession(element.Attribute("SubTypeId").Value);
                    if (element.Attribute("StyleId") != null)
                        item.Style = lh.GetMstNamefromDBifnotexistinLogsession(element.Attribute("StyleId").Value);
                    if (element.Attribute("VariantId") != null)
                        item.Variant = lh.GetMstNamefromDBifnotexistinLogsession(element.Attribute("VariantId").Value);
                    if (element.Attribute("MarginRate") != null)
                        item.MarginPercentage = Convert.ToDecimal(element.Attribute("MarginRate").Value);
                    if (element.Attribute("SDiscRate") != null)
                        item.SaleDiscPercentage = Convert.ToDecimal(element.Attribute("SDiscRate").Value);
                    // ColorId, SizeId, UnitId, CF, Qty, RNo, Rate, Gross, ExecutiveId and LineInfo
                    // are read without a presence check. A node missing any of them throws.
                    item.Color = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("ColorId").Value);
                    if (element.Attribute("Narration3") != null)
                    {
                        item.ConsignmentNo = Convert.ToString(element.Attribute("Narration3").Value);
                    }
                    // The loaded consignment number is kept as OldConsignmentNo. The barcode
                    // attribute builders emit a row only when the current value differs from it.
                    item.OldConsignmentNo = item.ConsignmentNo;
                    if (element.Attribute("Narration2") != null)
                    {
                        item.PartNo2 = Convert.ToString(element.Attribute("Narration2").Value);
                    }
                    item.Size = lh.GetMstNamefromDBifnotexistinLogsession(element.Attribute("SizeId").Value);
                    item.Unit = lh.GetMstNamefromDBifnotexistinLogsession(element.Attribute("UnitId").Value);
                    item.CF = Convert.ToDecimal(element.Attribute("CF").Value);
                    item.Qty = Convert.ToDecimal(element.Attribute("Qty").Value);
                    item.RNo = Convert.ToInt32(element.Attribute("RNo").Value);
                    // The base quantity is recomputed rather than read. Example: Qty 3 with
                    // conversion factor 12 gives 36.
                    item.QtyInBase = item.Qty * item.CF;
                    item.Rate = Convert.ToDecimal(element.Attribute("Rate").Value);
                    if (element.Attribute("MRP") != null)
                    {
                        item.MRP = Convert.ToDecimal(element.Attribute("MRP").Value);
                    }
                    item.Gross = Convert.ToDecimal(element.Attribute("Gross").Value);
                    // Uses the header rate as set so far. Example: gross 250 at rate 4 gives 1000.
                    item.GrossInCC = item.Gross * _headerData.ExchangeRate;
                    item.Executive = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("ExecutiveId").Value);
                    item.LineInfo = element.Attribute("LineInfo").Value;
                    if (element.Attribute("Narration1") != null)
                        item.Narration1 = element.Attribute("Narration1").Value;
                    if (element.Attribute("Narration4") != null)
                        item.Narration4 = element.Attribute("Narration4").Value;
                    if (element.Attribute("Narration5") != null)
                        item.Narration5 = element.Attribute("Narration5").Value;
                    if (element.Attribute("CostCentreId") != null)
                    {
                        CommonMstData commonMstData = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("CostCentreId").Value);
                        // The cost centre is fetched by id and then checked against
                        // CostCentresList.
                        item.CostCentre = lh.ValidateWithGivenIdAndList(commonMstData, CostCentresList);
                    }
                    // Under RMA, the first grandchild of the row node (its first variant record)
                    // overrides the variant attributes read above and resets the Old values used
                    // for change detection.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (element.HasElements)
                        {
                            foreach (XElement variant in element.Elements().Elements())
                            {
                                if (variant.Attribute("ColorId") != null)
                                    item.Color = lh.GetMstNamefromDBifnotexistinLogsession(variant.Attribute("ColorId").Value);
                                if (variant.Attribute("SizeId") != null)
                                    item.Size = lh.GetMstNamefromDBifnotexistinLogsession(variant.Attribute("SizeId").Value);
                                if (variant.Attribute("BrandId") != null)
                                    item.Brand = lh.GetMstNamefromDBifnotexistinLogsession(variant.Attribute("BrandId").Value);
                                if (variant.Attribute("CategoryId") != null)
                                    item.Category = lh.GetMstNamefromDBifnotexistinLogsession(variant.Attribute("CategoryId").Value);
                                if (variant.Attribute("SubCategoryId") != null)
                                    item.SubCategory = lh.GetMstNamefromDBifnotexistinLogsession(variant.Attribute("SubCategoryId").Value);
                                if (variant.Attribute("ConsignmentNo") != null)
                                    item.ConsignmentNo = variant.Attribute("ConsignmentNo").Value;
                                item.OldConsignmentNo = item.ConsignmentNo;
                                if (variant.Attribute("PartNo2") != null)
                                    item.PartNo2 = variant.Attribute("PartNo2").Value;
                                if (variant.Attribute("PRate") != null)
                                {
                                    item.PRate = Convert.ToDecimal(variant.Attribute("PRate").Value);
                                }
                                if (variant.Attribute("SalesRate") != null)
                                {
                                    item.SalesRate = Convert.ToDecimal(variant.Attribute("SalesRate").Value);
                                }
                                if (variant.Attribute("RatioWithVAT") != null)
                                {
                                    item.RatioWithVAT = Convert.ToDecimal(variant.Attribute("RatioWithVAT").Value);
                                }
                                if (variant.Attribute("RatioWithoutVAT") != null)
                                {
                                    item.RatioWithoutVAT = Convert.ToDecimal(variant.Attribute("RatioWithoutVAT").Value);
                                }
                                item.OldRWVAT = item.RatioWithVAT;
                                item.OldRWOVAT = item.RatioWithoutVAT;
                                if (variant.Attribute("CurrencyId") != null)
                                    item.Currency = lh.GetMstNamefromDBifnotexistinLogsession(variant.Attribute("CurrencyId").Value);
                                if (variant.Attribute("ExchangeRate") != null)
                                {
                                    item.ExchangeRate = Convert.ToDecimal(variant.Attribute("ExchangeRate").Value);
                                }
                                if (variant.Attribute("ExpiryDate") != null)
                                    item.ExpiryDate = Convert.ToDateTime(variant.Attribute("ExpiryDate").Value);
                                if (variant.Attribute("RackId") != null)
                                    item.Rack = lh.GetMstNamefromDBifnotexistinLogsession(variant.Attribute("RackId").Value);
                                if (variant.Attribute("StyleNo") != null)
                                    item.StyleNo = variant.Attribute("StyleNo").Value;
                                if (variant.Attribute("UPLUG") != null)
                                    item.UPLUG = Convert.ToInt32(variant.Attribute("UPLUG").Value);
                                if (variant.Attribute("SchemeQty") != null)
                                    item.SchemeQty = Convert.ToDecimal(variant.Attribute("SchemeQty").Value);
                                if (variant.Attribute("SchemeDiscRate") != null)
                                    item.SchemeDiscRate = Convert.ToDecimal(variant.Attribute("SchemeDiscRate").Value);
                                // Only the first variant record is used. Any later ones are
                                // ignored.
                                break;
                            }
                        }
                    }
                    // PendingRaisedQty records the quantity this voucher already held when loaded.
                    // The balance checks add it back, and in edit mode the scan methods add it to
                    // the allowed quantity.
                    item.PendingRaisedQty = item.Qty;
                    _bodyDataSource.Add(item);
                }
            }
            // Restores the trailing blank row after the loaded rows.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Appends a new blank row that starts with the header's current Executive and CostCentre
        /// objects. Every add path that fills the last row calls this, to keep a blank row at the
        /// end.
        /// </summary>
        private void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            StockTransfersBodyData _bodyData = new StockTransfersBodyData(this);
            _bodyData.Executive = _headerData.Executive;
            _bodyData.CostCentre = _headerData.CostCentre;
            _bodyDataSource.Add(_bodyData);
        }
        /// <summary>
        /// Appends a blank row carrying only the header executive. It neither checks for an
        /// existing blank row nor copies the cost centre, and it throws when the header has no
        /// executive.
        /// </summary>
        public void DependencyDataBindingProcess()
        {
            StockTransfersBodyData _bodyData = new StockTransfersBodyData(this);
            var executiveData = _headerData.Executive;
            _bodyData.Executive = executiveData;
            _bodyData.Executive.Name = executiveData.Name;
            _bodyDataSource.Add(_bodyData);
        }
        /// <summary>
        /// Empties the grid but keeps the trailing blank row, so the builders and validation still
        /// see the grid shape they expect.
        /// </summary>
        public void ClearingProductsBodyValues()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Sums quantity, weights, gross and converted gross over every row, including the trailing
        /// one, and writes the totals to the single footer row.
        /// </summary>
        public void UpdateFooterData()
        {
            _summaryData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _summaryData.UnitWeight = _bodyDataSource.Sum(x => x.UnitWeight);
            _summaryData.TotalWeight = _bodyDataSource.Sum(x => x.TotalWeight);
            _summaryData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _summaryData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
        }
        /// <summary>
        /// Prepares the header for a new voucher. Text fields become empty strings rather than
        /// null, because the header XML cannot hold null attributes. Voucher numbering and import
        /// flag are reset, and the six selections return to their configured defaults. Rows, date,
        /// currency and rate are left unchanged.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;
            DocumentAttachmentClearProcess();
            _headerData.VoucherSeries = string.Empty;
            _headerData.VoucherNo = 0;
            _headerData.Import = 0;
            _headerData.Branch = null;
            // A configured default counts only when it exists and has Id above 0. Otherwise the
            // selection stays null, and DoHeaderTransactionValidation then fails.
            if (_headerData.FromBranchForConfiguration != null && _headerData.FromBranchForConfiguration.Id > 0)
                _headerData.Branch = _headerData.FromBranchForConfiguration;
            _headerData.Location = null;
            if (_headerData.FromLocationForConfiguration != null && _headerData.FromLocationForConfiguration.Id > 0)
                _headerData.Location = _headerData.FromLocationForConfiguration;
            _headerData.StorageBin = null;
            if ( _headerData.FromStorageBinForConfiguration != null && _headerData.FromStorageBinForConfiguration.Id > 0)
                _headerData.StorageBin = _headerData.FromStorageBinForConfiguration;
            _headerData.ToBranch = null;
            if (_headerData.ToBranchForConfiguration != null && _headerData.ToBranchForConfiguration.Id > 0)
                _headerData.ToBranch = _headerData.ToBranchForConfiguration;
            _headerData.ToLocation = null;
            if (_headerData.ToLocationForConfiguration != null && _headerData.ToLocationForConfiguration.Id > 0)
                _headerData.ToLocation = _headerData.ToLocationForConfiguration;
            _headerData.ToStorageBin = null;
            if (_headerData.ToStorageBinForConfiguration != null && _headerData.ToStorageBinForConfiguration.Id > 0)
                _headerData.ToStorageBin = _headerData.ToStorageBinForConfiguration;
        }
        /// <summary>
        /// Returns the net quantity change per product on the source side: each row's quantity is
        /// subtracted under its product Id. Rows without a product, with Id 0 or below, or with
        /// quantity 0 are left out.
        /// </summary>
        public Dictionary<long, decimal> GetProductQtyDictionary()
        {
            Dictionary<long, decimal> qtyDictionary= new Dictionary<long, decimal>();
            foreach (var item in _bodyDataSource)
            {
                if (item.Product != null && item.Product.Id > 0  && item.Qty != 0)
                {
                    if (!qtyDictionary.Keys.Contains(item.Product.Id))
                    {
                        // Example: rows of product 7 with quantities 2 and 3 give an entry of -5
                        // for key 7.
                        qtyDictionary.Add(item.Product.Id, -item.Qty);
                    }
                    else
                    {
                        qtyDictionary[item.Product.Id] = qtyDictionary[item.Product.Id] - item.Qty;
                    }
                }
            }
            return qtyDictionary;
        }
        /// <summary>
        /// Mirror of GetProductQtyDictionary for the destination side. The quantities are added, so
        /// the same rows give +5 for product 7.
        /// </summary>
        public Dictionary<long, decimal> GetToBranchProductQtyDictionary()
        {
            Dictionary<long, decimal> qtyDictionary = new Dictionary<long, decimal>();
            foreach (var item in _bodyDataSource)
            {
                if (item.Product != null && item.Product.Id > 0 && item.Qty != 0)
                {
                    if (!qtyDictionary.Keys.Contains(item.Product.Id))
                    {
                        qtyDictionary.Add(item.Product.Id, item.Qty);
                    }
                    else
                    {
                        qtyDictionary[item.Product.Id] = qtyDictionary[item.Product.Id] + item.Qty;
                    }
                }
            }
            return qtyDictionary;
        }
        /// <summary>
        /// Header for an import save, built from one imported row plus the current header. Date,
        /// voucher type, executive, reference bill, remarks and transport fields come from the row.
        /// Branch, location, price list, currency, rate and source bin come from the header.
        /// </summary>
        public XElement GetHeaderDataXElementForImortSave(StockTransfersBodyData data)
        {
            XElement TransactionXEle = new XElement("Header");
            // Unlike GetHeaderDataXElement, CostCentreId is fixed at 0, and no destination values
            // are written. The same non-null rule applies to every string and selection used.
            XElement node1 = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", data.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", 0),
                new XAttribute("ContraAccountId", 0),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", data.VoucherType.Id),
                new XAttribute("ExecutiveId", data.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", data.RefBillNo),
                new XAttribute("RefBillDate", data.RefBillDateAsString),
                new XAttribute("LRNo", string.Empty),
                new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("Remarks", data.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", 0),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", data.Broker),
                new XAttribute("Waybill", data.Waybill),
                new XAttribute("Vehicle", data.Vehicle),
                new XAttribute("Driver", data.Driver),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
               );
            TransactionXEle.Add(node1);
            return TransactionXEle;
        }
        /// <summary>
        /// Builds one ProductsData node for every item in the given list. There is no trailing-row
        /// skip here, and each item's RNo is set to its 1-based position.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImportSave(List<StockTransfersBodyData> filterList)
        {
            XElement ProductsXEle = new XElement("Products");
            int rowCount = 0;
            foreach (var item in filterList)
            {
                rowCount = rowCount + 1;
                item.RNo = rowCount;
                // Compared with GetProductsDataXElementRowWise, Net, BEDRate, the Area, Beat and
                // Route ids, Type, SubType, Style and Variant ids, margin and sale discount are
                // all 0, and Narration2 and Narration3 are empty.
                XElement node1 = new XElement("ProductsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rowCount),
                    new XAttribute("PendingId", 0),
                    new XAttribute("ProductId", item.Product.Id),
                    new XAttribute("ContraAccountId", 0),
                    new XAttribute("UnitId", item.Unit.Id),
                    new XAttribute("Qty", item.Qty),
                    new XAttribute("CF", item.CF),
                    new XAttribute("FreeUnitId", 0),
                    new XAttribute("FreeQty", 0),
                    new XAttribute("FreeCF", 0),
                    new XAttribute("MRP", item.MRP),
                    new XAttribute("MRPAmount", item.MRPAmount),
                    new XAttribute("Rate", item.Rate),
                    new XAttribute("Gross", item.Gross),
                    new XAttribute("DiscRate", 0.0),
                    new XAttribute("Disc", 0.0),
                    new XAttribute("AddlDiscRate", 0.0),
                    new XAttribute("AddlDisc", 0.0),
                    new XAttribute("GrossMinusDisc", 0.0),
                    new XAttribute("AssVal", 0.0),
                    new XAttribute("ServiceTaxRate", 0.0),
                    new XAttribute("ServiceTax", 0.0),
                    new XAttribute("BEDRate", 0.0),
                    new XAttribute("BED", 0.0),
                    new XAttribute("EdCessRate", 0.0),
                    new XAttribute("EdCess", 0.0),
                    new XAttribute("SHEdCessRate", 0.0),
                    new XAttribute("SHEdCess", 0.0),
                    new XAttribute("CSTRate", 0.0),
                    new XAttribute("CST", 0.0),
                    new XAttribute("VATRate", 0.0),
                    new XAttribute("VAT", 0.0),
                    new XAttribute("Net", 0.0),
                    new XAttribute("ExecutiveId", item.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", item.CostCentre.Id),
                    new XAttribute("BinId", 0),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 0),
                    new XAttribute("LocationId", 0),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("LineInfo", item.LineInfo),
                    new XAttribute("SizeId", item.Size.Id),
                    new XAttribute("ColorId", item.Color.Id),
                    new XAttribute("DueDate", DateTime.Now),
                    new XAttribute("Narration1", item.Narration1),
                    new XAttribute("Narration2", string.Empty),
                    new XAttribute("Narration3", string.Empty),
                    new XAttribute("Narration4", item.Narration4),
                    new XAttribute("Narration5", item.Narration5),
                    new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("CustomsDutyRate", 0M),
                    new XAttribute("CustomsDuty", 0M),
                    new XAttribute("AddlDutyRate", 0M),
                    new XAttribute("AddlDuty", 0M),
                    new XAttribute("TypeId", 0),
                    new XAttribute("SubTypeId", 0),
                    new XAttribute("StyleId", 0),
                    new XAttribute("VariantId", 0),
                    new XAttribute("MarginRate", 0M),
                    new XAttribute("SDiscRate", 0M),
                    new XAttribute("RackId", item.Rack.Id),
                    new XAttribute("StyleNo", item.StyleNo),
                    new XAttribute("UPLUG", item.UPLUG)
                    );
                ProductsXEle.Add(node1);
            }

            return ProductsXEle;
        }
        /// <summary>
        /// Builds the outflow and inflow ledger pair for each listed item through
        /// VoucherDataHelper's ledger builder, dated by each item's own date. Both entries carry
        /// the item's cost centre id.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForImportSave(List<StockTransfersBodyData> filterList)
        {
            XElement ledgerXEle = new XElement("StockLedger");
            int rowCount = 0;
            foreach (var item in filterList)
            {
                rowCount = rowCount + 1;
                // Quantity and gross occupy the output slots on the source entry and the input
                // slots on the destination entry, as in GetStockLedgerDataXElementRowWise.
                XElement node1 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rowCount, item.DateAsString, _headerData.Branch.Id, _headerData.Location.Id,
                                                                                         item.Product.Id, 0, 0, item.QtyInBase, item.Gross, item.Size.Id, item.Color.Id, _headerData.StorageBin.Id, item.CostCentre.Id, string.Empty, 0);
                XElement node2 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rowCount, item.DateAsString, _headerData.ToBranch.Id, _headerData.ToLocation.Id,
                                                                                          item.Product.Id, item.QtyInBase, item.Gross, 0, 0, item.Size.Id, item.Color.Id, _headerData.ToStorageBin.Id, item.CostCentre.Id, string.Empty, 0);
                ledgerXEle.Add(node1, node2);
            }

            return ledgerXEle;
        }
        /// <summary>
        /// Import valuation takes its date from each row, as the import ledger does, and the
        /// header exchange rate for every row.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForImportSave(List<StockTransfersBodyData> filterList)
        {
            XElement StockValuationXEle = new XElement("StockValuation");
            int rowCount = 0;
            foreach (var item in filterList)
            {
                rowCount = rowCount + 1;
                // Slot layout matches GetStockValuationDataXElementRowWise. Example: QtyInBase 4,
                // gross 100 and header rate 3 put 4, 100 and 300 in the source entry's outgoing
                // slots and in the destination entry's incoming slots.
                XElement node1 = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, rowCount, item.DateAsString, _headerData.StorageBin.Id, item.Product.Id,
                                                                                          0, 0, 0, item.QtyInBase, item.Gross, (item.Gross * _headerData.ExchangeRate), _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                XElement node2 = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, rowCount, item.DateAsString, _headerData.ToStorageBin.Id, item.Product.Id,
                                                                                          item.QtyInBase, item.Gross, (item.Gross * _headerData.ExchangeRate), 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                StockValuationXEle.Add(node1, node2);
            }
            return StockValuationXEle;
        }
        /// <summary>
        /// Adds a scanned barcode. A scan that matches an existing row raises that row's quantity
        /// by 1. Otherwise it fills the trailing blank row and adds a new blank row. Any exception
        /// is shown in an error dialog, and a failed scan leaves the grid as it was at the point of
        /// failure.
        /// </summary>
        public void AddRMADatatoDataGrid(XElement xele, decimal quentity, bool editMode)
        {
            try
            {
                // The scan target is the last grid row, the blank one. On an empty grid the
                // indexer throws and the catch shows the error.
                StockTransfersBodyData data = _bodyDataSource[_bodyDataSource.Count - 1];
                if (data != null)
                {
                    CommonMstData product = new CommonMstData();
                    CommonMstData unit = new CommonMstData();
                    decimal tempQty = 0;
                    // A Product name attribute, when present, overrides a ProductId attribute,
                    // because it is read second.
                    if (xele.Attribute("ProductId") != null)
                        product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    // Likewise a Unit name overrides a UnitId.
                    if (xele.Attribute("Product") != null)
                        product = lh.GetMasterDataFromDataBaseUsingName(xele.Attribute("Product").Value, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Product));
                    if (xele.Attribute("UnitId") != null)
                        unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    if (xele.Attribute("Unit") != null)
                        unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);
                    if (xele.Attribute("Qty") != null)
                        tempQty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                    // A scan that resolves to no product (Id 0) changes nothing and shows nothing.
                    if (product.Id > 0)
                    {
                        MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);
                        // Without a unit in the scan, the product's base unit is used, both for
                        // matching and for the filled row.
                        if (unit.Id == 0)
                        {
                            unit = mstBaseUnitData.BaseUnit;
                        }
                        List<StockTransfersBodyData> productsList = new List<StockTransfersBodyData>();
                        // For barcode products with SM, Garments or Footwear enabled, a row
                        // matches only when MRP, PRate, SalesRate, expiry date (by day), margin
                        // and sale discount are also equal. Once a row passes the product, unit
                        // and barcode tests, a missing one of these attributes throws and the
                        // catch reports it.
                        if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                        {
                            productsList = _bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.Unit.Id.Equals(unit.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                            && x.MRP.Equals(Convert.ToDecimal(xele.Attribute("MRP").Value)) && x.PRate.Equals(Convert.ToDecimal(xele.Attribute("PRate").Value)) && x.SalesRate.Equals(Convert.ToDecimal(xele.Attribute("SalesRate").Value))
                            && x.ExpiryDate.Date.Equals(Convert.ToDateTime(xele.Attribute("ExpiryDate").Value).Date) && x.MarginPercentage.Equals(Convert.ToDecimal(xele.Attribute("MarginRate").Value)) && x.SaleDiscPercentage.Equals(Convert.ToDecimal(xele.Attribute("SDiscRate").Value))
                            && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))).ToList();
                        }
                        else
                        {
                            // Otherwise a match needs the same product, unit and barcode, with the
                            // barcode compared case-insensitively through ToLower, plus color and
                            // size when the scan has them. A Barcode attribute is required.
                            productsList = _bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.Unit.Id.Equals(unit.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                            && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))).ToList();
                        }
                        if (productsList != null && productsList.Count > 0)
                        {
                            // In edit mode the allowed quantity grows by what the matched row
                            // already held when the voucher was loaded.
                            if (editMode)
                                tempQty += productsList[0].PendingRaisedQty;
                            // Unless the product is a serial-batch barcode type, a scan is refused
                            // once the row's quantity reaches the allowed quantity. Example: Qty
                            // attribute 5 and row at 4 gives 5; row at 5 is refused. In edit mode
                            // with 3 loaded, the limit is 8. With no Qty attribute the limit is 0,
                            // so any match is refused.
                            if (!mstBaseUnitData.IsSerialNoProduct.Equals((long)PrivoLia.BarcodeTypeId.SerialbatchNo) && productsList[0].Qty >= tempQty)
                            {
                                DataLibCustomMessageBox customMessageBox = new DataLibCustomMessageBox(MessageType.Error, "Already scanned or Qty exceeded.");
                                customMessageBox.ShowDialog();
                            }
                            else
                            {
                                // A repeated scan always adds exactly 1, whatever quantity was
                                // passed in.
                                productsList[0].Qty = productsList[0].Qty + 1;

                                // The balance is refreshed at the source side. The loaded quantity
                                // is added back only while the source bin is still the one the
                                // voucher was loaded with.
                                if (_headerData.StorageBin.Id == _headerData.EditBinId)
                                    productsList[0].Balance = productsList[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, productsList[0].Product) + productsList[0].PendingRaisedQty;
                                else
                                    productsList[0].Balance = productsList[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, productsList[0].Product);

                                if (LoginUserOptions.EnableBarcodeWiseRates && bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                                {
                                    if (xele.Attribute("PRate") != null)
                                        data.Rate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                }
                                else
                                {
                                    List<ItemRatesData> rateDataForGivenProduct = new MasterPropertiesHelper().GetMstRatesDataByGivenId(data.Product.Id);
                                    if (rateDataForGivenProduct.Count > 0)
                                    {
                                        var rateData = rateDataForGivenProduct.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= _headerData.Date).Where(rd => rd.PriceList.Id.Equals(_headerData.PriceList.Id)).Where(rd => rd.Unit.Id.Equals(unit.Id));
                                        List<ItemRatesData> rateListData = rateData.ToList();
                                        if (rateListData.Count > 0)
                                        {
                                            data.Rate = rateListData[0].Rate;
                                        }
                                    }
                                }
                                UpdateFooterData();
                                _headerData.SerialNo = string.Empty;
                            }
                        }
                        else
                        {
                            // No row matched, so the blank trailing row is filled from the scan. A
                            // new blank row is then appended below it.
                            data.Product = product;
                            if (unit.Id > 0)
                                data.Unit = unit;
                            // A positive quentity argument sets the new row's quantity. Zero or a
                            // negative value gives 1.
                            if (quentity > 0)
                                data.Qty = quentity;
                            else
                                data.Qty = 1;
                            if (xele.Attribute("Barcode") != null)
                                data.LineInfo = xele.Attribute("Barcode").Value;
                            if (xele.Attribute("ColorId") != null)
                                data.Color = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("ColorId").Value);
                            if (xele.Attribute("SizeId") != null)
                                data.Size = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("SizeId").Value);
                            if (xele.Attribute("BrandId") != null)
                                data.Brand = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("BrandId").Value);
                            if (xele.Attribute("CategoryId") != null)
                                data.Category = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("CategoryId").Value);
                            if (xele.Attribute("SubCategoryId") != null)
                                data.SubCategory = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("SubCategoryId").Value);
                            if (xele.Attribute("TypeId") != null)
                                data.Type = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("TypeId").Value);
                            if (xele.Attribute("SubTypeId") != null)
                                data.SubType = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("SubTypeId").Value);
                            if (xele.Attribute("StyleId") != null)
                                data.Style = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("StyleId").Value);
                            if (xele.Attribute("VariantId") != null)
                                data.Variant = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("VariantId").Value);
                            if (xele.Attribute("MarginRate") != null)
                                data.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                            if (xele.Attribute("SDiscRate") != null)
                                data.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                            if (xele.Attribute("ConsignmentNo") != null)
                                data.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                            if (xele.Attribute("PartNo2") != null)
                                data.PartNo2 = xele.Attribute("PartNo2").Value;
                            if (xele.Attribute("MRP") != null)
                            {
                                data.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                            }
                            // With barcode-wise rates on and a barcode product, Rate comes from
                            // the scanned PRate. Otherwise it comes from the item rate list.
                            if (LoginUserOptions.EnableBarcodeWiseRates && bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct)) 
                            {
                                if (xele.Attribute("PRate") != null)
                                    data.Rate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                            }
                            else
                            {
                                List<ItemRatesData> rateDataForGivenProduct = new MasterPropertiesHelper().GetMstRatesDataByGivenId(data.Product.Id);
                                if (rateDataForGivenProduct.Count > 0)
                                {
                                    // The rate list is sorted newest first and then filtered, so
                                    // the first remaining entry is the latest rate effective on or
                                    // before the header date for the header price list and the row
                                    // unit. Example: rates effective on day 10 and day 40 with
                                    // header day 25 gives the day 10 rate. With no match, Rate
                                    // stays unchanged.
                                    var rateData = rateDataForGivenProduct.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= _headerData.Date).Where(rd => rd.PriceList.Id.Equals(_headerData.PriceList.Id)).Where(rd => rd.Unit.Id.Equals(unit.Id));
                                    List<ItemRatesData> rateListData = rateData.ToList();
                                    if (rateListData.Count > 0)
                                    {
                                        data.Rate = rateListData[0].Rate;
                                    }
                                }
                            }
                            // PRate is stored from the scan in either rate mode, separately from
                            // Rate.
                            if (xele.Attribute("PRate") != null)
                            {
                                data.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                            }
                            if (xele.Attribute("SalesRate") != null)
                            {
                                data.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            }
                            if (xele.Attribute("RatioWithVAT") != null)
                                data.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                            if (xele.Attribute("RatioWithoutVAT") != null)
                                data.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                            if (xele.Attribute("ExchangeRate") != null)
                                data.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                            if (xele.Attribute("CurrencyId") != null)
                                data.Currency = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("CurrencyId").Value);
                            if (xele.Attribute("ExpiryDate") != null)
                                data.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                            // The balance of a newly filled row never adds a loaded quantity,
                            // because the row was not part of the loaded voucher.
                            data.Balance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);

                            // The new blank row is added before the footer update, and the cleared
                            // SerialNo readies the header for the next scan.
                            AddNewRowToTheDataGridWithHeaderMstValues();
                            UpdateFooterData();
                            _headerData.SerialNo = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Changes made before the exception remain in the grid, and only the message is
                // shown.
                BrivaVio.DataLibCustomMessageBox customMessageBox = new BrivaVio.DataLibCustomMessageBox(BrivaVio.MessageType.Error, ex.Message);
                customMessageBox.ShowDialog();
            }
        }

        /// <summary>
        /// Scan overload for sources that also carry rack, style number and UPLUG. These take part
        /// in matching an existing row. Exceptions are shown as in the other overload.
        /// </summary>
        public void AddRMADatatoDataGrid(XElement xele, bool editMode)
        {
            try
            {
                // Same shape as the other overload: the trailing blank row is the fill target, and
                // an empty grid throws into the catch.
                StockTransfersBodyData data = _bodyDataSource[_bodyDataSource.Count - 1];
                if (data != null)
                {
                    CommonMstData product = new CommonMstData();
                    CommonMstData unit = new CommonMstData();
                    decimal tempQty = 0;
                    if (xele.Attribute("ProductId") != null)
                        product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if (xele.Attribute("Product") != null)
                        product = lh.GetMasterDataFromDataBaseUsingName(xele.Attribute("Product").Value, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Product));
                    if (xele.Attribute("UnitId") != null)
                        unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    if (xele.Attribute("Unit") != null)
                        unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);
                    if (xele.Attribute("Qty") != null)
                        tempQty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                    // As in the other overload, a Product name overrides ProductId, a Unit name
                    // overrides UnitId, and an unresolved product ends the scan silently.
                    if (product.Id > 0)
                    {
                        MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);
                        if (unit.Id == 0)
                            unit = mstBaseUnitData.BaseUnit;
                        List<StockTransfersBodyData> productsList = new List<StockTransfersBodyData>();                      
                        // The strict mode adds rack, style number and UPLUG to the attribute
                        // equality of the other overload. Style numbers compare
                        // case-insensitively. A missing MRP, PRate, SalesRate, ExpiryDate,
                        // MarginRate or SDiscRate still throws once a row passes the earlier
                        // tests.
                        if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                        {
                            // A ColorId, SizeId, RackId, StyleNo or UPLUG missing from the scan XML
                            // matches any row.
                            productsList = _bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.Unit.Id.Equals(unit.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                            && x.MRP.Equals(Convert.ToDecimal(xele.Attribute("MRP").Value)) && x.PRate.Equals(Convert.ToDecimal(xele.Attribute("PRate").Value)) && x.SalesRate.Equals(Convert.ToDecimal(xele.Attribute("SalesRate").Value))
                            && x.ExpiryDate.Date.Equals(Convert.ToDateTime(xele.Attribute("ExpiryDate").Value).Date) && x.MarginPercentage.Equals(Convert.ToDecimal(xele.Attribute("MarginRate").Value)) && x.SaleDiscPercentage.Equals(Convert.ToDecimal(xele.Attribute("SDiscRate").Value))
                            && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) && (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower())) && (xele.Attribute("UPLUG") == null || Convert.ToInt32(xele.Attribute("UPLUG").Value).Equals(x.UPLUG))).ToList();
                        }
                        else
                        {
                            // Without the strict mode, product, unit and barcode must match, plus
                            // color, size, rack, style number and UPLUG when the scan has them.
                            productsList = _bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.Unit.Id.Equals(unit.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                            && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))
                            && (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower())) && (xele.Attribute("UPLUG") == null || Convert.ToInt32(xele.Attribute("UPLUG").Value).Equals(x.UPLUG))).ToList();
                        }
                        // The refuse-or-add-1 rule is the same as in the other overload. A row's
                        // quantity may rise only below the scanned Qty (plus the loaded quantity
                        // in edit mode), except for serial-batch products, which always add 1.
                        if (productsList != null && productsList.Count > 0)
                        {
                            if (editMode)
                                tempQty += productsList[0].PendingRaisedQty;
                            MstBaseUnitData tempMstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productsList[0].Product.Id);
                            // Example: scanned Qty 2 outside edit mode with the row at 2 is
                            // refused; with the row at 1 the row becomes 2.
                            if (!tempMstBaseUnitData.IsSerialNoProduct.Equals((long)PrivoLia.BarcodeTypeId.SerialbatchNo) &&  productsList[0].Qty >= tempQty)
                            {
                                DataLibCustomMessageBox customMessageBox = new DataLibCustomMessageBox(MessageType.Error, "Already scanned or Qty exceeded.");
                                customMessageBox.ShowDialog();
                            }
                            else
                            {
                                productsList[0].Qty = productsList[0].Qty + 1;
                                if (_headerData.StorageBin.Id == _headerData.EditBinId)
                                    productsList[0].Balance = productsList[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, productsList[0].Product) + productsList[0].PendingRaisedQty;
                                else
                                    productsList[0].Balance = productsList[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, productsList[0].Product);

                                // Here the rate source follows the header's GetBarcodePurchaseRate
                                // setting rather than the barcode-wise rates option.
                                // TakeFromBarcodes uses the scanned PRate, and any other value
                                // uses the item rate list.
                                if (_headerData.GetBarcodePurchaseRate == (int)TalleTor.LandevelEnums.GetBarcodePurchaseRate.TakeFromBarcodes)
                                {
                                    if (xele.Attribute("PRate") != null)
                                        data.Rate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                }
                                else
                                {
                                    List<ItemRatesData> rateDataForGivenProduct = new MasterPropertiesHelper().GetMstRatesDataByGivenId(data.Product.Id);
                                    if (rateDataForGivenProduct.Count > 0)
                                    {
                                        var rateData = rateDataForGivenProduct.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= _headerData.Date).Where(rd => rd.PriceList.Id.Equals(_headerData.PriceList.Id)).Where(rd => rd.Unit.Id.Equals(unit.Id));
                                        List<ItemRatesData> rateListData = rateData.ToList();
                                        if (rateListData.Count > 0)
                                        {
                                            data.Rate = rateListData[0].Rate;
                                        }
                                    }
                                }
                                UpdateFooterData();
                                _headerData.SerialNo = string.Empty;
                            }
                        }
                        else
                        {
                            data.Product = product;
                            if (unit.Id > 0)
                                data.Unit = unit;
                            // New rows from this overload always start at quantity 1. No quantity
                            // argument exists.
                            data.Qty = 1;
                            if (xele.Attribute("Barcode") != null)
                                data.LineInfo = xele.Attribute("Barcode").Value;
                            if (xele.Attribute("ColorId") != null)
                                data.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                            if (xele.Attribute("SizeId") != null)
                                data.Size = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("SizeId").Value);
                            if (xele.Attribute("BrandId") != null)
                                data.Brand = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("BrandId").Value);
                            if (xele.Attribute("CategoryId") != null)
                                data.Category = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("CategoryId").Value);
                            if (xele.Attribute("SubCategoryId") != null)
                                data.SubCategory = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("SubCategoryId").Value);
                            if (xele.Attribute("TypeId") != null)
                                data.Type = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("TypeId").Value);
                            if (xele.Attribute("SubTypeId") != null)
                                data.SubType = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("SubTypeId").Value);
                            if (xele.Attribute("StyleId") != null)
                                data.Style = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("StyleId").Value);
                            if (xele.Attribute("VariantId") != null)
                                data.Variant = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("VariantId").Value);
                            if (xele.Attribute("MarginRate") != null)
                                data.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                            if (xele.Attribute("SDiscRate") != null)
                                data.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                            if (xele.Attribute("ConsignmentNo") != null)
                                data.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                            data.OldConsignmentNo = data.ConsignmentNo;
                            if (xele.Attribute("PartNo2") != null)
                                data.PartNo2 = xele.Attribute("PartNo2").Value;
                            if (xele.Attribute("ExpiryDate") != null)
                            {
                                data.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                            }
                            // Under TakeFromBarcodes, PRate is then set equal to Rate. When the
                            // scan has no PRate, PRate takes whatever Rate the row already held.
                            if (_headerData.GetBarcodePurchaseRate == (int)TalleTor.LandevelEnums.GetBarcodePurchaseRate.TakeFromBarcodes)
                            {
                                if (xele.Attribute("PRate") != null)
                                    data.Rate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                // Keeping PRate equal to Rate here means the strict matching on
                                // PRate in later scans compares against the scanned purchase rate.
                                data.PRate = data.Rate;
                            }
                            else
                            {
                                List<ItemRatesData> rateDataForGivenProduct = new MasterPropertiesHelper().GetMstRatesDataByGivenId(data.Product.Id);
                                if (rateDataForGivenProduct.Count > 0)
                                {
                                    var rateData = rateDataForGivenProduct.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= _headerData.Date).Where(rd => rd.PriceList.Id.Equals(_headerData.PriceList.Id)).Where(rd => rd.Unit.Id.Equals(unit.Id));
                                    List<ItemRatesData> rateListData = rateData.ToList();
                                    if (rateListData.Count > 0)
                                    {
                                        data.Rate = rateListData[0].Rate;
                                    }
                                }
                                // Outside TakeFromBarcodes, Rate comes from the rate list while
                                // PRate keeps the scanned value, so the two can differ.
                                if (xele.Attribute("PRate") != null)
                                    data.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                            }
                            if (xele.Attribute("MRP") != null)
                            {
                                data.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                            }
                            if (xele.Attribute("RatioWithVAT") != null)
                                data.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                            if (xele.Attribute("SalesRate") != null)
                                data.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            // A SalesRate in the scan overwrites Rate in both modes, after the
                            // purchase-rate steps. Example: PRate 80 and SalesRate 100 give Rate
                            // 100 and PRate 80.
                            if (xele.Attribute("SalesRate") != null)
                                data.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            if (xele.Attribute("RatioWithoutVAT") != null)
                                data.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                            data.OldRWVAT = data.RatioWithVAT;
                            data.OldRWOVAT = data.RatioWithoutVAT;
                            if (xele.Attribute("CurrencyId") != null)
                            {
                                // Only the Id of the row's existing Currency object is changed,
                                // with no name lookup. The row must already hold a Currency
                                // object.
                                data.Currency.Id = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                            }
                            if (xele.Attribute("ExchangeRate") != null)
                            {
                                data.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                            }
                            if (xele.Attribute("RackId") != null)
                                data.Rack = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("RackId").Value);
                            if (xele.Attribute("StyleNo") != null)
                                data.StyleNo = xele.Attribute("StyleNo").Value;
                            if (xele.Attribute("UPLUG") != null)
                                data.UPLUG = Convert.ToInt32(xele.Attribute("UPLUG").Value);
                            if (xele.Attribute("SchemeQty") != null)
                                data.SchemeQty = Convert.ToDecimal(xele.Attribute("SchemeQty").Value);
                            if (xele.Attribute("SchemeDiscRate") != null)
                                data.SchemeDiscRate = Convert.ToDecimal(xele.Attribute("SchemeDiscRate").Value);
                            // As in the other overload, a newly filled row's balance does not
                            // include any loaded quantity.
                            data.Balance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                            AddNewRowToTheDataGridWithHeaderMstValues();
                            UpdateFooterData();
                            _headerData.SerialNo = string.Empty;
                        }
                    }
                }                
            }
            catch (Exception ex)
            {
                BrivaVio.DataLibCustomMessageBox customMessageBox = new BrivaVio.DataLibCustomMessageBox(BrivaVio.MessageType.Error, ex.Message);
                customMessageBox.ShowDialog();
            }
        }
        /// <summary>
        /// Adds the product chosen in the header as one unit. A row with the same product in its
        /// base unit goes up by 1. Otherwise the trailing blank row takes the product with quantity
        /// 1 and a new blank row follows. The header product is cleared afterwards in both cases.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_headerData.Product.Id);
            // Matching uses only product and base unit. Barcode, color and size are ignored, so a
            // row with a different unit is not matched.
            List<StockTransfersBodyData> productsList = _bodyDataSource.Where(x => x.Product.Id.Equals(_headerData.Product.Id) && x.Unit.Id.Equals(mstBaseUnitData.BaseUnit.Id)).ToList();
            if (productsList != null && productsList.Count > 0)
            {
                productsList[0].Qty = productsList[0].Qty + 1;
                if (_headerData.StorageBin.Id == _headerData.EditBinId)
                    productsList[0].Balance = productsList[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, productsList[0].Product) + productsList[0].PendingRaisedQty;
                else
                    productsList[0].Balance = productsList[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, productsList[0].Product);
            }
            else
            {
                StockTransfersBodyData element = _bodyDataSource[_bodyDataSource.Count - 1];
                // The blank row is filled only when its Product is non-null. Otherwise nothing is
                // added, but the header product is still cleared.
                if (element.Product != null)
                {
                    element.Product = _headerData.Product;
                    
                    element.Qty = 1;
                    element.Balance = element.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, element.Product);
                    AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }
            // Clearing the header product readies the picker for the next addition.
            _headerData.Product = null;
        }
        /// <summary>
        /// Builds one BarcodeAttributes entry per barcode whose consignment number or VAT ratios
        /// changed since the row was loaded or scanned. The trailing blank row is skipped.
        /// </summary>
        public XElement GetBarcodeAttributesDataXElement()
        {
            VoucherDataHelper voucherDataHelper = new VoucherDataHelper();
            XElement BarcodeAttributesXEle = new XElement("BarcodeAttributes");
            int bodyProCnt = 0;
            List<string> barcodeUsed = new List<string>();
            foreach (var item in _bodyDataSource)
            {
                // bodyProCnt is raised only inside this test, so it stops short of the last row.
                // With 3 rows it admits rows 1 and 2.
                if (bodyProCnt < _bodyDataSource.Count - 1)
                {
                    bodyProCnt = bodyProCnt + 1;
                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                    {
                        // A barcode is marked as used only once it has been emitted. A later row
                        // with the same barcode is skipped only if an earlier row already produced
                        // an entry.
                        if (!barcodeUsed.Contains(item.LineInfo))
                        {
                            // OldConsignmentNo, OldRWVAT and OldRWOVAT are set when rows are
                            // loaded or scanned. An untouched row compares equal and is left out.
                            if (item.OldConsignmentNo != item.ConsignmentNo || item.OldRWVAT != item.RatioWithVAT || item.OldRWOVAT != item.RatioWithoutVAT)
                            {
                                XElement node1 = voucherDataHelper.GetBarcodeAttributesXelementData(item.LineInfo,  0, item.Brand.Id, item.Category.Id, item.SubCategory.Id, item.ConsignmentNo, item.PartNo2,
                                                 item.RatioWithVAT, item.RatioWithoutVAT, _headerData.Currency.Id, _headerData.ExchangeRate, item.ExpiryDateAsString, item.MRP,
                                                  item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id
                                                );
                                BarcodeAttributesXEle.Add(node1);
                                barcodeUsed.Add(item.LineInfo);
                            }
                        }
                    }
                }
            }
            return BarcodeAttributesXEle;
        }
        /// <summary>
        /// Builds one update entry per changed barcode row, with the same change test and
        /// trailing-row skip as GetBarcodeAttributesDataXElement. There is no per-barcode
        /// de-duplication here, and each entry carries the product and both bin ids.
        /// </summary>
        public XElement GetXelementForUpdateBarcodeAttributesDataXElement()
        {
            VoucherDataHelper voucherDataHelper = new VoucherDataHelper();
            XElement BarcodeAttributesXEle = new XElement("BarcodeAttributes");
            int bodyProCnt = 0;
            foreach (var item in _bodyDataSource)
            {
                if (bodyProCnt < _bodyDataSource.Count - 1)
                {
                    bodyProCnt = bodyProCnt + 1;
                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                    {
                        // Rows whose consignment number and both ratios still equal their loaded
                        // values produce no entry, so an unchanged voucher yields an empty
                        // section.
                        if (item.OldConsignmentNo != item.ConsignmentNo || item.OldRWVAT != item.RatioWithVAT || item.OldRWOVAT != item.RatioWithoutVAT)
                        {
                            // FromBinId and ToBinId are the header's source and destination bins,
                            // so every entry in this section names the same pair of bins.
                            XElement node1 = new XElement("BarcodeAttributesData",
                            new XAttribute("Barcode", item.LineInfo),
                            new XAttribute("ProductId", item.Product.Id),
                            new XAttribute("FromBinId", _headerData.StorageBin.Id),
                            new XAttribute("ToBinId", _headerData.ToStorageBin.Id),
                            new XAttribute("ConsignmentNo", item.ConsignmentNo),
                            new XAttribute("RatioWithVAT", item.RatioWithVAT),
                            new XAttribute("RatioWithoutVAT", item.RatioWithoutVAT)
                            );
                            BarcodeAttributesXEle.Add(node1);
                        }
                    }
                }
            }

            return BarcodeAttributesXEle;
        }
    }
}
