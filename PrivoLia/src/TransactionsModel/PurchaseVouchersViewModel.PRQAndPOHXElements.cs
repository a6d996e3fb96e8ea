/*
 * Builds the XML fragments for a purchase requisition voucher and a purchase order voucher, for
 * one branch at a time. The header builders turn the shared _headerData and _transId into a single
 * HeaderData element under a Header root. The products and pending builders walk _bodyDataSource
 * with the same filter: only rows with a positive RequisitionQty that belong to the given branch.
 * They number those rows from 1 in the same order, so their RNo values match if the body rows do
 * not change between the two calls. The pending builder also advances the _pendingId field, and
 * the products builder writes row numbers back into the body rows.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System;
using System.Xml.Linq;

namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel
    {
        #region Header Method

        /// <summary>
        /// Fills BranchId from the branch argument and takes every other non-constant value from
        /// _headerData, so _headerData and all its lookup objects must be populated first. A null
        /// sub-object such as Location or Agent throws NullReferenceException on .Id. XAttribute
        /// rejects a null value with ArgumentNullException, so string fields such as RefBillNo,
        /// LRNo, Remarks, Broker, Waybill, Vehicle and Driver must be non-null.
        /// </summary>
        public XElement GetHeaderDataXElementForPRQ(CommonMstData branch)
        {
            XElement xElementHeader = new XElement("Header");

            // The party account comes from _headerData.Party here, whereas the purchase order
            // header takes it from a parameter. Department, division, project, cost and route
            // dimensions and the BED and cess accounts are written as fixed zeros, and BRSStatus
            // is written as an empty string.
            XElement xElementHeaderData = new XElement("HeaderData",
                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseRequisitionVoucher)),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", _headerData.DueDateAsString),
                new XAttribute("BranchId", branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", _headerData.Party.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Agent.Id),
                new XAttribute("TransporterId", _headerData.Transporter.Id),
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
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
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
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            // The attributes sit on a child element, so callers get a Header root holding exactly
            // one HeaderData element.
            xElementHeader.Add(xElementHeaderData);
            return xElementHeader;
        }
        /// <summary>
        /// Emits one ProductsData element per qualifying body row for this branch, in
        /// _bodyDataSource order. Callers must walk the rows in the same order as the pending
        /// builder so the row numbers pair up.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPRQ(CommonMstData branch)
        {
            XElement xElementProducts = new XElement("Products");
            // Counts only rows that pass both filters, so row numbers run 1..n with no gaps.
            // Example for branch A with rows (qty 5, A), (qty 0, A), (qty 3, A), (qty 2, B): the
            // rows get RNo 1 and 2, and the qty 0 and branch B rows are skipped.
            int rNo = 0;
            foreach (var item in _bodyDataSource)
            {
                // Rows with zero or negative requisition quantity produce no product line.
                if (item.RequisitionQty > 0)
                {
                    // Compares Ids with Equals rather than comparing the objects, so a different
                    // CommonMstData instance with the same Id still matches.
                    if (item.Branch.Id.Equals(branch.Id))
                    {
                        rNo = rNo + 1;
                        // Writes the number back into the source row. Rows of other branches keep
                        // whatever RNo an earlier call for their branch gave them, so calling this
                        // once per branch leaves each row numbered within its own branch.
                        item.RNo = rNo;
                        // Qty is the requisition quantity. AgentId and TransporterId come from the
                        // header, while LocationId, ExecutiveId, SizeId and ColorId come from the
                        // row. Date1 to Date3 are stamped with the local clock at build time,
                        // formatted as yyyy-MM-dd. Free quantity, additional discount, BED,
                        // customs and the classification fields are fixed zeros or empty strings.
                        // Any null row sub-object, such as Product, Unit or Location, throws on
                        // .Id.
                        XElement xElementProductsData = new XElement("ProductsData",
                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseRequisitionVoucher)),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rNo),
                            new XAttribute("PendingId", item.PendingId),
                            new XAttribute("ProductId", item.Product.Id),
                            new XAttribute("ContraAccountId", item.ContraAccount.Id),
                            new XAttribute("UnitId", item.Unit.Id),
                            new XAttribute("Qty", item.RequisitionQty),
                            new XAttribute("CF", item.CF),
                            new XAttribute("FreeUnitId", 0),
                            new XAttribute("FreeQty", 0),
                            new XAttribute("FreeCF", 0),
                            new XAttribute("MRP", item.MRP),
                            new XAttribute("MRPAmount", item.MRPAmount),
                            new XAttribute("Rate", item.Rate),
                            new XAttribute("Gross", item.Gross),
                            new XAttribute("DiscRate", item.DiscRate),
                            new XAttribute("Disc", item.Disc),
                            new XAttribute("AddlDiscRate", 0.0d),
                            new XAttribute("AddlDisc", 0.0d),
                            new XAttribute("GrossMinusDisc", item.GrossMinusDisc),
                            new XAttribute("AssVal", item.AssVal),
                            new XAttribute("ServiceTaxRate", item.STRate),
                            new XAttribute("ServiceTax", item.ST),
                            new XAttribute("BEDRate", 0.0d),
                            new XAttribute("BED", 0.0d),
                            new XAttribute("EdCessRate", item.EdCessRate),
                            new XAttribute("EdCess", item.EdCess),
                            new XAttribute("SHEdCessRate", item.SHEdCessRate),
                            new XAttribute("SHEdCess", item.SHEdCess),
                            new XAttribute("CSTRate", item.CSTRate),
                            new XAttribute("CST", item.CST),
                            new XAttribute("VATRate", item.VATRate),
                            new XAttribute("VAT", item.VAT),
                            new XAttribute("Net", item.Net),
                            new XAttribute("LocationId", item.Location.Id),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AgentId", _headerData.Agent.Id),
                            new XAttribute("TransporterId", _headerData.Transporter.Id),
                            new XAttribute("ExecutiveId", item.Executive.Id),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("BinId", 0),
                            new XAttribute("AreaId", 0),
                            new XAttribute("BeatId", 0),
                            new XAttribute("RouteId", 0),
                            new XAttribute("LineInfo", item.LineInfo),
                            new XAttribute("SizeId", item.Size.Id),
                            new XAttribute("DueDate", item.DueDateAsString),
                            new XAttribute("ColorId", item.Color.Id),
                            new XAttribute("Narration1", string.Empty),
                            new XAttribute("Narration2", string.Empty),
                            new XAttribute("Narration3", string.Empty),
                            new XAttribute("Narration4", string.Empty),
                            new XAttribute("Narration5", string.Empty),
                            new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("CustomsDutyRate", Decimal.Zero),
                            new XAttribute("CustomsDuty", Decimal.Zero),
                            new XAttribute("AddlDutyRate", Decimal.Zero),
                            new XAttribute("AddlDuty", Decimal.Zero),
                            new XAttribute("TypeId", 0),
                            new XAttribute("SubTypeId", 0),
                            new XAttribute("StyleId", 0),
                            new XAttribute("VariantId", 0),
                            new XAttribute("MarginRate", Decimal.Zero),
                            new XAttribute("SDiscRate", Decimal.Zero),
                            new XAttribute("RackId", 0),
                            new XAttribute("StyleNo", string.Empty),
                            new XAttribute("UPLUG", 0));
                        // Elements are appended in loop order, so document order matches RNo
                        // order.
                        xElementProducts.Add(xElementProductsData);
                    }
                }
            }
            // If no row qualifies, this is an empty Products element rather than null.
            return xElementProducts;
        }
        /// <summary>
        /// Emits one PendingData element per row that passes the same filter as the products
        /// builder. The pendingType argument becomes PendingTypeId, the header party becomes
        /// PendingBaseId, and the requisition quantity becomes PendingValue.
        /// </summary>
        public XElement GetPendingDataXElementForPRQ(PendingType pendingType, CommonMstData branch)
        {
            XElement xElementPending = new XElement("Pending");
            // Restarts at zero and filters exactly like the products builder, so for the same
            // branch and unchanged rows the RNo values line up one to one with the ProductsData
            // rows.
            int rNo = 0;
            foreach (var item in _bodyDataSource)
            {
                // Uses the same positive-quantity test as the products builder; changing one
                // without the other breaks the RNo pairing.
                if (item.RequisitionQty > 0)
                {
                    if (item.Branch.Id.Equals(branch.Id))
                    {
                        rNo = rNo + 1;
                        // The shared _pendingId field is incremented before use and keeps its
                        // value across calls. Starting from 10 with two qualifying rows, the ids
                        // are 11 and 12 and the field ends at 12. Calling again, for example for
                        // another branch, continues from there instead of reusing ids.
                        _pendingId = _pendingId + 1;
                        // PendingId here comes from the counter, not from the row's own PendingId
                        // property that the products builder writes.
                        XElement xElementPendingData = new XElement("PendingData",
                                new XAttribute("PendingId", _pendingId),
                                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseRequisitionVoucher)),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", rNo),
                                new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                new XAttribute("PendingBranchId", branch.Id),
                                new XAttribute("PendingBaseId", _headerData.Party.Id),
                                new XAttribute("PendingItemId", item.Product.Id),
                                new XAttribute("PendingValue", item.RequisitionQty),
                                new XAttribute("PendingToBranchId", 0));
                        // Rows are appended in the same order as the products builder, keeping
                        // both element lists aligned.
                        xElementPending.Add(xElementPendingData);
                    }
                }
            }
            // Returns an empty Pending element when nothing qualifies. _pendingId is then left
            // unchanged.
            return xElementPending;
        }
        #endregion
        #region POH Method

        /// <summary>
        /// Matches the requisition header attribute for attribute except for two values: the menu
        /// item id is the purchase order one, and AccountId comes from the party argument instead
        /// of _headerData.Party. This lets one set of header data yield an order per party.
        /// </summary>
        public XElement GetHeaderDataXElementForPOH(CommonMstData branch, CommonMstData party)
        {
            XElement xElementHeader = new XElement("Header");
            // Every value apart from MenuItemId and AccountId is read from _headerData exactly as
            // in the requisition header, so the same non-null requirements apply. Any change to
            // one header's attribute list has to be made in both to keep them alike.
            XElement xElementHeaderData = new XElement("HeaderData",
                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseOrderVoucher)),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", _headerData.DueDateAsString),
                new XAttribute("BranchId", branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", party.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Agent.Id),
                new XAttribute("TransporterId", _headerData.Transporter.Id),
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
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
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
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            // As with the requisition header, the single HeaderData element is wrapped in a Header
            // root before it is returned.
            xElementHeader.Add(xElementHeaderData);
            return xElementHeader;
        }
        #endregion
    }
}
