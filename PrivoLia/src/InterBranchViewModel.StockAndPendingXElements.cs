/*
 * Turns the rows of _bodyDataSource and the values in _headerData into XElement fragments, each a
 * root element holding one child per emitted row, for products, pending entries, stock ledger,
 * stock valuation, accounting barcodes and a funds-transfer header. Most row methods number rows
 * with a local rno starting at 1 and skip the final entry of _bodyDataSource. Stock and barcode
 * methods may add a second child per row for the transit bin, but only while
 * _headerData.IsTBDisable is 0. The products method writes item.RNo, and the pending methods
 * advance _pendingId and write item.PendingId, which the update variant reads back unchanged.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class InterBranchViewModel
    {
        /// <summary>
        /// Builds the Products element: one ProductsData child per row carrying the row's product,
        /// unit, quantity, conversion factor, rate, gross, executive, transit bin, from-location
        /// and LineInfo, with every tax, discount and analysis column fixed at zero or empty.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement xElement = new XElement("Products");

            // rno is both the 1-based row number written out and the count of rows already
            // emitted, so the guard below stops once Count - 1 rows are done.
            int rno = 0;

            foreach (var item in _bodyDataSource)
            {
                // With Count 4, rows get rno 1, 2 and 3, and the fourth entry fails the test (3 <
                // 3 is false) and is skipped; with Count 0 or 1 the result is an empty Products
                // element.
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno++;
                    // The row number is written back onto the item, so the item keeps the RNo used
                    // in this XML after the call returns.
                    item.RNo = rno;

                    // DueDate, Date1, Date2 and Date3 come from the machine clock at build time,
                    // formatted as year-month-day, not from the voucher date in _headerData.
                    XElement xElementChild = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", rno), new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", item.Product.Id), new XAttribute("ContraAccountId", 0), new XAttribute("UnitId", item.Unit.Id),
                        new XAttribute("Qty", item.Qty), new XAttribute("CF", item.CF), new XAttribute("FreeUnitId", 0), new XAttribute("FreeQty", 0),
                        new XAttribute("FreeCF", 0), new XAttribute("MRP", 0), new XAttribute("MRPAmount", 0), new XAttribute("Rate", item.Rate),
                        new XAttribute("Gross", item.Gross), new XAttribute("DiscRate", 0.0), new XAttribute("Disc", 0.0), new XAttribute("AddlDiscRate", 0.0),
                        new XAttribute("AddlDisc", 0.0), new XAttribute("GrossMinusDisc", 0.0), new XAttribute("AssVal", 0.0), new XAttribute("ServiceTaxRate", 0.0),
                        new XAttribute("ServiceTax", 0.0), new XAttribute("BEDRate", 0.0), new XAttribute("BED", 0.0), new XAttribute("EdCessRate", 0.0),
                        new XAttribute("EdCess", 0.0), new XAttribute("SHEdCessRate", 0.0), new XAttribute("SHEdCess", 0.0), new XAttribute("CSTRate", 0.0),
                        new XAttribute("CST", 0.0), new XAttribute("VATRate", 0.0), new XAttribute("VAT", 0.0), new XAttribute("Net", 0.0),
                        new XAttribute("ExecutiveId", item.Executive.Id), new XAttribute("DepartmentId", 0), new XAttribute("DivisionId", 0), new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0), new XAttribute("CostCentreId", 0), new XAttribute("BinId", item.TransitBin.Id),
                        new XAttribute("WarehouseId", 0), new XAttribute("AreaId", 0), new XAttribute("BeatId", 0), new XAttribute("RouteId", 0),
                        new XAttribute("LocationId", item.FromLocation.Id), new XAttribute("AgentId", 0), new XAttribute("TransporterId", 0), 
                        new XAttribute("LineInfo", item.LineInfo), new XAttribute("SizeId", 0), new XAttribute("ColorId", 0), new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")), 
                        new XAttribute("Narration1", string.Empty), new XAttribute("Narration2", string.Empty), new XAttribute("Narration3", string.Empty), 
                        new XAttribute("Narration4", string.Empty), new XAttribute("Narration5", string.Empty),new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")), 
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("CustomsDutyRate", decimal.Zero), 
                        new XAttribute("CustomsDuty", decimal.Zero), new XAttribute("AddlDutyRate", decimal.Zero), new XAttribute("AddlDuty", decimal.Zero), new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0), new XAttribute("StyleId", 0), new XAttribute("VariantId", 0), new XAttribute("MarginRate", decimal.Zero),
                        new XAttribute("SDiscRate", decimal.Zero), new XAttribute("RackId", 0), new XAttribute("StyleNo", string.Empty),
                        new XAttribute("UPLUG", 0));


                    xElement.Add(xElementChild);
                }
            }

            return xElement;
        }

        /// <summary>
        /// Builds the Pending element for a stock transfer: one PendingData row per item, with the
        /// product as PendingItemId, the quantity as PendingValue, the header branch as both
        /// PendingBranchId and PendingBaseId, and the header ToBranch as PendingToBranchId.
        /// </summary>
        public XElement GetPendingDataXElementForSTB(LandevelEnums.PendingType pendingType)
        {
            XElement xElement = new XElement("Pending");
            int rno = 0;

            foreach (var item in _bodyDataSource)
            {
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno++;
                    // Only rows without an id get a new one, taken by pre-incrementing the shared
                    // _pendingId counter; with _pendingId at 10 and two new rows, they get 11 and
                    // 12 and the counter ends at 12. Rows that already have an id keep it, so a
                    // second call does not renumber them.
                    if (item.PendingId.Equals(0))
                    {
                        _pendingId++;
                        item.PendingId = _pendingId;
                    }

                    // PendingTypeId is the numeric value of the pendingType enum member passed in.
                    XElement xElementChild = new XElement("PendingData",
                        new XAttribute("PendingId", item.PendingId), new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rno), new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)), new XAttribute("PendingBranchId", _headerData.Branch.Id),
                        new XAttribute("PendingBaseId", _headerData.Branch.Id), new XAttribute("PendingItemId", item.Product.Id),
                        new XAttribute("PendingValue", item.Qty), new XAttribute("PendingToBranchId", _headerData.ToBranch.Id));

                    xElement.Add(xElementChild);
                }
            }

            return xElement;
        }

        /// <summary>
        /// Same rows and the same last-entry skip as GetPendingDataXElementForSTB, but
        /// item.PendingId is written as it stands and _pendingId is never touched, so rows still at
        /// 0 go out with PendingId 0.
        /// </summary>
        public XElement GetPendingDataXElementForSTBAtUpdate(LandevelEnums.PendingType pendingType)
        {
            XElement xElement = new XElement("Pending");
            int rno = 0;

            foreach (var item in _bodyDataSource)
            {
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno++;

                    XElement xElementChild = new XElement("PendingData",
                        new XAttribute("PendingId", item.PendingId), new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rno), new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)), new XAttribute("PendingBranchId", _headerData.Branch.Id),
                        new XAttribute("PendingBaseId", _headerData.Branch.Id), new XAttribute("PendingItemId", item.Product.Id),
                        new XAttribute("PendingValue", item.Qty), new XAttribute("PendingToBranchId", _headerData.ToBranch.Id));

                    xElement.Add(xElementChild);
                }
            }

            return xElement;
        }

        /// <summary>
        /// Builds StockLedger rows for the receiving side. Each row gives a child for the header
        /// branch, location and storage bin, with QtyInBase and Gross in the two value slots right
        /// after the product id, and, while IsTBDisable is 0, a second child for BranchTransfered,
        /// the item's FromLocation and TransitBin, with those values moved to the next two slots
        /// and the first pair zero.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            XElement xElement = new XElement("StockLedger");
            int rno = 0;
            
            foreach (var item in _bodyDataSource)
            {
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno++;

                    //For To Branch
                    XElement xElementChild = new VoucherDataHelper().GetStockLedgerDataXElement(this._menuItemId, _transId, rno, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id,
                        item.Product.Id, item.QtyInBase, item.Gross, decimal.Zero, decimal.Zero, item.Size.Id, item.Color.Id, _headerData.StorageBin.Id, item.CostCentre.Id, string.Empty, 0);

                    xElement.Add(xElementChild);


                    //For Trasnit Branch (From Branch)

                    if (_headerData.IsTBDisable.Equals(0))
                    {
                        // Both children of a row carry the same rno, so with IsTBDisable at 0 a
                        // three-row grid yields six elements numbered 1, 1, 2, 2, 3, 3.
                        XElement xElementChild1 = new VoucherDataHelper().GetStockLedgerDataXElement(this._menuItemId, _transId, rno, _headerData.DateAsString, _headerData.BranchTransfered.Id, item.FromLocation.Id,
                        item.Product.Id, decimal.Zero, decimal.Zero, item.QtyInBase, item.Gross, item.Size.Id, item.Color.Id, item.TransitBin.Id, item.CostCentre.Id, string.Empty, 0);

                        xElement.Add(xElementChild1);
                    }

                }
            }

            return xElement;
        }

        /// <summary>
        /// Builds StockValuation rows for the receiving side with the same pairing: a storage-bin
        /// child holding QtyInBase, AssVal and its converted value in the first three value slots,
        /// and a transit-bin child holding them in the next three.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInput()
        {
            XElement xElement = new XElement("StockValuation");
            int rno = 0;
           
            foreach (var item in _bodyDataSource)
            {
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno++;

                    //For To Branch
                    XElement xElementChild = new VoucherDataHelper().GetStockValuationDataXElement(this._menuItemId, _transId, rno, _headerData.DateAsString, _headerData.StorageBin.Id, 
                        item.Product.Id, item.QtyInBase, item.AssVal, item.AssVal * _headerData.ExchangeRate, decimal.Zero, decimal.Zero, decimal.Zero, _headerData.Currency.Id, _headerData.ExchangeRate, 0);

                    // The converted value is AssVal multiplied by _headerData.ExchangeRate; AssVal
                    // 200 at ExchangeRate 0.5 gives 100, and an ExchangeRate of 0 makes it 0 while
                    // AssVal itself is still passed unchanged.
                    xElement.Add(xElementChild);


                    //For Trasnit Branch (From Branch)
                    if (_headerData.IsTBDisable.Equals(0))
                    {
                        XElement xElementChild1 = new VoucherDataHelper().GetStockValuationDataXElement(this._menuItemId, _transId, rno, _headerData.DateAsString, item.TransitBin.Id,
                        item.Product.Id, decimal.Zero, decimal.Zero, decimal.Zero, item.QtyInBase, item.AssVal, item.AssVal * _headerData.ExchangeRate, _headerData.Currency.Id, _headerData.ExchangeRate, 0);

                        xElement.Add(xElementChild1);
                    }

                }
            }

            return xElement;
        }

        /// <summary>
        /// Mirrors GetStockLedgerDataXElementRowWiseForInput for the sending side: the storage-bin
        /// child puts QtyInBase and AssVal in the second value pair and the transit child puts them
        /// in the first pair.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            XElement xElement = new XElement("StockLedger");
            int rno = 0;

            foreach (var item in _bodyDataSource)
            {
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno++;

                    //For From Branch
                    XElement xElementChild = new VoucherDataHelper().GetStockLedgerDataXElement(this._menuItemId, _transId, rno, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id,
                        item.Product.Id, decimal.Zero, decimal.Zero, item.QtyInBase, item.AssVal, 0, 0, _headerData.StorageBin.Id, item.CostCentre.Id, string.Empty, 0);

                    xElement.Add(xElementChild);

                    //For Trasnit Branch (To Branch)
                    if (_headerData.IsTBDisable.Equals(0))
                    {
                        // Unlike the input method, the transit child keeps the header Branch and
                        // Location and switches only the bin, to _headerData.TransitBin; both
                        // children here pass 0 for size and color instead of the item's values.
                        XElement xElementChild1 = new VoucherDataHelper().GetStockLedgerDataXElement(this._menuItemId, _transId, rno, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id,
                       item.Product.Id, item.QtyInBase, item.AssVal, decimal.Zero, decimal.Zero, 0, 0, _headerData.TransitBin.Id, item.CostCentre.Id, string.Empty, 0);

                        xElement.Add(xElementChild1);
                    }                   
                }
            }

            return xElement;
        }

        /// <summary>
        /// Mirrors the input valuation method with the slots swapped: the storage-bin child carries
        /// quantity, AssVal and converted value in the second group of three, and the header
        /// TransitBin child carries them in the first group.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForOutput()
        {
            XElement xElement = new XElement("StockValuation");
            int rno = 0;

            foreach (var item in _bodyDataSource)
            {
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno++;

                    //For From Branch
                    XElement xElementChild = new VoucherDataHelper().GetStockValuationDataXElement(this._menuItemId, _transId, rno, _headerData.DateAsString, _headerData.StorageBin.Id,
                        item.Product.Id, decimal.Zero, decimal.Zero, decimal.Zero, item.QtyInBase, item.AssVal, item.AssVal * _headerData.ExchangeRate, _headerData.Currency.Id, _headerData.ExchangeRate, 0);

                    xElement.Add(xElementChild);


                    //For Trasnit Branch (To Branch)
                    if (_headerData.IsTBDisable.Equals(0))
                    {
                        XElement xElementChild1 = new VoucherDataHelper().GetStockValuationDataXElement(this._menuItemId, _transId, rno, _headerData.DateAsString, _headerData.TransitBin.Id,
                        item.Product.Id, item.QtyInBase, item.AssVal, item.AssVal * _headerData.ExchangeRate, decimal.Zero, decimal.Zero, decimal.Zero, _headerData.Currency.Id, _headerData.ExchangeRate, 0);

                        xElement.Add(xElementChild1);
                    }
                }
            }

            return xElement;
        }

        /// <summary>
        /// Builds AccountingBarcodes rows for outgoing stock. One VoucherDataHelper instance is
        /// reused for every row, and the product master record is looked up once per row to feed
        /// the barcode-type check.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWise()
        {
            VoucherDataHelper voucherDataHelper = new VoucherDataHelper();

            XElement xElement = new XElement("AccountingBarcodes");
            int rno = 0;
            // rno counts every row looked at, while sno counts only rows that produce barcode
            // elements, so the two diverge as soon as a row is skipped.
            int sno = 0;
            

            foreach (var item in _bodyDataSource)
            {
                // This guard compares with Count rather than Count - 1, so every entry, the last
                // one included, is considered here.
                if (rno < _bodyDataSource.Count)
                {
                    rno++;

                    // The master lookup runs before the LineInfo test, so it happens even for rows
                    // that are then skipped.
                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);

                    // A row is emitted only if it has LineInfo text and
                    // bvh.ValidationForAllBarcodeTypes accepts the product's IsSerialNoProduct
                    // flag; with three rows where only the second and third pass, they go out with
                    // rno 2 and 3 and sno 1 and 2.
                    if (!string.IsNullOrEmpty(item.LineInfo) && bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                    {
                        sno++;

                        XElement xElementChild = voucherDataHelper.GetAccountingBarcodesXelementData(this._menuItemId, _transId, sno, rno, _headerData.Branch.Id, _headerData.Location.Id,
                            _headerData.StorageBin.Id, item.LineInfo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, 
                            decimal.Zero, decimal.Zero, item.Qty, item.Rate, item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, 
                            item.SalesRate, item.CurrencyId, _headerData.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, 
                            item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, item.UPLUG, item.SchemeQty, item.SchemeDiscRate);

                        xElement.Add(xElementChild);


                        //For To Branch
                        if (_headerData.IsTBDisable.Equals(0))
                        {
                            // The transit child repeats the row with the same sno and rno but the
                            // header TransitBin, with item.Qty moved from the third to the second
                            // of the three value slots, and it takes ExchangeRate from the item
                            // rather than from the header as the first child does.
                            XElement xElementChild1 = voucherDataHelper.GetAccountingBarcodesXelementData(this._menuItemId, _transId, sno, rno, _headerData.Branch.Id, _headerData.Location.Id,
                            _headerData.TransitBin.Id, item.LineInfo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id,
                            decimal.Zero, item.Qty, decimal.Zero, item.Rate, item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT,
                            item.SalesRate, item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, 
                            item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, item.UPLUG, item.SchemeQty, item.SchemeDiscRate);

                            xElement.Add(xElementChild1);
                        }
                    }
                }
            }

            return xElement;
        }

        /// <summary>
        /// Builds AccountingBarcodes rows for stock received from another branch; unlike the sales
        /// variant it skips the final entry, does not require LineInfo, and writes the transit
        /// child before the receiving one.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForStockRecivedFromBranch()
        {
            VoucherDataHelper voucherDataHelper = new VoucherDataHelper();

            XElement xElement = new XElement("AccountingBarcodes");
            int rno = 0;
            int sno = 0;


            foreach (var item in _bodyDataSource)
            {
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno++;

                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);

                    // Only the barcode-type check gates a row here; sno advances even when the
                    // transit child is not written, so the receiving child keeps the same sno
                    // either way.
                    if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                    {
                        sno++;

                        if (_headerData.IsTBDisable.Equals(0))
                        {

                            // Transit child: the sending branch from BranchTransfered, the item's
                            // FromLocation and TransitBin, with item.Qty in the third value slot.
                            XElement xElementChild = voucherDataHelper.GetAccountingBarcodesXelementData(this._menuItemId, _transId, sno, rno, _headerData.BranchTransfered.Id,
                            item.FromLocation.Id, item.TransitBin.Id, item.LineInfo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id,
                            decimal.Zero, decimal.Zero, item.Qty, item.Rate, item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT,
                            item.SalesRate, item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id,
                            item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, item.UPLUG, item.SchemeQty, item.SchemeDiscRate);

                            xElement.Add(xElementChild);

                        }
                        //For To Branch
                        XElement xElementChild1 = voucherDataHelper.GetAccountingBarcodesXelementData(this._menuItemId, _transId, sno, rno, _headerData.Branch.Id, _headerData.Location.Id,
                            _headerData.StorageBin.Id, item.LineInfo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id,
                            decimal.Zero, item.Qty, decimal.Zero, item.Rate, item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT,
                            item.SalesRate, item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id,
                            item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo,  item.UPLUG, item.SchemeQty, item.SchemeDiscRate);

                        // The receiving child is always added for a passing row, with the header
                        // branch, location and StorageBin, item.Qty in the second value slot, and
                        // the item's ExchangeRate like the transit child.
                        xElement.Add(xElementChild1);
                    }
                }
            }

            return xElement;
        }

        /// <summary>
        /// Builds a Pending element with exactly one row for the whole voucher rather than per
        /// item: the next value of the shared _pendingId counter, RNo 0, the header Account as
        /// PendingBaseId, the header Amount as PendingValue and the header Branch as both branch
        /// ids.
        /// </summary>
        public XElement GetPendingDataXElementForAuthorization(LandevelEnums.PendingType pendingType)
        {
            XElement xElement = new XElement("Pending");

            long pid = 0;
            // Every call consumes a new id, so two calls for the same voucher give two different
            // PendingIds, such as 6 and then 7 when the counter starts at 5.
            _pendingId++;
            pid = _pendingId;

            // Convert.ToInt32(true) is 1, so PendingItemId is always 1 in this row.
            XElement xElementChild = new XElement("PendingData",
                new XAttribute("PendingId", pid), new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                new XAttribute("RNo", 0), new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)), new XAttribute("PendingBranchId", _headerData.Branch.Id),
                new XAttribute("PendingBaseId", _headerData.Account.Id), new XAttribute("PendingItemId", Convert.ToInt32(true)),
                new XAttribute("PendingValue", _headerData.Amount), new XAttribute("PendingToBranchId", _headerData.Branch.Id));

            xElement.Add(xElementChild);

            return xElement;
        }

        /// <summary>
        /// Builds the Header element with a single HeaderData row from _headerData: branch,
        /// executive, division, cost centre, reference bill, remarks, currency, exchange rate
        /// settings and storage bin, with account, tax and analysis ids fixed at 0.
        /// </summary>
        public XElement GetHeaderDataXElementForFundsTransferToBranch()
        {
            XElement xElement = new XElement("Header");

            // TaxTypeId is filled with the requested branch's id, DueDate and LRDate with today's
            // date from the machine clock, and BRSClearDate with LoginUserSession._defaultDate
            // rather than anything on the header.
            XElement xElementChild = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("BranchId", _headerData.Branch.Id), new XAttribute("LocationId", 0),
                new XAttribute("WarehouseId", 0), new XAttribute("AccountId", 0), new XAttribute("ContraAccountId", 0), new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0), new XAttribute("VoucherTypeId", 0), new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0), new XAttribute("DivisionId", _headerData.Division.Id), new XAttribute("ProjectId", 0), new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", _headerData.CostCentre.Id), new XAttribute("AreaId", 0), new XAttribute("BeatId", 0), new XAttribute("RouteId", 0),
                new XAttribute("TaxTypeId", _headerData.BranchRequested.Id), new XAttribute("PriceListId", 0), new XAttribute("AgentId", 0), new XAttribute("TransporterId", 0),
                new XAttribute("OrderVNoId", 0), new XAttribute("MRVNoId", 0), new XAttribute("RefBillNo", _headerData.RefBillNo), new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", 0), new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0), new XAttribute("TaxClassId", 0), new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0), new XAttribute("EdCessAccountId", 0), new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", string.Empty), new XAttribute("Waybill", string.Empty), new XAttribute("Vehicle", string.Empty), new XAttribute("Driver", string.Empty),
                new XAttribute("CurrencyId", _headerData.Currency.Id), new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate), new XAttribute("BinId", _headerData.StorageBin.Id), new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            xElement.Add(xElementChild);


            return xElement;
        }
    }
}
