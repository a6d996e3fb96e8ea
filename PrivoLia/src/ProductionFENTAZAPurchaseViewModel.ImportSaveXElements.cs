/*
 * Turns a purchase voucher's body rows into LINQ to XML fragments for an import save. It builds
 * one header element and then parallel per-row collections: products, multi-currency amounts,
 * pending entries, pending set-offs, accepted and rejected quantities, stock ledger entries and
 * line-wise other costs. Every builder stamps its elements with the shared _menuItemId and
 * _transId, and most of them read header-level values from _headerData alongside the values of
 * each row. Row numbers come from a local counter that starts at 1 on each call. Some builders
 * skip rows, so their RNo values do not always match the product rows. Two builders also change
 * state: the products builder writes RNo back onto each row, and the pending builder advances
 * _pendingId.
 */
using PrivoLia;
using TalleTor;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;

namespace PrivoLia
{
    public partial class ProductionFENTAZAPurchaseViewModel
    {
        #region XML

        /// <summary>
        /// Wraps a single HeaderData element in a Header element. It takes the voucher-level values
        /// that vary per row from the supplied row: date, party, contra account, voucher type,
        /// executive, reference bill and remarks. Everything else comes from _headerData. Every
        /// referenced object, such as data.Party or _headerData.Branch, is dereferenced for its Id,
        /// so a null one throws a NullReferenceException. Because XAttribute rejects a null value
        /// with an ArgumentNullException, string properties such as RefBillNo, LRNo, Remarks,
        /// Broker, Waybill, Vehicle and Driver must not be null.
        /// </summary>
        public XElement GetHeaderDataXElementForImportSave(ProductionFENTAZAPurchaseBodyData data)
        {
            // The outer Header element is returned, not HeaderData, so a caller receives the whole
            // wrapped fragment.
            XElement xEle = new XElement("Header");
            // Date is taken from the row while DueDate comes from the header. RouteId carries the
            // transit bin id, and OrderVNoId carries _headerData.Inclusive passed through
            // Convert.ToInt32. BEDAccountId carries the id of the barcode policy's base data.
            // Warehouse, department, division, project, profit centre, cost centre, area, beat,
            // MRV and the two cess accounts are fixed at 0. BRSStatus is empty and BRSClearDate is
            // the session's default date.
            XElement xEleHeaderData = new XElement("HeaderData",
                                                 new XAttribute("MenuItemId", _menuItemId),
                                                 new XAttribute("TransId", _transId),
                                                 new XAttribute("Date", data.DateAsString),
                                                 new XAttribute("DueDate", _headerData.DueDateAsString),
                                                 new XAttribute("BranchId", _headerData.Branch.Id),
                                                 new XAttribute("LocationId", _headerData.Location.Id),
                                                 new XAttribute("WarehouseId", 0),
                                                 new XAttribute("AccountId", data.Party.Id),
                                                 new XAttribute("ContraAccountId", data.ContraAccount.Id),
                                                 new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                                                 new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                                                 new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                                                 new XAttribute("PriceListId", _headerData.PriceList.Id),
                                                 new XAttribute("AgentId", _headerData.Agent.Id),
                                                 new XAttribute("TransporterId", _headerData.Transporter.Id),
                                                 new XAttribute("VoucherTypeId", data.VoucherType.Id),
                                                 new XAttribute("ExecutiveId", data.Executive.Id),
                                                 new XAttribute("DepartmentId", 0),
                                                 new XAttribute("DivisionId", 0),
                                                 new XAttribute("ProjectId", 0),
                                                 new XAttribute("ProfitCentreId", 0),
                                                 new XAttribute("CostCentreId", 0),
                                                 new XAttribute("AreaId", 0),
                                                 new XAttribute("BeatId", 0),
                                                 new XAttribute("RouteId", _headerData.TransitBin.Id),
                                                 new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                                                 new XAttribute("MRVNoId", 0),
                                                 new XAttribute("RefBillNo", data.RefBillNo),
                                                 new XAttribute("RefBillDate", data.RefBillDateAsString),
                                                 new XAttribute("LRNo", _headerData.LRNo),
                                                 new XAttribute("LRDate", _headerData.LRDateAsString),
                                                 new XAttribute("Remarks", data.Remarks),
                                                 new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                                                 new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                                                 new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                                                 new XAttribute("BEDAccountId", _headerData.BarcodePolicyData.BaseData.Id),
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
                                                 new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate)
                                                );
            // The header holds exactly one HeaderData child, however many body rows exist.
            xEle.Add(xEleHeaderData);
            return xEle;
        }

        /// <summary>
        /// Emits one ProductsData element per row, in list order, with RNo counting 1, 2, 3 and so
        /// on. No row is skipped, so RNo here matches position in the list. Each row's Product,
        /// ContraAccount, Unit, Executive, Brand, Category, SubCategory, Size and Color must be
        /// non-null, because their Id is read unconditionally. An empty list yields an empty
        /// Products element.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImportSave(List<ProductionFENTAZAPurchaseBodyData> filterList)
        {
            XElement xEle = new XElement("Products");

            // Local counter, so numbering restarts at 1 on every call, no matter what RNo the rows
            // held before.
            int rNo = 0;
            foreach (ProductionFENTAZAPurchaseBodyData data in filterList)
            {
                rNo++;
                // Writes the row number back onto the row object. After this call a list of three
                // rows carries RNo 1, 2 and 3 both in the XML and on the rows themselves.
                data.RNo = rNo;

                // Location, agent, transporter and storage bin come from _headerData and are
                // repeated on every row. ProfitCentreId and CostCentreId carry ManualBarcode and
                // IsUnique. AreaId, BeatId and RouteId carry the brand, category and sub-category
                // ids. Narration2 and Narration3 carry PartNo2 and ConsignmentNo. Date1 to Date3
                // are each the current local date formatted as yyyy-MM-dd, taken at the moment of
                // the call rather than from the row. Free quantity, additional discount, BED,
                // customs and the style-related ids are fixed at 0.
                XElement xEleProductData = new XElement("ProductsData",
                                                 new XAttribute("MenuItemId", _menuItemId),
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
                                                 new XAttribute("AddlDiscRate", 0),
                                                 new XAttribute("AddlDisc", 0),
                                                 new XAttribute("GrossMinusDisc", data.GrossMinusDisc),
                                                 new XAttribute("AssVal", data.AssVal),
                                                 new XAttribute("ServiceTaxRate", data.STRate),
                                                 new XAttribute("ServiceTax", data.ST),
                                                 new XAttribute("BEDRate", 0),
                                                 new XAttribute("BED", 0),
                                                 new XAttribute("EdCessRate", data.EdCessRate),
                                                 new XAttribute("EdCess", data.EdCess),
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
                                                 new XAttribute("DivisionId", 0),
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
                                                new XAttribute("StyleNo",string.Empty),
                                                new XAttribute("UPLUG",0)
                                          );
                // Appended in loop order, so the element order in the XML matches the order of the
                // list.
                xEle.Add(xEleProductData);
            }
            return xEle;
        }

        /// <summary>
        /// Emits one MultiCurrencyBodyData element per row with only the amounts held in the other
        /// currency. The counter advances for every row without skipping, so for the same list each
        /// RNo lines up one to one with the matching ProductsData RNo. The gross-minus-discount
        /// value is read from GMDInCC and written under the longer attribute name
        /// GrossMinusDiscInCC.
        /// </summary>
        public XElement GetMultiCurrencyBodyDataXElementForImportSave(List<ProductionFENTAZAPurchaseBodyData> filterList)
        {
            XElement xEle = new XElement("MultiCurrencyBody");

            int rNo = 0;
            foreach (ProductionFENTAZAPurchaseBodyData data in filterList)
            {
                rNo++;
                XElement xEleMultiCurrencyData = new XElement("MultiCurrencyBodyData",
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", rNo),
                                                new XAttribute("GrossMinusDiscInCC", data.GMDInCC),
                                                new XAttribute("AssValInCC", data.AssValInCC),
                                                new XAttribute("GrossInCC", data.GrossInCC),
                                                new XAttribute("DiscInCC", data.DiscInCC),
                                                new XAttribute("VATInCC", data.VATInCC),
                                                new XAttribute("NetInCC", data.NetInCC)
                                          );
                xEle.Add(xEleMultiCurrencyData);
            }
            return xEle;
        }

        /// <summary>
        /// Emits one PendingData element per row. It increments the instance field _pendingId
        /// before each row, so the ids continue from whatever value the field already held. For
        /// example, with _pendingId at 10 and two rows, the rows get PendingIds 11 and 12, and the
        /// field is left at 12. A second call on the same list would then produce 13 and 14.
        /// PendingTypeId is the numeric value of the enum passed in. PendingValue is the row's
        /// QtyInBase. PendingToBranchId comes from _headerData.FromBranch while PendingBranchId
        /// comes from _headerData.Branch.
        /// </summary>
        public XElement GetPendingDataXElementForImportSave(LandevelEnums.PendingType pendingType, List<ProductionFENTAZAPurchaseBodyData> filterList)
        {
            XElement xEle = new XElement("Pending");

            int rNo = 0;
            foreach (ProductionFENTAZAPurchaseBodyData data in filterList)
            {
                rNo++;
                // The shared counter is advanced before use, so no two rows built in one view
                // model share a PendingId.
                _pendingId++;

                XElement xEleProductData = new XElement("PendingData",
                                                 new XAttribute("MenuItemId", _menuItemId),
                                                 new XAttribute("TransId", _transId),
                                                 new XAttribute("PendingId", _pendingId),
                                                 new XAttribute("RNo", rNo),
                                                 new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                                 new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                 new XAttribute("PendingBaseId", data.Party.Id),
                                                 new XAttribute("PendingItemId", data.Product.Id),
                                                 new XAttribute("PendingValue", data.QtyInBase),
                                                 new XAttribute("PendingToBranchId", _headerData.FromBranch.Id)
                                          );
                xEle.Add(xEleProductData);
            }
            return xEle;
        }

        /// <summary>
        /// Emits a PendingSetoffData element only for rows that reference an earlier pending entry
        /// and carry a positive base quantity. Each element records QtyInBase as the amount set off
        /// against that PendingId.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForImportSave(List<ProductionFENTAZAPurchaseBodyData> filterList)
        {
            XElement xEle = new XElement("PendingSetoff");

            int rNo = 0;
            foreach (ProductionFENTAZAPurchaseBodyData data in filterList)
            {
                // A PendingId of 0 or less, or a QtyInBase of 0 or less, leaves the row out
                // entirely. If every row is left out, an empty PendingSetoff element is returned.
                if ((data.PendingId > 0) && (data.QtyInBase > 0))
                {
                    // The counter only advances for emitted rows. For example, rows with PendingId
                    // 5, 0 and 7, all with positive quantity, produce RNo 1 and 2, not the product
                    // RNo values 1 and 3.
                    rNo++;
                    XElement xEleProductData = new XElement("PendingSetoffData",
                                new XAttribute("PendingId", data.PendingId),
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", rNo),
                                new XAttribute("PendingSetoffValue", data.QtyInBase)
                    );
                    xEle.Add(xEleProductData);
                }
            }
            return xEle;
        }

        /// <summary>
        /// Emits one AcceptedRejectedInfoData element per row, with RNo aligned to the product
        /// rows. The accepted and rejected bins come from _headerData and are the same for every
        /// row. Only the two quantities vary per row.
        /// </summary>
        public XElement GetAcceptedRejectedInfoDataXElementForImportSave(List<ProductionFENTAZAPurchaseBodyData> filterList)
        {
            XElement xEle = new XElement("AcceptedRejectedInfo");

            int rNo = 0;
            foreach (ProductionFENTAZAPurchaseBodyData data in filterList)
            {
                rNo++;
                XElement xEleProductData = new XElement("AcceptedRejectedInfoData",
                                                 new XAttribute("MenuItemId", _menuItemId),
                                                 new XAttribute("TransId", _transId),
                                                 new XAttribute("RNo", rNo),
                                                 new XAttribute("AcceptedBinId", _headerData.AcceptedBin.Id),
                                                 new XAttribute("RejectedBinId", _headerData.RejectedBin.Id),
                                                 new XAttribute("AcceptedQty", data.AcceptedQty),
                                                 new XAttribute("RejectedQty", data.RejectedQty));
                xEle.Add(xEleProductData);
            }
            return xEle;
        }

        /// <summary>
        /// Builds stock ledger entries through VoucherDataHelper for every row whose PendingTypeId
        /// is not WorkOrderInput. Each such row gets an entry with AcceptedQty and Gross in the
        /// accepted bin. It also gets a second entry with RejectedQty and a value of 0 in the
        /// rejected bin when RejectedQty is positive. Both entries of a row share the same RNo.
        /// Branch, location and both bins come from _headerData. Date, product, size and colour
        /// come from the row.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForMaterialReceiptsForImportSave(List<ProductionFENTAZAPurchaseBodyData> filterList)
        {
            XElement xEle = new XElement("StockLedger");
            // One helper instance is created per call and reused for every entry built in the
            // loop.
            VoucherDataHelper vdh = new VoucherDataHelper();

            int rNo = 0;
            foreach (ProductionFENTAZAPurchaseBodyData data in filterList)
            {
                // The counter advances before the filter, so skipped rows leave gaps and RNo stays
                // aligned with the product rows. For example, if the second of three rows is
                // WorkOrderInput, entries are written for RNo 1 and 3 only.
                rNo++;
                // The stored PendingTypeId is compared with the enum's integer value, so the row
                // must hold the same numbering that Convert.ToInt32 gives the enum.
                if (data.PendingTypeId != Convert.ToInt32(LandevelEnums.PendingType.WorkOrderInput))
                {
                    // The accepted entry is written even when AcceptedQty is 0, as long as the row
                    // passed the pending-type filter.
                    XElement xEleStockLedgerData = vdh.GetStockLedgerDataXElement(_menuItemId, _transId, rNo, data.DateAsString,
                                            _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id,
                                            data.AcceptedQty, data.Gross, 0, 0, data.Size.Id, data.Color.Id, _headerData.AcceptedBin.Id, 0, string.Empty, 0);
                    xEle.Add(xEleStockLedgerData);

                    // A rejected entry is only added for a positive RejectedQty. A row with
                    // AcceptedQty 8 and RejectedQty 2 therefore yields two entries under one RNo:
                    // 8 in the accepted bin and 2 in the rejected bin.
                    if (data.RejectedQty > 0)
                    {
                        // The value argument is 0 here, where the accepted entry passes
                        // data.Gross, so the row's gross is recorded against the accepted quantity
                        // only.
                        XElement xEleStockLedgerData1 = vdh.GetStockLedgerDataXElement(_menuItemId, _transId, rNo, data.DateAsString,
                                                _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id,
                                                data.RejectedQty, 0, 0, 0, data.Size.Id, data.Color.Id, _headerData.RejectedBin.Id, 0, string.Empty, 0);
                        xEle.Add(xEleStockLedgerData1);
                    }
                }
            }

            return xEle;
        }

        /// <summary>
        /// Emits landed-cost details per row: allocated taxes, charges, deductions and other cost,
        /// total value and landed cost per unit, each in both the base and the other currency. Only
        /// rows with a product and a positive quantity are included.
        /// </summary>
        public XElement GetLinewiseOtherCostsDataXEleForImportSave(List<ProductionFENTAZAPurchaseBodyData> filterList)
        {
            XElement xEle = new XElement("LineWiseOtherCosts");
            int rNo = 0;
            foreach (ProductionFENTAZAPurchaseBodyData data in filterList)
            {
                // Unlike the other builders, this one checks Product for null before reading its
                // Id, so rows with no product are skipped instead of throwing.
                if (data.Product != null)
                {
                    // Rows with a product id of 0 or less, or a quantity of 0 or less, are
                    // skipped.
                    if ((data.Product.Id > 0) && (data.Qty > 0))
                    {
                        // Numbering counts only emitted rows. It can therefore drift from the
                        // product RNo once any earlier row is skipped. For example, if the first
                        // of two rows has Qty 0, the second row gets RNo 1 here but RNo 2 in
                        // ProductsData.
                        rNo++;
                        XElement xEleProductData = new XElement("LineWiseOtherCostsData",
                                                 new XAttribute("MenuItemId", _menuItemId),
                                                 new XAttribute("TransId", _transId),
                                                 new XAttribute("RNo", rNo),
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
                                                 new XAttribute("LCPerUnitInCC", data.LandedCostPerUnitInCC)
                                          );
                        xEle.Add(xEleProductData);
                    }
                }
            }
            // An empty LineWiseOtherCosts element is returned when no row qualifies.
            return xEle;
        }

        #endregion
    }
}
