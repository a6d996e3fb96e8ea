/*
 * Turns the sales invoice's grid rows, header, footer and bill adjustments into XElement fragments
 * for pending entries, pending setoffs and product lines. Each method builds one root element
 * (Pending, PendingSetoff or Products) from _bodyDataSource and from shared fields such as
 * _menuItemId, _transId and _headerData. Child rows are numbered with an RNo counter that starts
 * at 1. The pending builder draws fresh ids from the shared _pendingId field, so each call can
 * advance that counter. The product builders write each emitted row's RNo back onto the row
 * object. Three of the four methods cap emitted body rows at Count - 1, and the setoff builder
 * checks every row.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace PrivoLia.TransactionsModel
{
    public partial class SalesInvoicesViewModel
    {
        /// <summary>
        /// Builds the Pending root in two parts. First it adds one SalesOrder-type PendingData
        /// child per body row except the last. Then, for parties whose master type is none of
        /// customer, supplier or CD, it adds one SalesInvoice-type child carrying the footer
        /// payments. An empty or single-row grid yields no body children.
        /// </summary>
        public XElement GetPendingDataXElementForSalesOrders()
        {
            XElement pendingElement = new XElement("Pending");

            // rNo is both the row number and the cap, because it rises only when a row is emitted.
            // With 4 rows it takes the values 1, 2 and 3, and the fourth row fails 3 < 3 and is
            // left out. With Count 0 or 1 nothing is added.
            int rNo = 0;
            foreach (var data in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    // A row whose BodyPendingId is 0 draws the next number from the shared
                    // _pendingId counter, and a nonzero BodyPendingId is reused as is. The drawn
                    // id is not stored back on the row, so a second call draws new numbers for the
                    // same rows.
                    long curPendingId = 0;
                    if (data.BodyPendingId == 0)
                    {
                        _pendingId++;
                        curPendingId = _pendingId;
                    }
                    else
                        curPendingId = data.BodyPendingId;
                    // PendingValue is the row quantity in base units, keyed by branch, party and
                    // product. PendingToBranchId is always 0 here.
                    XElement dataElement = new XElement("PendingData",
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("PendingId", curPendingId),
                                                new XAttribute("RNo", rNo),
                                                new XAttribute("PendingTypeId", Convert.ToInt32(LandevelEnums.PendingType.SalesOrder)),
                                                new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                new XAttribute("PendingBaseId", _headerData.Party.Id),
                                                new XAttribute("PendingItemId", data.Product.Id),
                                                new XAttribute("PendingValue", data.QtyInBase),
                                                new XAttribute("PendingToBranchId", 0)
                                        );
                    pendingElement.Add(dataElement);
                }
            }

            // The party master record is read only for its type id, which decides whether the
            // footer entry below is added.
            PartyMstData mstData = lh.GetPartyMstData(_headerData.Party.Id);

            // The footer pending entry is added only when the party type is none of the three
            // listed types. A customer, supplier or CD party gets body rows only.
            if (!mstData.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.TypeCustomer)) &&
                        !mstData.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.TypeSupplier)) &&
                        !mstData.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.TypeCD)))
            {

                // A zero payments total adds nothing. Any nonzero amount, negative included,
                // becomes the pending value.
                if (_footerData.Payments != 0)
                {
                    int pendingTypeId = 0;

                    pendingTypeId = Convert.ToInt32(LandevelEnums.PendingType.SalesInvoice);

                    long curPendingId = 0;
                    // The footer id follows the same rule as the body rows: a FooterPendingId of 0
                    // takes the next _pendingId, and a nonzero one is reused.
                    if (_footerData.FooterPendingId == 0)
                    {
                        _pendingId++;
                        curPendingId = _pendingId;
                    }
                    else
                        curPendingId = _footerData.FooterPendingId;

                    // The footer entry is tied to no product (PendingItemId 0) and always carries
                    // RNo 1, however many body rows were numbered above. It differs from body row
                    // 1 by its PendingTypeId.
                    XElement dataElement = new XElement("PendingData",
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("PendingId", curPendingId),
                                                new XAttribute("RNo", 1),
                                                new XAttribute("PendingTypeId", pendingTypeId),
                                                new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                new XAttribute("PendingBaseId", _headerData.Party.Id),
                                                new XAttribute("PendingItemId", 0),
                                                new XAttribute("PendingValue", _footerData.Payments),
                                                new XAttribute("PendingToBranchId", 0)
                                        );
                    pendingElement.Add(dataElement);
                }
            }
            // The element is empty when there is at most one body row and no footer entry applies.
            return pendingElement;
        }

        /// <summary>
        /// Builds the PendingSetoff root from two sources. Qualifying body rows set off earlier
        /// pending entries by base quantity, and positive bill adjustments set them off by amount.
        /// Unlike the other builders, this one checks every body row, including the last.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement pendingElement = new XElement("PendingSetoff");

            int rNo = 0;
            foreach (var data in _bodyDataSource)
            {
                // A body row qualifies only when all three hold: it points at a pending type
                // (PendingTypeId above 0), that type is neither sales returns nor purchase
                // returns, and its base quantity is positive. The entry being set off is named by
                // the row's PendingId, not its BodyPendingId.
                if (data.PendingTypeId > 0 && !data.PendingTypeId.Equals(Convert.ToInt32(LandevelEnums.PendingType.SalesReturns)) && !data.PendingTypeId.Equals(Convert.ToInt32(LandevelEnums.PendingType.PurchaseReturns)) && data.QtyInBase > 0)
                {
                    rNo++;
                    XElement dataElement = new XElement("PendingSetoffData",
                                                new XAttribute("PendingId", data.PendingId),
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", rNo),
                                                new XAttribute("PendingSetoffValue", data.QtyInBase)
                                        );
                    pendingElement.Add(dataElement);
                }
            }
            // Numbering restarts for the adjustment entries, so an RNo such as 1 can appear once
            // in each group under the same root. The groups share the element name and differ only
            // in PendingId and value.
            rNo = 0;
            foreach (var data in _billsAdjustmentsDataSource)
            {
                // Only positive adjustments produce a setoff, and zero or negative amounts are
                // skipped. For example, adjustments of 100, 0 and 40 give RNo 1 and 2 with values
                // 100 and 40.
                if (data.Adjustments > 0)
                {
                    rNo++;
                    XElement dataElement = new XElement("PendingSetoffData",
                                                new XAttribute("PendingId", data.PendingId),
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", rNo),
                                                new XAttribute("PendingSetoffValue", data.Adjustments)
                                        );
                    pendingElement.Add(dataElement);
                }
            }
            // The element is empty when no body row or adjustment qualifies.
            return pendingElement;
        }

        /// <summary>
        /// Builds the Products root for proforma sales: one ProductsData per body row except the
        /// last. There is no quantity filter, so rows with zero quantity are still emitted.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForProformaSales()
        {
            XElement dataElement = new XElement("Products");

            int rNo = 0;
            foreach (var data in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;

                    // Writes the emitted row number back onto the row object, so the grid rows and
                    // the XML share RNo after this call.
                    data.RNo = rNo;

                    decimal tempCF;
                    tempCF = 0;

                    // When both RMA and transaction-level product attributes are enabled, the
                    // FreeQty attribute carries the row's ExchangeRate instead of its FreeQty.
                    if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableTransactionLevelProductAttributes)
                        tempCF = data.ExchangeRate;
                    else tempCF = data.FreeQty;

                    decimal cess, cessRate;
                    cess = 0;
                    cessRate = 0;

                    // VAT and CST rows take their cess from CessRate and Cess, and every other tax
                    // type uses EdCessRate and EdCess. Either pair is written to the EdCessRate
                    // and EdCess attributes.
                    if (data.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.VAT)) ||
                            data.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.CST)))
                    {
                        cessRate = data.CessRate;
                        cess = data.Cess;
                    }
                    else
                    {
                        cessRate = data.EdCessRate;
                        cess = data.EdCess;
                    }

                    // Several attribute names differ from their sources. BED takes PRate, with
                    // BEDRate fixed at 0, and ProjectId takes CurrencyId. AreaId, BeatId and
                    // RouteId take the brand, category and subcategory ids. Narration2 and
                    // Narration3 take PartNo2 and ConsignmentNo. The four customs-duty attributes
                    // take RatioWithVAT, SalesRate, AddlCommissionRate and RatioWithoutVAT.
                    // DueDate, Date2 and Date3 hold the local date at build time as yyyy-MM-dd.
                    // XAttribute throws on a null value, so every string property read here must
                    // be non-null.
                    XElement element = new XElement("ProductsData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", rNo),
                                new XAttribute("PendingId", data.PendingId),
                                new XAttribute("ProductId", data.Product.Id),
                                new XAttribute("ContraAccountId", data.ContraAccount.Id),
                                new XAttribute("UnitId", data.Unit.Id),
                                new XAttribute("Qty", data.Qty),
                                new XAttribute("CF", data.CF),
                                new XAttribute("FreeUnitId", data.FreeUnit.Id),
                                new XAttribute("FreeCF", data.FreeCF),
                                new XAttribute("FreeQty", tempCF), //FreeQty   
                                new XAttribute("MRP", data.MRP),
                                new XAttribute("MRPAmount", data.MRPAmount),
                                new XAttribute("Rate", data.Rate),
                                new XAttribute("Gross", data.Gross),

                                new XAttribute("DiscRate", data.DiscRate),
                                new XAttribute("Disc", data.Disc),
                                new XAttribute("AddlDiscRate", data.AddlDiscRate),
                                new XAttribute("AddlDisc", data.AddlDisc),
                                new XAttribute("GrossMinusDisc", data.GrossMinusDisc),
                                new XAttribute("AssVal", data.AssVal),

                                new XAttribute("ServiceTaxRate", data.STRate),
                                new XAttribute("ServiceTax", data.ST),
                                new XAttribute("BEDRate", 0),
                                new XAttribute("BED", data.PRate),
                                new XAttribute("EdCessRate", cessRate),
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
                                new XAttribute("DivisionId", 0),
                                new XAttribute("ProjectId", data.CurrencyId),
                                new XAttribute("ProfitCentreId", 0),
                                new XAttribute("CostCentreId", 0),
                                new XAttribute("BinId", _headerData.StorageBin.Id),
                                new XAttribute("AreaId", data.Brand.Id),
                                new XAttribute("BeatId", data.Category.Id),
                                new XAttribute("RouteId", data.SubCategory.Id),
                                new XAttribute("LineInfo", data.LineInfo),
                                new XAttribute("SizeId", data.Size.Id),
                                new XAttribute("ColorId", data.Color.Id),
                                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("Narration1", data.Narration1),
                                new XAttribute("Narration2", data.PartNo2),
                                new XAttribute("Narration3", data.ConsignmentNo),
                                new XAttribute("Narration4", data.Narration4),
                                new XAttribute("Narration5", data.Narration5),
                                new XAttribute("Date1", data.ExpiryDateAsString),
                                new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("CustomsDutyRate", data.RatioWithVAT),
                                new XAttribute("CustomsDuty", data.SalesRate),
                                new XAttribute("AddlDutyRate", data.AddlCommissionRate),
                                new XAttribute("AddlDuty", data.RatioWithoutVAT),
                                new XAttribute("TypeId", data.Type.Id),
                                new XAttribute("SubTypeId", data.SubType.Id),
                                new XAttribute("StyleId", data.Style.Id),
                                new XAttribute("VariantId", data.Variant.Id),
                                new XAttribute("MarginRate", data.MarginPercentage),
                                new XAttribute("SDiscRate", data.SaleDiscPercentage),
                                new XAttribute("RackId", data.Rack.Id),
                                new XAttribute("StyleNo", data.StyleNo),
                                new XAttribute("UPLUG", data.UPLUG)
                    );
                    // Children are appended in grid order, so RNo runs 1, 2, 3 and so on without
                    // gaps.
                    dataElement.Add(element);
                }
            }
            return dataElement;
        }

        /// <summary>
        /// Builds the Products root for regular sales and skips rows whose Qty is zero or negative.
        /// Its attribute layout matches the proforma builder except where noted at the element
        /// below.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement dataElement = new XElement("Products");

            int rNo = 0;

            foreach (var data in _bodyDataSource)
            {
                // rNo rises only for rows that pass the Qty check, so this guard caps the emitted
                // count at Count - 1 rather than always skipping the last row. For example, with
                // four rows of Qty 5, 0, 3 and 2, rows 1, 3 and 4 pass with rNo 1, 2 and 3, so the
                // last row is emitted. With Qty 5, 4, 3 and 2, the fourth row fails 3 < 3 and is
                // dropped.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    if (data.Qty > 0)
                    {
                        rNo++;

                        // Only emitted rows get their RNo rewritten, and a skipped row keeps
                        // whatever RNo it held before.
                        data.RNo = rNo;

                        decimal cess, cessRate;
                        cess = 0;
                        cessRate = 0;

                        // The cess source is chosen as in the proforma builder: VAT and CST use
                        // the Cess fields, and other tax types use the EdCess fields.
                        if (data.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.VAT)) ||
                            data.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.CST)))
                        {
                            cessRate = data.CessRate;
                            cess = data.Cess;
                        }
                        else
                        {
                            cessRate = data.EdCessRate;
                            cess = data.EdCess;
                        }

                        // This layout differs from the proforma one in several places. FreeQty is
                        // the row's own FreeQty, BEDRate takes MinRate with BED 0, and DivisionId
                        // comes from the header. ProjectId is 0 and CostCentreId takes IsUnique.
                        // Date2 is the row's delivery date, CustomsDutyRate and CustomsDuty take
                        // MaxRate and NLC, and AddlDuty is 0.
                        XElement element = new XElement("ProductsData",
                                    new XAttribute("MenuItemId", _menuItemId),
                                    new XAttribute("TransId", _transId),
                                    new XAttribute("RNo", rNo),
                                    new XAttribute("PendingId", data.PendingId),
                                    new XAttribute("ProductId", data.Product.Id),
                                    new XAttribute("ContraAccountId", data.ContraAccount.Id),
                                    new XAttribute("UnitId", data.Unit.Id),
                                    new XAttribute("Qty", data.Qty),
                                    new XAttribute("CF", data.CF),
                                    new XAttribute("FreeUnitId", data.FreeUnit.Id),
                                    new XAttribute("FreeCF", data.FreeCF),
                                    new XAttribute("FreeQty", data.FreeQty), //FreeQty   
                                    new XAttribute("MRP", data.MRP),
                                    new XAttribute("MRPAmount", data.MRPAmount),
                                    new XAttribute("Rate", data.Rate),
                                    new XAttribute("Gross", data.Gross),

                                    new XAttribute("DiscRate", data.DiscRate),
                                    new XAttribute("Disc", data.Disc),
                                    new XAttribute("AddlDiscRate", data.AddlDiscRate),
                                    new XAttribute("AddlDisc", data.AddlDisc),
                                    new XAttribute("GrossMinusDisc", data.GrossMinusDisc),
                                    new XAttribute("AssVal", data.AssVal),

                                    new XAttribute("ServiceTaxRate", data.STRate),
                                    new XAttribute("ServiceTax", data.ST),
                                    new XAttribute("BEDRate", data.MinRate),
                                    new XAttribute("BED", 0.00),
                                    new XAttribute("EdCessRate", cessRate),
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
                                    new XAttribute("DivisionId", _headerData.Division.Id),
                                    new XAttribute("ProjectId", 0),
                                    new XAttribute("ProfitCentreId", 0),
                                    new XAttribute("CostCentreId", data.IsUnique),
                                    new XAttribute("BinId", _headerData.StorageBin.Id),
                                    new XAttribute("AreaId", data.Brand.Id),
                                    new XAttribute("BeatId", data.Category.Id),
                                    new XAttribute("RouteId", data.SubCategory.Id),
                                    new XAttribute("LineInfo", data.LineInfo),
                                    new XAttribute("SizeId", data.Size.Id),
                                    new XAttribute("ColorId", data.Color.Id),
                                    new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                    new XAttribute("Narration1", data.Narration1),
                                    new XAttribute("Narration2", data.PartNo2),
                                    new XAttribute("Narration3", data.ConsignmentNo),
                                    new XAttribute("Narration4", data.Narration4),
                                    new XAttribute("Narration5", data.Narration5),
                                    new XAttribute("Date1", data.ExpiryDateAsString),
                                    new XAttribute("Date2", data.DeliveryDateAsyyyyMMdd),
                                    new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                    new XAttribute("CustomsDutyRate", data.MaxRate),
                                    new XAttribute("CustomsDuty", data.NLC),
                                    new XAttribute("AddlDutyRate", data.AddlCommissionRate),
                                    new XAttribute("AddlDuty", 0M),
                                    new XAttribute("TypeId", data.Type.Id),
                                    new XAttribute("SubTypeId", data.SubType.Id),
                                    new XAttribute("StyleId", data.Style.Id),
                                    new XAttribute("VariantId", data.Variant.Id),
                                    new XAttribute("MarginRate", data.MarginPercentage),
                                    new XAttribute("SDiscRate", data.SaleDiscPercentage),
                                    new XAttribute("RackId", data.Rack.Id),
                                    new XAttribute("StyleNo", data.StyleNo),
                                    new XAttribute("UPLUG", data.UPLUG)
                        );
                        dataElement.Add(element);
                    }
                }
            }
            // An empty grid, a single-row grid or one with no positive quantities returns an empty
            // Products element.
            return dataElement;
        }

    }
}
