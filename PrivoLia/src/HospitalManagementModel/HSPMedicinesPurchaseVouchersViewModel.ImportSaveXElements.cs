/*
 * Builds the XML fragments for saving an imported purchase voucher: one header element, one info
 * element, and per-line groups for products, pending entries, pending set-offs, accepted and
 * rejected quantities, stock ledger, stock valuation and line-wise other costs. Each method
 * creates a named container, adds one child per qualifying line, and passes the instance's
 * _menuItemId and _transId into every row, so all fragments of one save carry the same transaction
 * keys. Header-level values come from the shared _headerData, and line-level values come from each
 * MedicinesPurchaseVouchersBodyData passed in. Row numbers restart in every method, but the
 * products method writes its numbers back into each line's RNo and the pending method advances the
 * instance counter _pendingId, so repeated or reordered calls change the output.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor.Constants;
using Newtonsoft.Json.Linq;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using Newtonsoft.Json;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesPurchaseVouchersViewModel
    {
        /// <summary>
        /// Returns a Header element holding a single HeaderData child that mixes values from the
        /// passed line (dates, party, agent, transporter, voucher type, executive, reference and
        /// transport details) with values from _headerData. Several ids are written as a fixed 0,
        /// BRSStatus as an empty string, and BRSClearDate from LoginUserSession._defaultDate.
        /// </summary>
        public XElement GetHeaderDataXElementForImportSave(MedicinesPurchaseVouchersBodyData data)
        {
            XElement xeleHeader = new XElement("Header");

            // Every .Id read here dereferences a nested object, so a null Branch, Party, Currency
            // or similar member throws NullReferenceException before anything is built. XAttribute
            // also throws ArgumentNullException for a null value, so string fields such as
            // RefBillNo, LRNo, Remarks, Broker, Waybill, Vehicle and Driver must not be null. If
            // Convert.ToInt32 cannot turn one of the three converted header values into an Int32,
            // it throws and no header is returned.
            XElement xeleHeaderData = new XElement("HeaderData", new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", data.DateAsString),
                new XAttribute("DueDate", data.DueDateAsString),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", _headerData.COTQ),
                new XAttribute("AccountId", data.Party.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", data.Agent.Id),
                new XAttribute("TransporterId", data.Transporter.Id),
                new XAttribute("VoucherTypeId", data.VoucherType.Id),
                new XAttribute("ExecutiveId", data.Executive.Id),
                new XAttribute("DepartmentId", _headerData.FCForm),
                new XAttribute("DivisionId", Convert.ToInt32(_headerData.AMLTSR)),
                new XAttribute("ProjectId", Convert.ToInt32(_headerData.SMarkUp)),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", _headerData.TransitBin.Id),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", data.RefBillNo),
                new XAttribute("RefBillDate", data.RefBillDateAsString),
                new XAttribute("LRNo", data.LRNo),
                new XAttribute("LRDate", data.LRDateAsString),
                new XAttribute("Remarks", data.Remarks),
                new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                new XAttribute("BEDAccountId", _headerData.BarcodePolicyData.BaseData.Id),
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
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            xeleHeader.Add(xeleHeaderData);

            return xeleHeader;
        }

        /// <summary>
        /// Returns a single info row whose Name and three address attributes come from Info1 to
        /// Info4 on the passed line. City, PIN, Phone, MobileNo and Email are always empty.
        /// Occupation is filled through Convert.ToString, which formats numbers with the current
        /// culture. In contrast, the numeric attributes elsewhere in this class are passed as
        /// objects, and XAttribute writes those in invariant XML format.
        /// </summary>
        public XElement GetInfoDataXElementForImport(MedicinesPurchaseVouchersBodyData data)
        {
            XElement xeleInfo = new XElement("AutoFinanceGuarantor2Info");

            XElement xeleAutoFinanceGuarantor2InfoData = new XElement("AutoFinanceGuarantor2InfoData", new XAttribute("MenuItemId", _menuItemId),
               new XAttribute("TransId", _transId),
               new XAttribute("Name", data.Info1),
               new XAttribute("Address1", data.Info2),
               new XAttribute("Address2", data.Info3),
               new XAttribute("Address3", data.Info4),
               new XAttribute("City", string.Empty),
               new XAttribute("PIN", string.Empty),
               new XAttribute("Phone", string.Empty),
               new XAttribute("MobileNo", string.Empty),
               new XAttribute("Email", string.Empty),
               new XAttribute("Occupation", Convert.ToString(_headerData.CostingExchangeRate)));

            xeleInfo.Add(xeleAutoFinanceGuarantor2InfoData);

            return xeleInfo;
        }

        /// <summary>
        /// Emits one ProductsData row per line, in list order, with no filtering. Several
        /// attributes are always written as 0 or 0.0 no matter what the line holds.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImportSave(List<MedicinesPurchaseVouchersBodyData> filterList)
        {
            XElement xelePro = new XElement("Products");
            int rNo = 0;
            foreach (var data in filterList)
            {
                // The counter starts at 1 for the first line and is also stored on the line
                // itself, so this call changes the objects in filterList. Calling it again
                // renumbers them from 1 in the list's current order. The stock ledger and stock
                // valuation methods count all lines the same way, so their rows for a line share
                // this number when they are given the same list.
                rNo = rNo + 1;
                data.RNo = rNo;

                decimal cess = decimal.Zero;
                decimal cRate = decimal.Zero;
                // This branch selects which pair of values is written to the EdCessRate and EdCess
                // attributes. For VAT or CST lines, the pair is CessRate and Cess. For example, a
                // VAT line with CessRate 1 and Cess 5 writes EdCessRate=1 and EdCess=5. For any
                // other tax type, the line's own EdCessRate and EdCess are used.
                if (data.taxTypeId.Equals(Convert.ToInt32(TaxType.ValueAddedTax)) ||
                    data.taxTypeId.Equals(Convert.ToInt32(TaxType.Cst)))
                {
                    cRate = data.CessRate;
                    cess = data.Cess;
                }
                else
                {
                    cRate = data.EdCessRate;
                    cess = data.EdCess;
                }

                // Date2 and Date3 are both the local date at the moment of the call, formatted as
                // yyyy-MM-dd. They do not come from the line.
                XElement xeleProductsData = new XElement("ProductsData", new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("PendingId", data.PendingId),
                    new XAttribute("ProductId", data.Product.Id),
                    new XAttribute("ContraAccountId", data.ContraAccount.Id),
                    new XAttribute("UnitId", data.Unit.Id),
                    new XAttribute("Qty", data.Qty),
                    new XAttribute("CF", data.CF),
                    new XAttribute("FreeUnitId", 0),
                    new XAttribute("FreeQty", 0),
                    new XAttribute("FreeCF", 0),
                    new XAttribute("MRP", data.MRP),
                    new XAttribute("MRPAmount", data.MRPAmount),
                    new XAttribute("Rate", data.Rate),
                    new XAttribute("Gross", data.Gross),
                    new XAttribute("DiscRate", data.DiscRate),
                    new XAttribute("Disc", data.Disc),
                    new XAttribute("AddlDiscRate", 0.0),
                    new XAttribute("AddlDisc", 0.0),
                    new XAttribute("GrossMinusDisc", data.GrossMinusDisc),
                    new XAttribute("AssVal", data.AssVal),
                    new XAttribute("ServiceTaxRate", data.STRate),
                    new XAttribute("ServiceTax", data.ST),
                    new XAttribute("BEDRate", 0.0),
                    new XAttribute("BED", 0.0),
                    new XAttribute("EdCessRate", cRate),
                    new XAttribute("EdCess", cess),
                    new XAttribute("SHEdCessRate", data.SHEdCessRate),
                    new XAttribute("SHEdCess", data.SHEdCess),
                    new XAttribute("CSTRate", data.CSTRate),
                    new XAttribute("CST", data.CST),
                    new XAttribute("VATRate", data.VATRate),
                    new XAttribute("VAT", data.VAT),
                    new XAttribute("Net", data.Net),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AgentId", _headerData.Agent.Id),
                    new XAttribute("TransporterId", _headerData.Transporter.Id),
                    new XAttribute("ExecutiveId", data.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", data.NewProduct),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", data.ManualBarcode),
                    new XAttribute("CostCentreId", data.IsUnique),
                    new XAttribute("BinId", _headerData.StorageBin.Id),
                    new XAttribute("AreaId", data.Brand.Id),
                    new XAttribute("BeatId", data.Category.Id),
                    new XAttribute("RouteId", data.SubCategory.Id),
                    new XAttribute("LineInfo", data.LineInfo),
                    new XAttribute("SizeId", data.Size.Id),
                    new XAttribute("DueDate", data.DueDateAsString),
                    new XAttribute("ColorId", data.Color.Id),
                    new XAttribute("Narration1", data.Narration1),
                    new XAttribute("Narration2", data.PartNo2),
                    new XAttribute("Narration3", data.ConsignmentNo),
                    new XAttribute("Narration4", data.Narration4),
                    new XAttribute("Narration5", data.Narration5),
                    new XAttribute("Date1", data.ExpiryDateAsString),
                    new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("CustomsDutyRate", decimal.Zero),
                    new XAttribute("CustomsDuty", decimal.Zero),
                    new XAttribute("AddlDutyRate", decimal.Zero),
                    new XAttribute("AddlDuty", data.SalesRate),
                    new XAttribute("TypeId", data.Type.Id),
                    new XAttribute("SubTypeId", data.SubType.Id),
                    new XAttribute("StyleId", data.Style.Id),
                    new XAttribute("VariantId", data.Variant.Id),
                    new XAttribute("MarginRate", data.MarginPercentage),
                    new XAttribute("SDiscRate", data.SaleDiscPercentage),
                    new XAttribute("RackId", data.Rack.Id),
                    new XAttribute("StyleNo", data.StyleNo),
                    new XAttribute("UPLUG", 0));

                xelePro.Add(xeleProductsData);
            }

            return xelePro;
        }

        /// <summary>
        /// Creates one pending row for every line in the list, with no filter. The value written is
        /// the line's QtyInBase, tagged with the numeric value of pendingType and with the header's
        /// Branch and FromBranch ids.
        /// </summary>
        public XElement GetPendingDataXElementForImportSave(PendingType pendingType, List<MedicinesPurchaseVouchersBodyData> filterList)
        {
            XElement xelePending = new XElement("Pending");
            long rNo = 0;
            foreach (var data in filterList)
            {
                rNo = rNo + 1;
                // _pendingId is an instance field that is incremented before use, so ids continue
                // from its last value across calls rather than restarting. For example, if the
                // field holds 40 and the list has three lines, the rows get 41, 42 and 43, and the
                // field is left at 43. Only rNo restarts at 1 on each call.
                _pendingId = _pendingId + 1;
                XElement xelePendingData = new XElement("PendingData", new XAttribute("MenuItemId", _menuItemId),
                  new XAttribute("TransId", _transId),
                  new XAttribute("PendingId", _pendingId),
                  new XAttribute("RNo", rNo),
                  new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                  new XAttribute("PendingBranchId", _headerData.Branch.Id),
                  new XAttribute("PendingBaseId", data.Party.Id),
                  new XAttribute("PendingItemId", data.Product.Id),
                  new XAttribute("PendingValue", data.QtyInBase),
                  new XAttribute("PendingToBranchId", _headerData.FromBranch.Id));

                xelePending.Add(xelePendingData);
            }
            return xelePending;
        }

        /// <summary>
        /// Writes set-off rows only for lines that refer to an existing pending entry and carry a
        /// positive base quantity. Because rNo advances only for kept lines, the numbers stay
        /// consecutive. For example, lines (PendingId 0, qty 5), (7, 2), (9, 0) and (12, 3) give
        /// two rows: RNo 1 against pending 7 with value 2, and RNo 2 against pending 12 with value
        /// 3. If no line qualifies, the container is returned empty.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForImportSave(List<MedicinesPurchaseVouchersBodyData> filterList)
        {
            XElement xelePendingSetoff = new XElement("PendingSetoff");
            long rNo = 0;
            foreach (var data in filterList)
            {
                if (data.PendingId > 0 && data.QtyInBase > decimal.Zero)
                {
                    rNo = rNo + 1;
                    XElement xelePendingSetoffData = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", data.PendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingSetoffValue", data.QtyInBase));

                    xelePendingSetoff.Add(xelePendingSetoffData);
                }
            }
            return xelePendingSetoff;
        }

        /// <summary>
        /// Emits one row per line. The accepted and rejected bin ids are the same on every row
        /// because they come from _headerData, while the two quantities come from each line.
        /// </summary>
        public XElement GetAcceptedRejectedInfoDataXElementForImportSave(List<MedicinesPurchaseVouchersBodyData> filterList)
        {
            XElement xeleAcceptedRejectedInfo = new XElement("AcceptedRejectedInfo");
            long rNo = 0;
            foreach (var data in filterList)
            {
                rNo = rNo + 1;
                XElement xeleAcceptedRejectedAccInfoData = new XElement("AcceptedRejectedInfoData", new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("AcceptedBinId", _headerData.AcceptedBin.Id),
                    new XAttribute("RejectedBinId", _headerData.RejectedBin.Id),
                    new XAttribute("AcceptedQty", data.AcceptedQty),
                    new XAttribute("RejectedQty", data.RejectedQty));

                xeleAcceptedRejectedInfo.Add(xeleAcceptedRejectedAccInfoData);
            }
            return xeleAcceptedRejectedInfo;
        }

        public XElement GetStockLedgerDataXElementRowWiseForInputForMaterialReceiptsForImportSave(List<MedicinesPurchaseVouchersBodyData> filterList)
        {
            XElement xeleStockLedger = new XElement("StockLedger");
            int rNo = 0;
            foreach (var data in filterList)
            {
                rNo = rNo + 1;
                // Lines whose PendingTypeId equals the GoodsReceiptNote value get no stock ledger
                // rows from this method.
                if (data.PendingTypeId != Convert.ToInt32(PendingType.GoodsReceiptNote))
                {
                    // The accepted row places AcceptedQty into the header's accepted bin and uses
                    // the line's AssVal as its value.
                    XElement xeleSLInp = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, data.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, data.AcceptedQty, data.AssVal, decimal.Zero, decimal.Zero, data.Size.Id, data.Color.Id, _headerData.AcceptedBin.Id, 0, string.Empty, 0);
                    xeleStockLedger.Add(xeleSLInp);

                    // A rejected row is added only for a positive RejectedQty. It uses the same
                    // rNo as the accepted row, a zero value and the header's rejected bin.
                    if (data.RejectedQty > decimal.Zero)
                    {
                        XElement xeleRejectedSLInp = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, data.DateAsString, _headerData.Branch.Id, _headerData.Location.Id,
                            data.Product.Id, data.RejectedQty, decimal.Zero, decimal.Zero, decimal.Zero, data.Size.Id, data.Color.Id, _headerData.RejectedBin.Id, 0, string.Empty, 0);
                        xeleStockLedger.Add(xeleRejectedSLInp);
                    }
                }
            }
            return xeleStockLedger;
        }

        /// <summary>
        /// Follows the same skip and numbering rules as the stock ledger method, producing
        /// valuation rows instead. Each row carries the header currency and exchange rate, so lines
        /// in one call always share a single rate.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInputForMRForImportSave(List<MedicinesPurchaseVouchersBodyData> filterList)
        {
            XElement xeleStockValuation = new XElement("StockValuation");
            int rNo = 0;
            foreach (var data in filterList)
            {
                rNo = rNo + 1;
                if (data.PendingTypeId != Convert.ToInt32(PendingType.GoodsReceiptNote))
                {
                    // The base-currency value is the assessable value times the header exchange
                    // rate. For example, an AssVal of 100 at a rate of 2.5 gives 250. The date
                    // comes from the line, as in the stock ledger.
                    XElement xeleSVInp = new VoucherDataHelper().GetStockValuationDataXElement( _menuItemId, _transId, rNo, data.DateAsString, _headerData.AcceptedBin.Id,
                        data.Product.Id, data.AcceptedQty, data.AssVal, data.AssVal * _headerData.ExchangeRate, decimal.Zero, decimal.Zero, decimal.Zero,
                        _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                    xeleStockValuation.Add(xeleSVInp);

                    // As in the ledger, the rejected quantity gets its own row with the same rNo.
                    // Every amount on that row is zero, so only the accepted quantity carries
                    // value.
                    if (data.RejectedQty > decimal.Zero)
                    {
                        XElement xeleRejectedSVInp = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, rNo, data.DateAsString, _headerData.RejectedBin.Id, data.Product.Id,
                            data.RejectedQty, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                        xeleStockValuation.Add(xeleRejectedSVInp);
                    }
                }
            }
            return xeleStockValuation;
        }

        /// <summary>
        /// Writes landed-cost rows only for lines with a non-null product, a positive product id
        /// and a positive Qty. Each row copies the allocated taxes, charges, deduction, other cost,
        /// total value and per-unit landed cost, each paired with its InCC counterpart.
        /// </summary>
        public XElement GetLinewiseOtherCostsDataXEleForImportSave(List<MedicinesPurchaseVouchersBodyData> filterList)
        {
            XElement xeleLinewiseOtherCosts = new XElement("LineWiseOtherCosts");
            long tRNo = 0;
            foreach (var data in filterList)
            {
                if (data.Product != null && data.Product.Id > 0 && data.Qty > decimal.Zero)
                {
                    // tRNo counts only the kept lines, so its numbering can differ from the
                    // products method. For example, if the first line has Qty 0 and the second has
                    // Qty 4, the second line gets RNo 1 here but RNo 2 among the products.
                    tRNo = tRNo + 1;

                    XElement xeleLineWiseOtherCostsData = new XElement("LineWiseOtherCostsData", new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", tRNo),
                        new XAttribute("AlcTaxes", data.AllocatedTaxes),
                        new XAttribute("AlcTaxesInCC", data.AllocatedTaxesInCC),
                        new XAttribute("AlcCharges", data.AllocatedCharges),
                        new XAttribute("AlcChargesInCC", data.AllocatedChargesInCC),
                        new XAttribute("AlcDeduction", data.AllocatedDeduction),
                        new XAttribute("AlcDeductionInCC", data.AllocatedDeductionInCC),
                        new XAttribute("AlcOtherCost", data.AllocatedOtherCost),
                        new XAttribute("AlcOtherCostInCC", data.AllocatedOtherCostInCC),
                        new XAttribute("TotalValue", data.TotalValue),
                        new XAttribute("TotalValueInCC", data.TotalValueInCC),
                        new XAttribute("LCPerUnit", data.LandedCostPerUnit),
                        new XAttribute("LCPerUnitInCC", data.LandedCostPerUnitInCC));

                    xeleLinewiseOtherCosts.Add(xeleLineWiseOtherCostsData);
                }
            }

            return xeleLinewiseOtherCosts;
        }
    }
}
