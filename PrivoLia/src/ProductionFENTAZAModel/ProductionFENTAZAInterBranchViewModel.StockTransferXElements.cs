/*
 * Builds the XML fragments a stock transfer to another branch is saved with: product rows, pending
 * rows, and stock ledger rows with their attributes. Every fragment is read from the body rows in
 * _bodyDataSource and the header in _headerData. Every builder walks the body rows under the same
 * guard, which stops admitting rows once Count - 1 have been counted. Most builders expand a
 * product into one row per size with positive quantity, numbered 1, 2, 3 in the order met, so the
 * product, ledger and attribute fragments refer to the same size rows by RNo. The only state
 * changed across calls is the _pendingId field and each product's RNo.
 */
using System;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;

namespace PrivoLia.ProductionFENTAZAModel
{
    public partial class ProductionFENTAZAInterBranchViewModel
    {
        /// <summary>
        /// Emits one ProductsData row per size with positive quantity, taken only from products
        /// whose own Qty is positive. For example, three body rows where the first holds sizes with
        /// qty 3, 0 and 2 and the second holds one size with qty 5 give RNo 1, 2 and 3 with BeatId
        /// 1, 1 and 2; the third body row is not reached by the guard.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForStockTransfersToBranch()
        {
            XElement xeProducts = new XElement("Products");

            // Running row number across all sizes of all products; it becomes RNo.
            int count = 0;
            // Counts admitted products only, and is written out as BeatId.
            int rNoCount = 0;
            foreach (var product in _bodyDataSource)
            {
                // The guard compares the admitted-product count, not the loop position, with Count
                // - 1. With Count = 4 and every Qty positive, rows one to three are written and
                // the fourth is skipped; a zero-Qty row earlier in the list lets the fourth in.
                if (rNoCount < _bodyDataSource.Count - 1)
                {
                    // A product with zero or negative Qty is skipped with all its sizes and does
                    // not advance rNoCount.
                    if (product.Qty > 0)
                    {
                        rNoCount++;

                        foreach (var item in product.SizesDataSource)
                        {
                            if (item.Qty > 0)
                            {
                                count++;
                                // Overwritten once per written size, so after the loop the product
                                // holds the RNo of its last size row.
                                product.RNo = count;
                                // Value of this size row from the product rate, e.g. Rate 12.50
                                // and size Qty 4 give 50.00, written as Gross, GrossMinusDisc and
                                // AssVal alike.
                                decimal assV = product.Rate * item.Qty;

                                // Several generic columns carry transfer data: AddlDiscRate holds
                                // the pack quantity of the size, BEDRate the number of packs,
                                // DivisionId the against-row number, ProjectId the sales order
                                // transaction, ProfitCentreId the planning pending id, AreaId the
                                // packs-wise flag, BeatId the product count and RouteId the size
                                // set. VATRate, VAT and Net are product-level values repeated on
                                // every size row of that product. The date columns take today's
                                // date formatted as yyyy-MM-dd.
                                XElement xeProductsData = new XElement("ProductsData",
                                    new XAttribute("MenuItemId", _menuItemId),
                                    new XAttribute("TransId", _transId),
                                    new XAttribute("RNo", count),
                                    new XAttribute("PendingId", item.PlanningPendingId),
                                    new XAttribute("ProductId", product.Product.Id),
                                    new XAttribute("ContraAccountId", 0),
                                    new XAttribute("UnitId", product.Unit.Id),
                                    new XAttribute("Qty", item.Qty),
                                    new XAttribute("CF", product.CF),
                                    new XAttribute("FreeUnitId", 0),
                                    new XAttribute("FreeQty", 0),
                                    new XAttribute("FreeCF", 0),
                                    new XAttribute("MRP", 0),
                                    new XAttribute("MRPAmount", 0),
                                    new XAttribute("Rate", product.Rate),
                                    new XAttribute("Gross", assV),
                                    new XAttribute("DiscRate", 0),
                                    new XAttribute("Disc", 0),
                                    new XAttribute("AddlDiscRate", item.SizesQtyPerPack),
                                    new XAttribute("AddlDisc", 0),
                                    new XAttribute("GrossMinusDisc", assV),
                                    new XAttribute("AssVal", assV),
                                    new XAttribute("ServiceTaxRate", 0),
                                    new XAttribute("ServiceTax", 0),
                                    new XAttribute("BEDRate", product.NoofPacks),
                                    new XAttribute("BED", 0),
                                    new XAttribute("EdCessRate", 0),
                                    new XAttribute("EdCess", 0),
                                    new XAttribute("SHEdCessRate", 0),
                                    new XAttribute("SHEdCess", 0),
                                    new XAttribute("CSTRate", 0),
                                    new XAttribute("CST", 0),
                                    new XAttribute("VATRate", product.VATRate),
                                    new XAttribute("VAT", product.VAT),
                                    new XAttribute("Net", product.Net),
                                    new XAttribute("ExecutiveId", product.Executive.Id),
                                    new XAttribute("DepartmentId", 0),
                                    new XAttribute("DivisionId", item.AgainstRNo),//AgainstRNo
                                    new XAttribute("ProjectId", product.SalesOrderTransId),
                                    new XAttribute("ProfitCentreId", item.PlanningPendingId),
                                    new XAttribute("CostCentreId", 0),
                                    new XAttribute("BinId", product.TransitBin.Id),
                                    new XAttribute("WarehouseId", 0),
                                    new XAttribute("AreaId", product.IsPacksWiseOrder),
                                    new XAttribute("BeatId", rNoCount),
                                    new XAttribute("RouteId", product.SizeSet.Id),
                                    new XAttribute("LocationId", product.FromLocation.Id),
                                    new XAttribute("AgentId", 0),
                                    new XAttribute("TransporterId", 0),
                                    new XAttribute("LineInfo", product.LineInfo),
                                    new XAttribute("SizeId", item.Size.Id),
                                    new XAttribute("ColorId", product.Color.Id),
                                    new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                    new XAttribute("Narration1", product.Narration1),
                                    new XAttribute("Narration2", product.PartNo2),
                                    new XAttribute("Narration3", product.ConsignmentNo),
                                    new XAttribute("Narration4", string.Empty),
                                    new XAttribute("Narration5", string.Empty),
                                    new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                    new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                    new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                    new XAttribute("CustomsDutyRate", 0),
                                    new XAttribute("CustomsDuty", 0),
                                    new XAttribute("AddlDutyRate", 0),
                                    new XAttribute("AddlDuty", 0),
                                    new XAttribute("TypeId", 0),
                                    new XAttribute("SubTypeId", 0),
                                    new XAttribute("StyleId", 0),
                                    new XAttribute("VariantId", 0),
                                    new XAttribute("MarginRate", 0),
                                    new XAttribute("SDiscRate", 0),
                                    new XAttribute("RackId", 0),
                                    new XAttribute("StyleNo", string.Empty),
                                    new XAttribute("UPLUG", 0));

                                xeProducts.Add(xeProductsData);
                            }
                        }
                    }
                }
            }
            // An empty Products element comes back when no size row qualifies.
            return xeProducts;
        }
        /// <summary>
        /// Emits one ProductsData row per body row, with no quantity or size check and no size
        /// breakdown; Qty and Gross are the product's own totals, and almost every tax and amount
        /// column is written as zero.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement xeProducts = new XElement("Products");

            // Here one counter serves both as the guard and as the row number.
            int count = 0;
            foreach (var product in _bodyDataSource)
            {
                // Admits the first Count - 1 body rows, so Count = 3 yields RNo 1 and 2. With an
                // empty source the loop body never runs and the Products element stays empty.
                if (count < _bodyDataSource.Count - 1)
                {
                    count++;
                    // Keeps the product's RNo equal to the row number written below.
                    product.RNo = count;

                    // Unlike the per-size builder, PendingId, SizeId and ColorId are written as
                    // zero here.
                    XElement xeProductsData = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", count),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", product.Product.Id),
                        new XAttribute("ContraAccountId", 0),
                        new XAttribute("UnitId", product.Unit.Id),
                        new XAttribute("Qty", product.Qty),
                        new XAttribute("CF", product.CF),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("MRP", 0),
                        new XAttribute("MRPAmount", 0),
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
                        new XAttribute("Net", 0),
                        new XAttribute("ExecutiveId", product.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", product.TransitBin.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("LocationId", product.FromLocation.Id),
                        new XAttribute("AgentId", 0),
                        new XAttribute("TransporterId", 0),
                        new XAttribute("LineInfo", product.LineInfo),
                        new XAttribute("SizeId", 0),
                        new XAttribute("ColorId", 0),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Narration1", string.Empty),
                        new XAttribute("Narration2", string.Empty),
                        new XAttribute("Narration3", string.Empty),
                        new XAttribute("Narration4", string.Empty),
                        new XAttribute("Narration5", string.Empty),
                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", 0),
                        new XAttribute("CustomsDuty", 0),
                        new XAttribute("AddlDutyRate", 0),
                        new XAttribute("AddlDuty", 0),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", 0),
                        new XAttribute("SDiscRate", 0),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("UPLUG", 0));

                    xeProducts.Add(xeProductsData);
                }
            }
            return xeProducts;
        }
        /// <summary>
        /// Get pending data xml for stock transfers to branch, one row per size with quantity.
        /// </summary>
        public XElement GetPendingDataXElementForSTB(TalleTor.LandevelEnums.PendingType pendingType)
        {
            // Emits one PendingData row per size with positive quantity, using the body row's
            // product and the header's source and destination branches.
            XElement xePending = new XElement("Pending");
            int count = 0;
            // Counts every body row it admits; there is no check on the product's own Qty here.
            int rNoCount = 0;
            foreach (var product in this._bodyDataSource)
            {
                // Because zero-Qty products also advance rNoCount, this guard admits exactly the
                // first Count - 1 body rows. The RNo values therefore match those of the product
                // and ledger builders only when each of those rows has a positive Qty.
                if (rNoCount < _bodyDataSource.Count - 1)
                {
                    rNoCount++;

                    foreach (var item in product.SizesDataSource)
                    {
                        if (item.Qty > 0)
                        {
                            count++;
                            // _pendingId is a field, so each row gets the next id after the last
                            // one issued. Calling this method twice hands out fresh ids both
                            // times, e.g. starting from 10 the first call with three rows uses 11
                            // to 13 and a second call uses 14 to 16.
                            _pendingId++;

                            // PendingBranchId and PendingBaseId both take the header's branch, and
                            // PendingTypeId is the underlying integer of the enum value passed in.
                            XElement xePendingData = new XElement("PendingData",
                                new XAttribute("PendingId", _pendingId),
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", count),
                                new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                new XAttribute("PendingBranchId", this._headerData.Branch.Id),
                                new XAttribute("PendingBaseId", this._headerData.Branch.Id),
                                new XAttribute("PendingItemId", product.Product.Id),
                                new XAttribute("PendingValue", item.Qty),
                                new XAttribute("PendingToBranchId", this._headerData.ToBranch.Id));

                            xePending.Add(xePendingData);
                        }
                    }
                }
            }

            // An empty Pending element comes back when no size row qualifies.
            return xePending;
        }
        /// <summary>
        /// Get pending data xml for stock transfers to branch at update, one row per product with its existing pending id.
        /// </summary>
        public XElement GetPendingDataXElementForSTBAtUpdate(TalleTor.LandevelEnums.PendingType pendingType)
        {
            // Unlike the insert builder, rows are per product, not per size.
            XElement xePending = new XElement("Pending");
            int count = 0;
            foreach (var product in this._bodyDataSource)
            {
                // Admits the first Count - 1 body rows regardless of quantity, numbering them 1,
                // 2, 3.
                if (count < _bodyDataSource.Count - 1)
                {
                    count++;
                    // Reuses each product's stored PendingId instead of advancing _pendingId, and
                    // writes the product's total Qty as PendingValue.
                    XElement xePendingData = new XElement("PendingData",
                        new XAttribute("PendingId", product.PendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", count),
                        new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                        new XAttribute("PendingBranchId", this._headerData.Branch.Id),
                        new XAttribute("PendingBaseId", this._headerData.Branch.Id),
                        new XAttribute("PendingItemId", product.Product.Id),
                        new XAttribute("PendingValue", product.Qty),
                        new XAttribute("PendingToBranchId", this._headerData.ToBranch.Id));

                    xePending.Add(xePendingData);
                }
            }
            return xePending;
        }

        /// <summary>
        /// Get stock ledger data xml for stock transfers to branch.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            // Each qualifying size row produces two ledger entries sharing one RNo: one at the
            // header branch, location and storage bin, and one at the transferred-to branch, the
            // product's from-location and its transit bin.
            XElement xeStockLedgerData = new XElement("StockLedger");

            int count = 0;
            int rNoCount = 0;
            foreach (var product in _bodyDataSource)
            {
                if (rNoCount < _bodyDataSource.Count - 1)
                {
                    // Same product and size filters as the product builder, so the ledger RNo
                    // values line up with ProductsData rows.
                    if (product.Qty > 0)
                    {
                        rNoCount++;

                        foreach (var item in product.SizesDataSource)
                        {
                            if (item.Qty > 0)
                            {
                                count++;

                                // The quantity is scaled by the conversion factor but the value is
                                // not. For example, size Qty 4, CF 12 and Rate 2.5 give quantity
                                // 48 and value 10, placed in the first pair of amount arguments
                                // with flag 0.
                                XElement xeStockLedgerData1 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, count,
                                _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, product.Product.Id,
                                item.Qty * product.CF, item.Qty * product.Rate, 0, 0, item.Size.Id, product.Color.Id,
                                _headerData.StorageBin.Id, 0, string.Empty, 0);

                                xeStockLedgerData.Add(xeStockLedgerData1);

                                // The same quantity and value go in the second pair of amount
                                // arguments this time, with flag 1, at the destination branch and
                                // the product's transit bin.
                                XElement xeStockLedgerData2 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, count,
                                _headerData.DateAsString, _headerData.BranchTransfered.Id, product.FromLocation.Id, product.Product.Id,
                                0, 0, item.Qty * product.CF, item.Qty * product.Rate, item.Size.Id, product.Color.Id,
                                product.TransitBin.Id, 1, string.Empty, 0);

                                // The order is fixed: the flag 0 entry always precedes the flag 1
                                // entry for the same RNo.
                                xeStockLedgerData.Add(xeStockLedgerData2);

                            }
                        }
                    }
                }
            }

            return xeStockLedgerData;
        }
        /// <summary>
        /// Get stock ledger attributes data xml for stock transfers to branch.
        /// </summary>
        public XElement GetStockLedgerAttributesDataXElementRowWiseForStockRecivedFromBranch()
        {
            // Writes two attribute entries per qualifying size row, matching the two ledger
            // entries of the input builder by RNo and by StyleId 0 and 1.
            XElement xeStockLedgerAttributesData = new XElement("StockLedgerAttributes");

            int count = 0;
            int rNoCount = 0;
            foreach (var product in _bodyDataSource)
            {
                if (rNoCount < _bodyDataSource.Count - 1)
                {
                    // Same filters and numbering as the product and ledger builders, so each
                    // attribute pair belongs to the ledger pair with the same RNo.
                    if (product.Qty > 0)
                    {
                        rNoCount++;

                        foreach (var item in product.SizesDataSource)
                        {
                            if (item.Qty > 0)
                            {
                                count++;

                                // StyleId 0 pairs with the header storage bin in VariantId, like
                                // the flag 0 ledger entry, and SubCategoryId, TypeId and SubTypeId
                                // carry the product's transaction, planning pending and sales
                                // order ids.
                                XElement xeStockLedgerAttributesDataFirst = new XElement("StockLedgerAttributesData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", count),
                                new XAttribute("ProductId", product.Product.Id),
                                new XAttribute("BrandId", 0),
                                new XAttribute("CategoryId", 0),
                                new XAttribute("SubCategoryId", product.MITransId),//MITransId
                                new XAttribute("TypeId", item.PlanningPendingId),//Planning Pending Id
                                new XAttribute("SubTypeId", product.SalesOrderTransId),//Sales Order TransId
                                new XAttribute("StyleId", 0),
                                new XAttribute("StyleNo", string.Empty),
                                new XAttribute("VariantId", this._headerData.StorageBin.Id)); //StorageBin

                                // StyleId 1 entry, identical except that VariantId holds the
                                // product's transit bin, like the flag 1 ledger entry.
                                XElement xeStockLedgerAttributesDataSecond = new XElement("StockLedgerAttributesData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", count),
                                new XAttribute("ProductId", product.Product.Id),
                                new XAttribute("BrandId", 0),
                                new XAttribute("CategoryId", 0),
                                new XAttribute("SubCategoryId", product.MITransId),//MITransId
                                new XAttribute("TypeId", item.PlanningPendingId),//Planning Pending Id
                                new XAttribute("SubTypeId", product.SalesOrderTransId),//Sales Order TransId
                                new XAttribute("StyleId", 1),
                                new XAttribute("StyleNo", string.Empty),
                                new XAttribute("VariantId", product.TransitBin.Id)); //TransitBin

                                // Both entries are added in one call, keeping the 0 then 1 order.
                                xeStockLedgerAttributesData.Add(xeStockLedgerAttributesDataFirst, xeStockLedgerAttributesDataSecond);

                            }
                        }
                    }
                }
            }

            return xeStockLedgerAttributesData;
        }
        /// <summary>
        /// Get stock ledger data xml for work in process to other.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            // Produces two ledger entries per qualifying size row, both at the header branch and
            // location, moving the size quantity between the header's storage bin and its transit
            // bin.
            XElement xeStockLedgerData = new XElement("StockLedger");

            int count = 0;
            int rNoCount = 0;
            foreach (var product in _bodyDataSource)
            {
                if (rNoCount < _bodyDataSource.Count - 1)
                {
                    // Same product-level and size-level quantity filters as the input builder, so
                    // RNo values match it.
                    if (product.Qty > 0)
                    {
                        rNoCount++;

                        foreach (var item in product.SizesDataSource)
                        {
                            if (item.Qty > 0)
                            {
                                count++;

                                // Unlike the input builder, the quantity is the raw size Qty with
                                // no conversion factor. It is placed in the second pair of amount
                                // arguments against the storage bin with flag 0; e.g. Qty 4 and
                                // Rate 2.5 give 4 and 10.
                                XElement xeStockLedgerData1 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, count,
                                _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, product.Product.Id,
                                0, 0, item.Qty, item.Qty * product.Rate, item.Size.Id, product.Color.Id,
                                _headerData.StorageBin.Id, 0, string.Empty, 0);

                                xeStockLedgerData.Add(xeStockLedgerData1);

                                // Mirror entry with the same quantity and value in the first pair
                                // of amount arguments, against the header's transit bin with flag
                                // 1.
                                XElement xeStockLedgerData2 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, count,
                                _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, product.Product.Id,
                                item.Qty, item.Qty * product.Rate, 0, 0, item.Size.Id, product.Color.Id,
                                _headerData.TransitBin.Id, 1, string.Empty, 0);

                                xeStockLedgerData.Add(xeStockLedgerData2);

                            }
                        }
                    }
                }
            }

            // An empty StockLedger element comes back when no size row qualifies.
            return xeStockLedgerData;
        }
    }
}
