/*
 * Builds the XML fragments that the purchase voucher view model hands on for saving purchase
 * requests and purchase vouchers. The request header and the voucher header are filled mostly from
 * the shared _headerData, with the branch (and, for vouchers, the party) passed in by the caller.
 * The request product and pending fragments both walk _bodyDataSource and keep only rows with a
 * positive RequisitionQty whose Branch matches the given branch. Both number those rows the same
 * way, so building them for the same branch over unchanged rows gives matching RNo values. The
 * pending builder also advances the shared _pendingId counter for every row it emits, so each call
 * hands out new ids.
 */
#region

using System;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using Newtonsoft.Json;

#endregion

namespace PrivoLia.HospitalManagementModel
{
    /// <summary>
    /// Handles the Purchase Vouchers process
    /// </summary>
    public partial class HSPMedicinesPurchaseVouchersViewModel
    {
        #region Purchase Request Public Function

        /// <summary>
        /// Gets the header data as X element for the purchase request.
        /// </summary>
        /// <returns></returns>
        public XElement GetHeaderDataXElementForPRQ(CommonMstData branch)
        {
            // The HeaderData element is wrapped in a Header root, so the caller gets one container
            // element back rather than a bare header.
            var xeRoot = new XElement("Header");
            // BranchId comes from the branch argument while AccountId comes from
            // _headerData.Party, so one header can be built per branch from the same header state.
            // Every sub-object read here (Location, Party, ContraAccount, Currency, StorageBin and
            // the rest) is dereferenced for its Id, so each must be non-null or the call throws
            // NullReferenceException. The dimension ids, warehouse, excise accounts and BRSStatus
            // are written as fixed zeros or empty strings rather than taken from _headerData.
            // OrderVNoId is filled from _headerData.Inclusive through Convert.ToInt32.
            var xeHeaderData = new XElement("HeaderData",
                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseRequest)),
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
            xeRoot.Add(xeHeaderData);
            return xeRoot;
        }

        /// <summary>
        /// Gets the product data as X element for the purchase request with row wise.
        /// </summary>
        /// <returns></returns>
        public XElement GetProductsDataXElementRowWiseForPRQ(CommonMstData branch)
        {
            // If no row passes both filters, an empty Products element is returned rather than
            // null.
            var xeProducts = new XElement("Products");
            // sno counts only emitted rows, so numbering runs 1..n within the branch with no gaps.
            // For rows with quantities 5, 0 and 3 for this branch, RNo values are 1 and 2.
            int sno = 0;
            foreach (var productData in _bodyDataSource)
            {
                // Rows with a zero or negative requisition quantity are left out of the request
                // altogether.
                if (productData.RequisitionQty > 0)
                {
                    // Only rows belonging to the requested branch are included, so a multi-branch
                    // grid yields one fragment per branch call.
                    if (productData.Branch.Id.Equals(branch.Id))
                    {
                        sno++;
                        // Writing the number back changes the source row. After passes for several
                        // branches, each row keeps the RNo from its own branch's pass.
                        productData.RNo = sno;
                        // Qty carries RequisitionQty, and PendingId is copied from the row rather
                        // than from the _pendingId counter. Agent and transporter are taken from
                        // the header, while location, executive, unit, size and colour come from
                        // each row. Date1 to Date3 are stamped with the local clock at build time
                        // in yyyy-MM-dd form, so rebuilding on another day changes them. Most
                        // remaining tax, duty and classification attributes are fixed at 0 or
                        // empty.
                        var xeProductData = new XElement("ProductsData",
                            new XAttribute("MenuItemId",
                                Convert.ToInt32(MenuItemId.PurchaseRequest)),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", sno),
                            new XAttribute("PendingId", productData.PendingId),
                            new XAttribute("ProductId", productData.Product.Id),
                            new XAttribute("ContraAccountId", productData.ContraAccount.Id),
                            new XAttribute("UnitId", productData.Unit.Id),
                            new XAttribute("Qty", productData.RequisitionQty),
                            new XAttribute("CF", productData.CF),
                            new XAttribute("FreeUnitId", 0),
                            new XAttribute("FreeQty", 0),
                            new XAttribute("FreeCF", 0),
                            new XAttribute("MRP", productData.MRP),
                            new XAttribute("MRPAmount", productData.MRPAmount),
                            new XAttribute("Rate", productData.Rate),
                            new XAttribute("Gross", productData.Gross),
                            new XAttribute("DiscRate", productData.DiscRate),
                            new XAttribute("Disc", productData.Disc),
                            new XAttribute("AddlDiscRate", 0),
                            new XAttribute("AddlDisc", 0),
                            new XAttribute("GrossMinusDisc", productData.GrossMinusDisc),
                            new XAttribute("AssVal", productData.AssVal),
                            new XAttribute("ServiceTaxRate",
                                productData.STRate),
                            new XAttribute("ServiceTax", productData.ST),
                            new XAttribute("BEDRate", 0),
                            new XAttribute("BED", 0),
                            new XAttribute("EdCessRate", productData.EdCessRate),
                            new XAttribute("EdCess", productData.EdCess),
                            new XAttribute("SHEdCessRate",
                                productData.SHEdCessRate),
                            new XAttribute("SHEdCess", productData.SHEdCess),
                            new XAttribute("CSTRate", productData.CSTRate),
                            new XAttribute("CST", productData.CST),
                            new XAttribute("VATRate", productData.VATRate),
                            new XAttribute("VAT", productData.VAT),
                            new XAttribute("Net", productData.Net),
                            new XAttribute("LocationId", productData.Location.Id),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AgentId", _headerData.Agent.Id),
                            new XAttribute("TransporterId", _headerData.Transporter.Id),
                            new XAttribute("ExecutiveId", productData.Executive.Id),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("BinId", 0),
                            new XAttribute("AreaId", 0),
                            new XAttribute("BeatId", 0),
                            new XAttribute("RouteId", 0),
                            new XAttribute("LineInfo", productData.LineInfo),
                            new XAttribute("SizeId", productData.Size.Id),
                            new XAttribute("DueDate", productData.DueDateAsString),
                            new XAttribute("ColorId", productData.Color.Id),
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
                        // Rows are appended in _bodyDataSource order, which is also the RNo order.
                        xeProducts.Add(xeProductData);
                    }
                }
            }
            // The returned element holds only ProductsData children; the caller is responsible for
            // combining it with the header and pending fragments.
            return xeProducts;
        }

        /// <summary>
        /// Gets the pending data as X element for the purchase request.
        /// </summary>
        /// <returns></returns>
        public XElement GetPendingDataXElementForPRQ(PendingType pendingType,
            CommonMstData branch)
        {
            // Rows are collected under a Pending root, which stays empty when nothing qualifies.
            var xePendings = new XElement("Pending");
            // The filters and numbering repeat those of the product builder, so each pending
            // entry's RNo lines up with the product row built from the same source row, provided
            // the rows have not changed between calls.
            int sno = 0;
            foreach (var pendingData in _bodyDataSource)
            {
                if (pendingData.RequisitionQty > 0)
                {
                    if (pendingData.Branch.Id.Equals(branch.Id))
                    {
                        sno++;
                        // _pendingId is a shared field that is incremented before use and never
                        // reset here. For example, if it holds 10 and three rows qualify, the ids
                        // are 11, 12 and 13, and the field is left at 13. A later call for another
                        // branch therefore continues from 14.
                        _pendingId++;
                        // PendingValue records the requisition quantity and PendingBaseId the
                        // header party. PendingTypeId is the passed enum converted to its integer
                        // value, and PendingToBranchId is always 0.
                        var xePendingData = new XElement("PendingData",
                            new XAttribute("PendingId", _pendingId),
                            new XAttribute("MenuItemId",
                                Convert.ToInt32(MenuItemId.PurchaseRequest)),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", sno),
                            new XAttribute("PendingTypeId",
                                Convert.ToInt32(pendingType)),
                            new XAttribute("PendingBranchId", branch.Id),
                            new XAttribute("PendingBaseId", _headerData.Party.Id),
                            new XAttribute("PendingItemId", pendingData.Product.Id),
                            new XAttribute("PendingValue", pendingData.RequisitionQty),
                            new XAttribute("PendingToBranchId", 0));
                        xePendings.Add(xePendingData);
                    }
                }
            }
            return xePendings;
        }

        #endregion

        #region Purchase Voucher Public Function

        /// <summary>
        /// Gets the header data as X element.
        /// </summary>
        /// <returns></returns>
        public XElement GetHeaderDataXElementForPOH(CommonMstData branch, CommonMstData party)
        {
            // The voucher header uses the same Header wrapper, so callers can treat request and
            // voucher headers alike.
            var xeRoot = new XElement("Header");
            // This differs from the purchase request header in two ways: MenuItemId is
            // PurchaseVouchers, and AccountId comes from the party argument instead of
            // _headerData.Party. This allows one voucher header per branch and party pair. All
            // other attributes read the same _headerData members or the same fixed values, so the
            // same non-null requirements on the header sub-objects apply.
            var xeHeaderData = new XElement("HeaderData",
                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseVouchers)),
                new XAttribute("TransId", _transId), new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", _headerData.DueDateAsString), new XAttribute("BranchId", branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id), new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", party.Id), new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id), new XAttribute("AgentId", _headerData.Agent.Id),
                new XAttribute("TransporterId", _headerData.Transporter.Id),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id), new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0), new XAttribute("ProjectId", 0), new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0), new XAttribute("AreaId", 0), new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0), new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", 0), new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString), new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString), new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", _headerData.CSTAccount.Id), new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id), new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0), new XAttribute("SHEdCessAccountId", 0), new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.Waybill), new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", _headerData.Driver), new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate), new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty), new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            // As with the request header, only the single HeaderData child is added before the
            // root is returned.
            xeRoot.Add(xeHeaderData);
            return xeRoot;
        }

        #endregion
    }
}
