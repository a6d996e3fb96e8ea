/*
 * Builds the XML sections for an ad hoc sales voucher from product summaries and body rows. A
 * report filter element is built from the selected dates, branch and product type, and a
 * per-product quantity summary is built from the loaded rows. The header, products, stock ledger,
 * stock valuation and accounting barcode elements are built from the body rows. All of these read
 * the shared fields _transId, currencyId and _summaryData, and the header, ledger and barcode
 * sections take branch, location and bin from the first filter row, so those fields must be set
 * before building. Each row-wise builder numbers its rows from 1 in bodyList order on every call,
 * so the sections line up when given the same list.
 */
namespace PrivoLia
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;

    #endregion

    /// <summary>
    /// Holds the selection state for the ad hoc sales screen and turns it into the XML that makes
    /// up a voucher; the fields are public and are read directly by the builder methods below.
    /// </summary>
    public class AdhocSalesViewModel
    {
        /// <summary>
        /// Voucher Transaction ID
        /// </summary>
        public long _transId = 0;

        /// <summary>
        /// Selected CurrencyId
        /// </summary>
        public long currencyId = 0;

        /// <summary>
        /// Selected Branch ( Optional )
        /// </summary>
        public List<CommonMstData> BranchList;

        /// <summary>
        /// Selected Product Type ( Optional )
        /// </summary>
        public List<CommonMstData> ProductTypeList;

        /// <summary>
        /// Selected FilterData
        /// </summary>
        public AdhocSalesData _summaryData;

        /// <summary>
        /// Selected FilterData
        /// </summary>
        public List<AdhocSalesData> _summaryDataSource;

        #region Constructor

        /// <summary>
        /// The Constructor Of AdhocSalesViewModel
        /// </summary>
        public AdhocSalesViewModel()
        {
            // Creating the summary and the three lists here means the fields are never null on a
            // new instance, so the builders that read _summaryData do not fail on the object
            // itself.
            _summaryData = new AdhocSalesData();
            _summaryDataSource = new List<AdhocSalesData>();
            BranchList = new List<CommonMstData>();
            ProductTypeList = new List<CommonMstData>();
        }
        #endregion

        #region GetReportFilterXElement

        /// <summary>
        /// Gets the report filter x element.
        /// </summary>
        /// <param name="menuItemId">The menu item identifier.</param>
        /// <returns></returns>
        public XElement GetReportFilterXElement(int menuItemId)
        {
            // Produces a ReportData root with one Options child. The dates come from the summary's
            // yyyyMMdd-formatted properties, and the ids from its Branch and ProductType objects,
            // so both of those must be set before the call.
            var xelem = new XElement(
                "ReportData",
                new XElement(
                    "Options",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("FromDate", this._summaryData.FromDateAsyyyyMMdd),
                    new XAttribute("ToDate", this._summaryData.ToDateAsyyyyMMdd),
                    new XAttribute("BranchId", this._summaryData.Branch.Id),
                    new XAttribute("TypeId", this._summaryData.ProductType.Id)));
            return xelem;
        }
        #endregion

        #region GetReportData ( List<AdhocSalesData> To List<AdhocSalesData> )

        /// <summary>
        /// Gets the report data.
        /// </summary>
        /// <param name="filterList">The filter list.</param>
        /// <returns></returns>
        public List<AdhocSalesData> GetReportData(List<AdhocSalesData> filterList)
        {
            // Collapses the input into one summary row per distinct ProductId; an empty input
            // gives an empty list, and a null input throws from Select.
            var returnList = new List<AdhocSalesData>();

            var products = filterList.Select(x => x.ProductId).Distinct().ToList();

            // The distinct list comes from ToList, so in practice this check only skips the loop
            // when the input had no rows.
            if (products != null && products.Count > 0)
            {
                foreach (var productId in products)
                {
                    // Every id in the distinct list came from filterList, so each pass finds at
                    // least one matching row.
                    var currentList =
                        filterList.Where(x => x.ProductId.Equals(productId)).ToList();

                    if (currentList != null && currentList.Count > 0)
                    {
                        var summary = new AdhocSalesData();
                        // Product and ProductId are copied from the first matching row; any other
                        // per-row values such as branch or location are not carried into the
                        // summary.
                        summary.Product = currentList[0].Product;
                        summary.ProductId = currentList[0].ProductId;
                        // Quantities of all rows for the product are added up, e.g. rows of 2 and
                        // 3 for the same product give a TotalQty of 5.
                        summary.TotalQty = currentList.Sum(x => x.Qty);
                        // The balance subtracts the new summary's own ReducedQty as it stands
                        // right after construction, cast to decimal, not any value from the input
                        // rows.
                        summary.BalanceQty = summary.TotalQty - (decimal)summary.ReducedQty;

                        returnList.Add(summary);
                    }
                }
            }

            return returnList;
        }
        #endregion

        #region GetHeaderDataXElement ( List<AdhocSalesData> To Xml )

        /// <summary>
        /// Gets the header data x element.
        /// </summary>
        /// <param name="filterList">The filter list.</param>
        /// <returns></returns>
        public XElement GetHeaderDataXElement(List<AdhocSalesData> filterList)
        {
            // The Header element wraps exactly one HeaderData child.
            var returnXelem = new XElement("Header");

            // Reads filterList[0], so an empty list throws ArgumentOutOfRangeException. The
            // voucher date is the selected to-date, while DueDate, RefBillDate and LRDate are
            // today's date as yyyy-MM-dd. ExchangeRate is fixed at 1, CurrencyId comes from the
            // field, and most account and dimension ids are sent as 0 or empty.
            var xelem = new XElement(
                "HeaderData",
                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AdhocSales)),
                new XAttribute("TransId", this._transId),
                new XAttribute("Date", this._summaryData.ToDateAsyyyyMMdd),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", filterList[0].BranchId),
                new XAttribute("LocationId", filterList[0].LocationId),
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
                new XAttribute("RouteId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", 0),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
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
                new XAttribute("Driver", 0),
                new XAttribute("CurrencyId", this.currencyId),
                new XAttribute("ExchangeRateTypeId", 0),
                new XAttribute("ExchangeRate", 1),
                new XAttribute("BinId", filterList[0].BinId),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            returnXelem.Add(xelem);

            return returnXelem;
        }
        #endregion

        #region GetProductsDataXElementRowWise

        /// <summary>
        /// Gets the products data x element row wise.
        /// </summary>
        /// <param name="bodyList">The body list.</param>
        /// <param name="binId">The bin identifier.</param>
        /// <returns></returns>
        public XElement GetProductsDataXElementRowWise(List<AccountingPOSBodyData> bodyList, long binId)
        {
            // The Products element gets one ProductsData child per body row, in list order.
            var returnXelem = new XElement("Products");

            // The row counter starts at 0 and is raised before use, so the first row is numbered
            // 1.
            var increment = 0;

            foreach (var product in bodyList)
            {
                increment++;
                // The row number is written back onto the caller's body item, so after this call
                // each item's RNo matches the RNo in its XML row.
                product.RNo = increment;

                // Discounts and taxes are all sent as 0, and Net repeats Gross. Several slots
                // carry other product fields: ProfitCentreId holds ManualBarcode, CostCentreId
                // IsUnique, AreaId, BeatId and RouteId the brand, category and subcategory ids,
                // and Narration2 and Narration3 PartNo2 and ConsignmentNo. BinId comes from the
                // parameter, not from a filter row. DueDate is a raw DateTime, so it is written
                // with a time part, unlike the yyyy-MM-dd dates. Every nested object read here
                // must be non-null or the row throws.
                var xelem = new XElement(
                    "ProductsData",
                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AdhocSales)),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("RNo", increment),
                    new XAttribute("PendingId", 0),
                    new XAttribute("ProductId", product.Product.Id),
                    new XAttribute("ContraAccountId", 0),
                    new XAttribute("UnitId", product.Unit.Id),
                    new XAttribute("Qty", product.Qty),
                    new XAttribute("CF", product.CF),
                    new XAttribute("FreeUnitId", 0),
                    new XAttribute("FreeQty", 0),
                    new XAttribute("FreeCF", 0),
                    new XAttribute("MRP", product.MRP),
                    new XAttribute("MRPAmount", product.MRPAmount),
                    new XAttribute("Rate", product.Rate),
                    new XAttribute("Gross", product.Gross),
                    new XAttribute("DiscRate", 0),
                    new XAttribute("Disc", 0),
                    new XAttribute("AddlDiscRate", 0),
                    new XAttribute("AddlDisc", 0),
                    new XAttribute("GrossMinusDisc", 0),
                    new XAttribute("AssVal", 0),
                    new XAttribute("ServiceTaxRate", 0),
                    new XAttribute("ServiceTax", 0),
                    new XAttribute("BEDRate", 0),
                    new XAttribute("BED", 0),
                    new XAttribute("EdCessRate", 0),
                    new XAttribute("EdCess", 0),
                    new XAttribute("SHEdCessRate", 0),
                    new XAttribute("SHEdCess", 0),
                    new XAttribute("CSTRate", 0),
                    new XAttribute("CST", 0),
                    new XAttribute("VATRate", 0),
                    new XAttribute("VAT", 0),
                    new XAttribute("Net", product.Gross),
                    new XAttribute("ExecutiveId", product.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", product.ManualBarcode),
                    new XAttribute("CostCentreId", product.IsUnique),
                    new XAttribute("BinId", binId),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AreaId", product.Brand.Id),
                    new XAttribute("BeatId", product.Category.Id),
                    new XAttribute("RouteId", product.SubCategory.Id),
                    new XAttribute("LocationId", 0),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("LineInfo", product.LineInfo),
                    new XAttribute("SizeId", product.Size.Id),
                    new XAttribute("ColorId", product.Color.Id),
                    new XAttribute("DueDate", DateTime.Now),
                    new XAttribute("Narration1", product.Narration1),
                    new XAttribute("Narration2", product.PartNo2),
                    new XAttribute("Narration3", product.ConsignmentNo),
                    new XAttribute("Narration4", product.Narration4),
                    new XAttribute("Narration5", product.Narration5),
                    new XAttribute("Date1", product.ExpiryDateAsString),
                    new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("CustomsDutyRate", decimal.Zero),
                    new XAttribute("CustomsDuty", decimal.Zero),
                    new XAttribute("AddlDutyRate", decimal.Zero),
                    new XAttribute("AddlDuty", decimal.Zero),
                    new XAttribute("TypeId", product.Type.Id),
                    new XAttribute("SubTypeId", product.SubType.Id),
                    new XAttribute("StyleId", product.Style.Id),
                    new XAttribute("VariantId", product.Variant.Id),
                    new XAttribute("MarginRate", product.MarginPercentage),
                    new XAttribute("SDiscRate", product.SaleDiscPercentage),
                    new XAttribute("RackId", product.Rack.Id),
                    new XAttribute("StyleNo", product.StyleNo),
                    new XAttribute("UPLUG", product.UPLUG));

                // Rows are appended in the order they were numbered, so the document order matches
                // RNo.
                returnXelem.Add(xelem);
            }

            return returnXelem;
        }
        #endregion

        #region GetStockLedgerDataXElementRowWiseForOutput

        /// <summary>
        /// Gets the stock ledger data x element row wise for output.
        /// </summary>
        /// <param name="bodyList">The body list.</param>
        /// <param name="filterList">The filter list.</param>
        /// <returns></returns>
        public XElement GetStockLedgerDataXElementRowWiseForOutput(List<AccountingPOSBodyData> bodyList, List<AdhocSalesData> filterList)
        {
            // The StockLedger element gets one entry per body row, built by VoucherDataHelper.
            var returnXelem = new XElement("StockLedger");

            // Numbering restarts at 1 here, so with the same bodyList each ledger row lines up
            // with the products row of the same RNo.
            var increment = 0;

            foreach (var product in bodyList)
            {
                increment++;

                // The two branches pass the same values except the line info argument: with
                // EnableRMA on, the row's LineInfo is passed, otherwise an empty string. Both
                // branches read filterList[0], so an empty filter list throws once bodyList has a
                // row.
                if (LoginUserOptions.EnableRMA)
                {
                    // Passes the base-unit quantity QtyInBase rather than Qty, with Gross as the
                    // value, and the selected to-date as the entry date.
                    var xelem =
                    new VoucherDataHelper().GetStockLedgerDataXElement(
                        Convert.ToInt32(MenuItemId.AdhocSales), 
                        this._transId, 
                        increment, 
                        this._summaryData.ToDateAsyyyyMMdd, 
                        filterList[0].BranchId, 
                        filterList[0].LocationId, 
                        product.Product.Id, 
                        0, 
                        0, 
                        product.QtyInBase, 
                        product.Gross, 
                        product.Size.Id, 
                        product.Color.Id, 
                        filterList[0].BinId, 
                        0, 
                        product.LineInfo, 
                        0);

                    returnXelem.Add(xelem);
                }
                else
                {
                    // Same call as the RMA branch except that line info is always empty.
                    var xelem =
                    new VoucherDataHelper().GetStockLedgerDataXElement(
                        Convert.ToInt32(MenuItemId.AdhocSales), 
                        this._transId, 
                        increment, 
                        this._summaryData.ToDateAsyyyyMMdd, 
                        filterList[0].BranchId, 
                        filterList[0].LocationId, 
                        product.Product.Id, 
                        0, 
                        0, 
                        product.QtyInBase, 
                        product.Gross, 
                        product.Size.Id, 
                        product.Color.Id, 
                        filterList[0].BinId, 
                        0, 
                        string.Empty, 
                        0);

                    returnXelem.Add(xelem);
                }
            }

            // Returns an empty StockLedger element when bodyList is empty, without reading the
            // filter list.
            return returnXelem;
        }
        #endregion

        #region GetStockValuationDataXElementRowWiseForOutput

        /// <summary>
        /// Gets the stock valuation data x element row wise for output.
        /// </summary>
        /// <param name="bodyList">The body list.</param>
        /// <param name="filterList">The filter list.</param>
        /// <returns></returns>
        public XElement GetStockValuationDataXElementRowWiseForOutput(List<AccountingPOSBodyData> bodyList, List<AdhocSalesData> filterList)
        {
            // The StockValuation element gets one entry per body row, numbered from 1 like the
            // other row-wise sections.
            var returnXelem = new XElement("StockValuation");

            var increment = 0;

            foreach (var product in bodyList)
            {
                increment++;

                // Bin comes from the first filter row and quantity from QtyInBase. Gross is passed
                // twice, the second time multiplied by 1, so both values are equal, followed by
                // the selected currencyId and a constant 1.
                var xelem =
                    new VoucherDataHelper().GetStockValuationDataXElement(
                        Convert.ToInt32(MenuItemId.AdhocSales), 
                        this._transId, 
                        increment, 
                        this._summaryData.ToDateAsyyyyMMdd, 
                        filterList[0].BinId, 
                        product.Product.Id, 
                        0, 
                        0, 
                        0, 
                        product.QtyInBase, 
                        product.Gross, 
                        product.Gross * 1, 
                        this.currencyId, 
                        1, 
                        0);

                returnXelem.Add(xelem);
            }

            return returnXelem;
        }
        #endregion

        #region GetProductsBarcodeDataXElementRowWiseForAccountingShortages

        /// <summary>
        /// Gets the products barcode data x element row wise for accounting shortages.
        /// </summary>
        /// <param name="bodyList">The body list.</param>
        /// <param name="filterList">The filter list.</param>
        /// <returns></returns>
        public XElement GetProductsBarcodeDataXElementRowWiseForAccountingShortages(
            List<AccountingPOSBodyData> bodyList, 
            List<AdhocSalesData> filterList)
        {
            // One helper instance is reused for every row in the loop.
            var observe = new VoucherDataHelper();
            var returnXelem = new XElement("AccountingBarcodes");

            var increment = 0;
            // Two counters are kept: increment numbers every body row, while transDetailId only
            // counts rows that get emitted. For example, with three rows where the second fails
            // the check, the emitted rows carry transDetailId 1 and 2 and increment 1 and 3.
            var transDetailId = 0;

            foreach (var product in bodyList)
            {
                increment++;

                // Loads the product's base unit master data by product id on every row; its
                // IsSerialNoProduct flag drives the check below.
                var baseUnitData =
                    new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Product.Id);

                // The validation returns a bool stored under the name errorMessage; a row is
                // written only when that value is true.
                var errorMessage =
                    new BarcodesValidationHelper().ValidationForAllBarcodeTypes(
                        baseUnitData.IsSerialNoProduct);

                if (errorMessage)
                {
                    // The detail counter is raised only inside the check, so rows that are skipped
                    // leave no gap in transDetailId.
                    transDetailId++;

                    // Branch, location and bin come from the first filter row, while product
                    // attributes, rates, consignment and part numbers, expiry date and currencyId
                    // come from the body row; the fixed zeros fill slots this voucher type does
                    // not use.
                    var xelem =
                        observe.GetAccountingBarcodesXelementData(
                            Convert.ToInt32(MenuItemId.AdhocSales), 
                            this._transId, 
                            transDetailId, 
                            increment, 
                            filterList[0].BranchId, 
                            filterList[0].LocationId, 
                            filterList[0].BinId,
                            product.LineInfo, 
                            product.Product.Id, 
                            product.Color.Id, 
                            product.Size.Id,
                            product.Brand.Id, 
                            product.Category.Id, 
                            product.SubCategory.Id, 
                            0, 
                            0,
                            product.Qty,
                            product.Rate, 
                            product.ConsignmentNo, 
                            product.PartNo2, 
                            product.PRate, 
                            product.RatioWithVAT,
                            product.RatioWithoutVAT, 
                            product.SalesRate, 
                            this.currencyId, 
                            product.ExchangeRate, 
                            product.ExpiryDateAsString,
                            product.MRP,
                            product.Type.Id, 
                            product.SubType.Id, 
                            product.Style.Id, 
                            product.Variant.Id,
                            product.MarginPercentage, 
                            product.SaleDiscPercentage, 
                            product.Rack.Id,
                            product.StyleNo,
                            product.UPLUG,
                            0,
                            0);

                    returnXelem.Add(xelem);
                }
            }

            // The AccountingBarcodes element may be empty even when bodyList is not, when no row
            // passes the check.
            return returnXelem;
        }
        #endregion
    }
}
