/*
 * Builds the XML that a multi-branch stock transfer screen sends onward: small filter documents
 * for the report queries, and the header, product, pending, stock ledger, stock valuation and
 * barcode sections used to save one transfer voucher per destination column. Shared state sits in
 * the public fields: _summaryData supplies dates and the source branch, _transId and _pendingId
 * number the voucher and its pending rows, and TransitBinList holds the transit bin that the row
 * builders read. GetHeaderDataXElementForStockTransferToBranch fills TransitBinList through a
 * database lookup, so it has to run before the other voucher builders for the same saving list.
 * Each row builder takes a column index i, reads that column's quantity through GetReceivedQty,
 * and emits records only for rows whose quantity is positive.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Holds the selections and lookup lists of the screen, and turns a list of report rows into
    /// voucher XML for one destination column at a time.
    /// </summary>
    public class StockTransferMultiBranchReportViewModel
    {
        #region Members
        /// <summary>
        /// Carries the values the screen edits (server and range dates, source branch, supplier,
        /// IsTBDisable) that the filter and voucher builders read.
        /// </summary>
        public StockTransferMultipleBranchesReportData _summaryData;
        /// <summary>
        /// Starts with _summaryData as its only entry, so a control bound to it shows that one
        /// record.
        /// </summary>
        public List<StockTransferMultipleBranchesReportData> _summaryDataSource;
        /// <summary>
        /// Branch master data that GetComboCheckBoxBranchListForCommonMst copies into selectable
        /// entries; the constructor leaves it empty.
        /// </summary>
        public List<CommonMstData> BranchList;
        /// <summary>
        /// Replaced on every header build with the result of GetTransitBinsList; later row builders
        /// read only its first entry.
        /// </summary>
        public List<CommonMstData> TransitBinList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        public List<CommonMstData> SupplierAccountList;
        /// <summary>
        /// _transId is stamped on every header, product, pending, ledger, valuation and barcode
        /// record. _pendingId is advanced by GetPendingDataXElementForSTB and is never reset here,
        /// so the caller sets its starting value.
        /// </summary>
        public long _transId, _pendingId;
        /// <summary>
        /// Menu item id written on every voucher record, fixed by the constructor to the
        /// StockTransferBranch value.
        /// </summary>
        public int _stbMenuItemId;
        /// <summary>
        /// Its Id goes into CurrencyId in the header, FreeUnitId in product rows, and the currency
        /// argument of valuation and barcode records.
        /// </summary>
        public CommonMstData Currency = new CommonMstData();

        #endregion

        #region Constructor
        /// <summary>
        /// Creates every list empty except _summaryDataSource, and fixes the menu item id; nothing
        /// is loaded from the database here.
        /// </summary>
        public StockTransferMultiBranchReportViewModel()
        {
            _summaryData = new StockTransferMultipleBranchesReportData();
            _summaryDataSource = new List<StockTransferMultipleBranchesReportData>();
            // Links the bound data source to the same _summaryData the builders read.
            _summaryDataSource.Add(_summaryData);
            BranchList = new List<CommonMstData>();
            ComboCheckBoxBranchList = new List<ReportSelectionCommonMstData>();
            // The enum is named with its full namespace and converted to int once, then reused by
            // all the voucher builders.
            _stbMenuItemId = Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.StockTransferBranch);
            TransitBinList = new List<CommonMstData>();
            SupplierAccountList = new List<CommonMstData>();
        }
        #endregion

        /// <summary>
        /// Returns a new list holding one ReportSelectionCommonMstData per BranchList entry, built
        /// from the branch Id and Name in list order; an empty BranchList gives an empty list, and
        /// ComboCheckBoxBranchList is not assigned here.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchListForCommonMst()
        {
            List<ReportSelectionCommonMstData> dataSource = new List<ReportSelectionCommonMstData>();
            foreach (var item in BranchList)
            {
                // One entry per branch, with no filtering or removal of duplicates.
                ReportSelectionCommonMstData source = new ReportSelectionCommonMstData(item.Id, item.Name);
                dataSource.Add(source);
            }
            return dataSource;
        }
        /// <summary>
        /// Builds &lt;ReportData&gt;&lt;Options AsAt=… BranchId=…/&gt;&lt;/ReportData&gt; from the
        /// server date and the selected source branch, so HFromBranch must be set before the call.
        /// </summary>
        public XElement ReportFilterXelement()
        {
            // The root name ReportData is shared with the other filter and sales builders.
            XElement reportFilter = new XElement("ReportData");

            // Generating the Options Element
            XElement filterOptions = new XElement("Options",
                new XAttribute("AsAt", _summaryData.ServerDateAsyyyyMMdd),
                 new XAttribute("BranchId", _summaryData.HFromBranch.Id));

            // Options is the only child; the caller receives the whole ReportData element.
            reportFilter.Add(filterOptions);

            return reportFilter;
        }
        /// <summary>
        /// Same shape as ReportFilterXelement, with a SupplierId attribute added from
        /// _summaryData.SupplierAccount, which therefore must be set as well as HFromBranch.
        /// </summary>
        public XElement ReportFilterXelementBySupplier()
        {
            XElement reportFilter = new XElement("ReportData");

            // Generating the Options Element
            XElement filterOptions = new XElement("Options",
                new XAttribute("AsAt", _summaryData.ServerDateAsyyyyMMdd),
                 new XAttribute("BranchId", _summaryData.HFromBranch.Id),
                  new XAttribute("SupplierId", _summaryData.SupplierAccount.Id));

            reportFilter.Add(filterOptions);

            return reportFilter;
        }
        /// <summary>
        /// Unlike the Options-based filters, this puts the date range and the as-at date directly
        /// on the ReportData root. It then adds four children pairing the element names SalesData
        /// and SalesReturnData with two menu item ids each, cash type and credit type.
        /// </summary>
        public XElement GetXElementForSalesQtyByBranch()
        {
            XElement xElement = new XElement("ReportData");
            // All three dates come preformatted as yyyy-MM-dd strings from _summaryData.
            xElement.Add(new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                    new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                    new XAttribute("AsAt", _summaryData.ServerDateAsyyyyMMdd));
            // Two SalesData children are added in a fixed order, cash first and then credit, each
            // carrying the menu item id as an int.
            xElement.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesAmountCashType))));
            xElement.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesAmountCreditType))));
            xElement.Add(new XElement("SalesReturnData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SAAmountCashType))));
            xElement.Add(new XElement("SalesReturnData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SAAmountCreditType))));

            return xElement;
        }
        /// <summary>
        /// Builds &lt;Header&gt;&lt;HeaderData …/&gt;&lt;/Header&gt; for one transfer voucher.
        /// Branch, location, exchange rate and bin are taken from savingList[0], so the list must
        /// hold at least one row. RouteId carries the id of the first transit bin, TaxTypeId
        /// carries toBranchId, and MRVNoId carries _summaryData.IsTBDisable. Date uses the server
        /// date, while DueDate, RefBillDate and LRDate use the local clock's date. Most other ids
        /// are written as 0.
        /// </summary>
        public XElement GetHeaderDataXElementForStockTransferToBranch(List<StockTransferMultipleBranchesReportData> savingList, long toBranchId)
        {
            // Side effect the row builders depend on: TransitBinList is refreshed here for the
            // first row's branch and location. If either id is 0 or the lookup returns nothing,
            // the list is empty and reading TransitBinList[0] below throws.
            TransitBinList = GetTransitBinsList(savingList[0].BranchId, savingList[0].LocationId);
            XElement objXElement = new XElement("Header");
            // The attributes are written in a fixed order, and most account and dimension ids are
            // set to literal zeros or empty strings.
            XElement interXElement =
                    new XElement("HeaderData",
                        new XAttribute("MenuItemId", _stbMenuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("Date", _summaryData.ServerDateAsyyyyMMdd),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("BranchId", savingList[0].BranchId),
                        new XAttribute("LocationId", savingList[0].LocationId),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AccountId", 0),
                        new XAttribute("ContraAccountId", 0),
                        new XAttribute("VATAccountId", 0),
                        new XAttribute("RoundoffAccountId", 0),
                        new XAttribute("VoucherTypeId", 0),
                        new XAttribute("ExecutiveId", 0),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", TransitBinList[0].Id),
                        new XAttribute("TaxTypeId", toBranchId),
                        new XAttribute("PriceListId", 0),
                        new XAttribute("AgentId", 0),
                        new XAttribute("TransporterId", 0),
                        new XAttribute("OrderVNoId", 0),
                        new XAttribute("MRVNoId", _summaryData.IsTBDisable),
                        new XAttribute("RefBillNo", string.Empty),
                        new XAttribute("RefBillDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("LRNo", string.Empty),
                        new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Remarks", string.Empty),
                        new XAttribute("CSTAccountId", 0),
                        new XAttribute("TaxClassId", 0),
                        new XAttribute("ServiceTaxAccountId", 0),
                        new XAttribute("BEDAccountId", 0),
                        new XAttribute("EdCessAccountId", 0),
                        new XAttribute("SHEdCessAccountId", 0),
                        new XAttribute("Broker", string.Empty),
                        new XAttribute("Waybill", string.Empty),
                        new XAttribute("Vehicle", string.Empty),
                        new XAttribute("Driver", string.Empty),
                        new XAttribute("CurrencyId", Currency.Id),
                        new XAttribute("ExchangeRateTypeId", 0),
                        new XAttribute("ExchangeRate", savingList[0].ExchangeRate),
                        new XAttribute("BinId", savingList[0].BinId),
                        new XAttribute("BRSStatus", string.Empty),
                        new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                    );
            // The header holds exactly one HeaderData element.
            objXElement.Add(interXElement);
            return objXElement;
        }
        /// <summary>
        /// Emits one ProductsData element for each row whose column-i quantity is positive,
        /// numbered from 1. Several attributes carry row values under other names: BEDRate holds
        /// ExchangeRate, CustomsDuty holds PRate, AddlDuty holds SaleRate, AreaId, BeatId and
        /// RouteId hold brand, category and subcategory, LineInfo holds the barcode, and Narration2
        /// and Narration3 hold PartNo2 and ConsignmentNo. BinId is the first transit bin and
        /// LocationId comes from savingList[0], so the header must already have filled
        /// TransitBinList.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForStockTransfers(List<StockTransferMultipleBranchesReportData> savingList, int i)
        {
            XElement objXElement = new XElement("Products");
            // k is the line number RNo. For column quantities 4, 0, 2 the first and third rows get
            // RNo 1 and 2, and the second row produces nothing.
            int k = 0;
            foreach (var data in savingList)
            {
                decimal qty = default(decimal);
                // Values of i outside 1 to 10 give 0, so the Products element comes back empty.
                qty = GetReceivedQty(i, data);
                if (qty > 0)
                {
                    k = k + 1;
                    // The fallback date reads as 1 January 1800 whether the string is parsed
                    // day-first or month-first, and is written as 1800-01-01 in Date1 when the row
                    // has no expiry.
                    DateTime expirydate = Convert.ToDateTime("01-01-1800");
                    if (!string.IsNullOrEmpty(data.ExpiryDate))// blank means - null 
                        expirydate = Convert.ToDateTime(data.ExpiryDate);

                    // Purpose : Based on product size unit CF is 1.So No need to take it from database
                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.ProductId);
                    // UnitId comes from the product's base unit in master data, fetched once per
                    // emitted row; Qty is the column quantity, and the pricing, tax and amount
                    // fields are fixed at 0.
                    XElement interXElement = new XElement("ProductsData",
                            new XAttribute("MenuItemId", _stbMenuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", k),
                            new XAttribute("PendingId", 0),
                            new XAttribute("ProductId", data.ProductId),
                            new XAttribute("ContraAccountId", 0),
                            new XAttribute("UnitId", mstBaseUnitData.BaseUnit.Id),
                            new XAttribute("Qty", qty),
                            new XAttribute("CF", 1), //CF
                            new XAttribute("FreeUnitId", Currency.Id),
                            new XAttribute("FreeQty", 0),
                            new XAttribute("FreeCF", 0),
                            new XAttribute("MRP", data.MRP),
                            new XAttribute("MRPAmount", 0),
                            new XAttribute("Rate", 0),
                            new XAttribute("Gross",0),
                            new XAttribute("DiscRate", 0),
                            new XAttribute("Disc", 0),
                            new XAttribute("AddlDiscRate", 0),
                            new XAttribute("AddlDisc", 0),
                            new XAttribute("GrossMinusDisc", 0),
                            new XAttribute("AssVal", 0),
                            new XAttribute("ServiceTaxRate", 0),
                            new XAttribute("ServiceTax", 0),
                            new XAttribute("BEDRate", data.ExchangeRate),
                            new XAttribute("BED", 0),
                            new XAttribute("EdCessRate", 0),
                            new XAttribute("EdCess", 0),
                            new XAttribute("SHEdCessRate", 0),
                            new XAttribute("SHEdCess", 0),
                            new XAttribute("CSTRate", 0),
                            new XAttribute("CST", 0),
                            new XAttribute("VATRate", 0),
                            new XAttribute("VAT", 0),
                            new XAttribute("Net", 0),
                            new XAttribute("ExecutiveId", 0),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("BinId", TransitBinList[0].Id),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AreaId", data.BrandId),
                            new XAttribute("BeatId", data.CategoryId),
                            new XAttribute("RouteId", data.SubCategoryId),
                            new XAttribute("LocationId", savingList[0].LocationId),
                            new XAttribute("AgentId", 0),
                            new XAttribute("TransporterId", 0),
                            new XAttribute("LineInfo", data.BarcodeNumber),
                            new XAttribute("SizeId", data.SizeId),
                            new XAttribute("ColorId", data.ColorId),
                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Narration1", string.Empty),
                            new XAttribute("Narration2", data.PartNo2),
                            new XAttribute("Narration3", data.ConsignmentNo),
                            new XAttribute("Narration4", string.Empty),
                            new XAttribute("Narration5", string.Empty),
                            new XAttribute("Date1", expirydate.ToString("yyyy-MM-dd")),
                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("CustomsDutyRate", 0),
                            new XAttribute("CustomsDuty", data.PRate),
                            new XAttribute("AddlDutyRate", 0),
                            new XAttribute("AddlDuty", data.SaleRate),
                            new XAttribute("TypeId", data.TypeId),
                            new XAttribute("SubTypeId", data.SubTypeId),
                            new XAttribute("StyleId", data.StyleId),
                            new XAttribute("VariantId", data.VariantId),
                            new XAttribute("MarginRate", 0),
                            new XAttribute("SDiscRate", 0),
                            new XAttribute("RackId", 0),
                            new XAttribute("StyleNo", string.Empty),
                            new XAttribute("UPLUG", 0)
                        );
                    objXElement.Add(interXElement);
                }
            }
            return objXElement;
        }
        /// <summary>
        /// Emits one PendingData element for each row with a positive column-i quantity, recording
        /// qty as PendingValue against toBranchId. Both PendingBranchId and PendingBaseId come from
        /// the header's source branch, not from the row.
        /// </summary>
        public XElement GetPendingDataXElementForSTB(PendingType pendingType, List<StockTransferMultipleBranchesReportData> savingList, int i, long toBranchId)
        {
            XElement objPendingXElement = new XElement("Pending");
            // k restarts at 1 for each call and matches the RNo given to the same rows by the
            // product builder, because both skip the same zero-quantity rows.
            int k = 0;

            foreach (var data in savingList)
            {
                decimal qty = default(decimal);
                qty = GetReceivedQty(i, data);
                if (qty > 0)
                {
                    k = k + 1;
                    // _pendingId keeps counting across calls: starting at 100, two positive rows
                    // get 101 and 102 and leave the field at 102, so the next destination
                    // continues from 103.
                    _pendingId = _pendingId + 1;
                    // PendingTypeId is the numeric value of the enum passed by the caller.
                    XElement pendingDataElement = new XElement("PendingData",
                        new XAttribute("PendingId", _pendingId),
                        new XAttribute("MenuItemId", _stbMenuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", k),
                        new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                        new XAttribute("PendingBranchId", _summaryData.HFromBranch.Id),
                        new XAttribute("PendingBaseId", _summaryData.HFromBranch.Id),
                        new XAttribute("PendingItemId", data.ProductId),
                        new XAttribute("PendingValue", qty),
                        new XAttribute("PendingToBranchId", toBranchId));
                    objPendingXElement.Add(pendingDataElement);
                }
            }
            return objPendingXElement;
        }
        /// <summary>
        /// For each positive row, writes a stock ledger record at the row's own bin with qty in one
        /// argument slot. When IsTBDisable.Equals(0) is true, it also writes a second record with
        /// the same k at the first transit bin, with qty moved to an earlier argument slot. Two
        /// positive rows with that flag at 0 give four elements in the order in1, out1, in2, out2.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutput(List<StockTransferMultipleBranchesReportData> savingList, int i)
        {
            XElement objStockLedgerXElement = new XElement("StockLedger");
            // k numbers only the positive rows, in step with RNo in the product and pending
            // sections.
            int k = 0;

            foreach (var data in savingList)
            {
                decimal qty = default(decimal);
                qty = GetReceivedQty(i, data);
                if (qty > 0)
                {
                    // Both records for a row share this k, so they pair up by line number.
                    k = k + 1;

                    // Voucher in record
                    XElement stockLedgerInElement = new VoucherDataHelper().GetStockLedgerDataXElement(_stbMenuItemId,
                              _transId,
                              k,
                              _summaryData.ServerDateAsyyyyMMdd,
                              data.BranchId,
                              data.LocationId,
                              data.ProductId,
                              0,
                              0,
                              qty,
                              0,
                              0,
                              0,
                              data.BinId,
                              0,
                              string.Empty,
                              0);

                    // The record at the row's own bin is always added, whatever the flag.
                    objStockLedgerXElement.Add(stockLedgerInElement);

                    // Voucher out record
                    if(_summaryData.IsTBDisable.Equals(0)) // for TB disable option
                    {
                        // Apart from qty, which sits in another slot, and the bin, which is
                        // TransitBinList[0] instead of data.BinId, this call passes the same
                        // arguments as the first record. It therefore needs a non-empty
                        // TransitBinList only when this branch runs.
                        XElement stockLedgerOutElement = new VoucherDataHelper().GetStockLedgerDataXElement(_stbMenuItemId,
                                 _transId,
                                 k,
                                 _summaryData.ServerDateAsyyyyMMdd,
                                 data.BranchId,
                                 data.LocationId,
                                 data.ProductId,
                                 qty,
                                 0,
                                 0,
                                 0,
                                 0,
                                 0,
                                 TransitBinList[0].Id,
                                 0,
                                 string.Empty,
                                 0);
                        objStockLedgerXElement.Add(stockLedgerOutElement);
                    }
                   
                }
            }
            return objStockLedgerXElement;
        }
        /// <summary>
        /// Mirrors the stock ledger builder for valuation: one record per positive row at the row's
        /// bin, plus a paired record at the first transit bin when IsTBDisable.Equals(0) is true.
        /// Every record carries Currency.Id and the row's ExchangeRate.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForOutput(List<StockTransferMultipleBranchesReportData> savingList, int i)
        {
            XElement objStockValuationXElement = new XElement("StockValuation");
            int k = 0;

            foreach (var data in savingList)
            {
                decimal qty = default(decimal);
                qty = GetReceivedQty(i, data);
                if (qty > 0)
                {
                    k = k + 1;
                    // In this first record the bin is data.BinId and qty goes in the tenth
                    // argument, after three zeros.
                    XElement stockValuationInElement = new VoucherDataHelper().GetStockValuationDataXElement(
                                                        _stbMenuItemId,
                                                        _transId,
                                                        k,
                                                        _summaryData.ServerDateAsyyyyMMdd,
                                                        data.BinId,
                                                        data.ProductId,
                                                        0,
                                                        0,
                                                        0,
                                                        qty,
                                                        0,
                                                        0,
                                                        Currency.Id,
                                                        data.ExchangeRate,
                                                        0);
                    objStockValuationXElement.Add(stockValuationInElement);
                    // With the flag at any other value only the first record is written, and
                    // TransitBinList is not read.
                    if(_summaryData.IsTBDisable.Equals(0)) // for TB disable option
                    {
                        // The paired record uses the transit bin and places qty in the seventh
                        // argument instead, with the same k as the first record.
                        XElement stockValuationOutElement = new VoucherDataHelper().GetStockValuationDataXElement(
                                                        _stbMenuItemId,
                                                        _transId,
                                                        k,
                                                        _summaryData.ServerDateAsyyyyMMdd,
                                                        TransitBinList[0].Id,
                                                        data.ProductId,
                                                        qty,
                                                        0,
                                                        0,
                                                        0,
                                                        0,
                                                        0,
                                                        Currency.Id,
                                                        data.ExchangeRate,
                                                        0);
                        objStockValuationXElement.Add(stockValuationOutElement);
                    }
                    
                }
            }
            return objStockValuationXElement;
        }
        /// <summary>
        /// Writes barcode records only for rows that have a non-empty BarcodeNumber, pass the
        /// barcode type check for the product's serial-number flag, and have a positive column-i
        /// quantity. Each qualifying row gives a record at its own bin and, when
        /// IsTBDisable.Equals(0) is true, a second one at the first transit bin. Rows without a
        /// barcode still advance k, so the numbers line up with the product lines.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWise(List<StockTransferMultipleBranchesReportData> savingList, int i)
        {
            // One helper instance is reused for the first record of each row; the paired record
            // creates a new one.
            VoucherDataHelper _voucherDataHelper = new VoucherDataHelper();
            XElement objXElement = new XElement("AccountingBarcodes");
            int k = 0;
            foreach (var data in savingList)
            {
                // As in the other row builders, k counts only rows with a positive quantity for
                // column i, including those without a barcode. For received quantities 5, 0, 3,
                // the product lines and the barcode records both get 1 and 2.
                if (GetReceivedQty(i, data) > 0)
                    k = k + 1;
                // Base unit data is loaded for every row, even those later skipped for a zero
                // quantity, because its IsSerialNoProduct flag decides whether the barcode check
                // passes.
                MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.ProductId);
                // The empty-barcode test comes first, so the validation helper is not called for
                // rows without a barcode.
                if (!string.IsNullOrEmpty(data.BarcodeNumber) && new BarcodesValidationHelper().ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                {
                    decimal qty = default(decimal);
                    qty = GetReceivedQty(i, data);
                    if (qty > 0)
                    {
                        // Same 1800-01-01 fallback as in the product builder, so Date1 there and
                        // the expiry here match for the same row.
                        DateTime expiryDate = Convert.ToDateTime("01-01-1800");
                        if (!string.IsNullOrEmpty(data.ExpiryDate))
                            expiryDate = Convert.ToDateTime(data.ExpiryDate);

                        // k is passed twice, once for each of the first two numbering slots. In
                        // this record qty is the third of the three quantity slots after the
                        // subcategory; the bin is data.BinId.
                        XElement objAccountingBarcodesDataXElement = _voucherDataHelper.GetAccountingBarcodesXelementData(
                                                                                     _stbMenuItemId,
                                                                                     _transId,
                                                                                     k,
                                                                                     k,
                                                                                     data.BranchId,
                                                                                     data.LocationId,
                                                                                     data.BinId,
                                                                                     data.BarcodeNumber,
                                                                                     data.ProductId,
                                                                                     data.ColorId,
                                                                                     data.SizeId,
                                                                                     data.BrandId,
                                                                                     data.CategoryId,
                                                                                     data.SubCategoryId,
                                                                                     0,
                                                                                     0,
                                                                                     qty,
                                                                                     0,
                                                                                     data.ConsignmentNo,
                                                                                     data.PartNo2,
                                                                                     data.PRate,
                                                                                     0,
                                                                                     0,
                                                                                     data.SaleRate,
                                                                                     Currency.Id,
                                                                                     data.ExchangeRate,
                                                                                     expiryDate.ToString("yyyy-MM-dd"),
                                                                                     data.MRP,
                                                                                     data.TypeId,
                                                                                     data.SubTypeId,
                                                                                     data.StyleId,
                                                                                     data.VariantId,
                                                                                     0,
                                                                                     0,
                                                                                     0,
                                                                                     string.Empty,
                                                                                     0,
                                                                                     0,
                                                                                     0);
                        objXElement.Add(objAccountingBarcodesDataXElement);

                        // for TB disable
                        if(_summaryData.IsTBDisable.Equals(0))
                        {
                            // The transit-side record moves qty into the second of those quantity
                            // slots and swaps the bin for TransitBinList[0].Id; all other row
                            // values are the same as in the first record.
                            XElement objAccountingBarcodesDataOutXElement = new VoucherDataHelper().GetAccountingBarcodesXelementData(
                                                                                     _stbMenuItemId,
                                                                                     _transId,
                                                                                     k,
                                                                                     k,
                                                                                     data.BranchId,
                                                                                     data.LocationId,
                                                                                     TransitBinList[0].Id,
                                                                                     data.BarcodeNumber,
                                                                                     data.ProductId,
                                                                                     data.ColorId,
                                                                                     data.SizeId,
                                                                                     data.BrandId,
                                                                                     data.CategoryId,
                                                                                     data.SubCategoryId,
                                                                                     0,
                                                                                     qty,
                                                                                     0,
                                                                                     0,
                                                                                     data.ConsignmentNo,
                                                                                     data.PartNo2,
                                                                                     data.PRate,
                                                                                     0,
                                                                                     0,
                                                                                     data.SaleRate,
                                                                                     Currency.Id,
                                                                                     data.ExchangeRate,
                                                                                     expiryDate.ToString("yyyy-MM-dd"),
                                                                                     data.MRP,
                                                                                     data.TypeId,
                                                                                     data.SubTypeId,
                                                                                     data.StyleId,
                                                                                     data.VariantId,
                                                                                     0,
                                                                                     0,
                                                                                     0,
                                                                                     string.Empty,
                                                                                     0,
                                                                                     0,
                                                                                     0);
                            objXElement.Add(objAccountingBarcodesDataOutXElement);
                        }
                       
                    }
                }
            }
            return objXElement;
        }
        #region Private Methods

        /// <summary>
        /// Maps a destination column index to the row's quantity for that column: i = 3 returns
        /// ReceivedQty3. Only 1 to 10 are mapped.
        /// </summary>
        private decimal GetReceivedQty(int i, StockTransferMultipleBranchesReportData data)
        {
            switch (i)
            {
                case 1:
                    return data.ReceivedQty1;
                case 2:
                    return data.ReceivedQty2;
                case 3:
                    return data.ReceivedQty3;
                case 4:
                    return data.ReceivedQty4;
                case 5:
                    return data.ReceivedQty5;
                case 6:
                    return data.ReceivedQty6;
                case 7:
                    return data.ReceivedQty7;
                case 8:
                    return data.ReceivedQty8;
                case 9:
                    return data.ReceivedQty9;
                case 10:
                    return data.ReceivedQty10;
                // Any other index, including 0 and 11, returns 0. Every builder treats that as
                // nothing to send and returns an empty container.
                default:
                    return 0;

            }
        }
        /// <summary>
        /// Looks up the transit bins for a location and returns them as master data entries in the
        /// order the database returns them; it returns an empty list when either id is 0 or less,
        /// or when the call gives back an empty string.
        /// </summary>
        private List<CommonMstData> GetTransitBinsList(long branchId, long locationId)
        {
            List<PrivoLia.CommonMstData> list = new List<PrivoLia.CommonMstData>();
            // Both ids must be positive; branchId is checked here but only locationId is sent to
            // the database.
            if (branchId > 0 && locationId > 0)
            {
                // The request is <Location><LocationData LocationId=…/></Location>.
                XElement xElement = new XElement("Location", new XElement("LocationData", new XAttribute("LocationId", locationId)));
                // The stored procedure and transaction type names are passed as strings built from
                // their enum values, and the result arrives as XML text.
                string beatListAltered = new DataConnHelper().GetResultFromDataBase(SPName.SPOPOSROBBeatListById.ToString(), xElement, TransType.GenericSPOP.ToString());
                // An empty or null result skips parsing and leaves the list empty.
                if (!string.IsNullOrEmpty(beatListAltered))
                {
                    // Each direct child of the returned root becomes one entry; its MstId
                    // attribute must be present, because .Value is read from it without a check.
                    var xDocument = XElement.Parse(beatListAltered);
                    foreach (var item in xDocument.Elements())
                    {
                        CommonMstData commonMstData = new CommonMstData();
                        // Each entry is built from the MstId text by ListHelper; the instance
                        // created on the line above is replaced at once.
                        commonMstData = new ListHelper().GetCommonMstData(item.Attribute("MstId").Value);
                        list.Add(commonMstData);
                    }
                }
            }
            return list;
        }
        #endregion
    }
}
