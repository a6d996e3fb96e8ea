/*
 * Turns the line items held in _bodyDataSource into XElement trees of attribute-only rows, one
 * child element per written line, built fresh on each call. Three builders emit the same
 * ProductsData attribute set under a Products root. They differ in which lines they take, which
 * item properties fill the columns and which columns are forced to zero. A fourth builder emits
 * LineWiseOtherCosts rows keyed by the same RNo as the additional-discount product rows. Every row
 * carries MenuItemId and TransId from instance fields, and each method restarts its own 1-based
 * RNo counter; the three product builders also write that number back into item.RNo, so whichever
 * ran last decides the items' stored RNo.
 */
using System;
using System.Xml.Linq;
using TalleTor;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionPurchaseViewModel
    {
        /// <summary>
        /// Writes every line except the last one in _bodyDataSource as a ProductsData row, mixing
        /// per-line values with the Location, Agent, Transporter and StorageBin ids from
        /// _headerData. Each written item needs a non-null Product, ContraAccount, Unit, Executive,
        /// Grade and Color. _headerData needs its four referenced members as well, because all of
        /// these are dereferenced for their Id without a check.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            // Root returned to the caller; with fewer than two items in the list it stays empty.
            XElement products = new XElement("Products");
            // Serves both as the RNo value and as the count of rows written so far, which the
            // guard below compares against the list size.
            int rNo = 0;
            // The loop visits every item even after the guard turns false; the guard only stops
            // rows from being written.
            foreach (ProductioPurchaseBodyData item in _bodyDataSource)
            {
                // The guard is tested before the increment, so it admits exactly Count - 1 items.
                // Example with Count = 3: item 1 sees 0 < 2 and gets RNo 1, item 2 sees 1 < 2 and
                // gets RNo 2, and item 3 sees 2 < 2 and is skipped. A Count of 0 or 1 writes
                // nothing, and the skipped final item keeps whatever RNo it already had.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    // Stores the row number on the item itself, so code that later reads item.RNo
                    // lines up with the RNo attribute written here.
                    item.RNo = rNo;
                    // Columns with no source in this view model are written as a literal 0 or an
                    // empty string, so every row has the full attribute set. Narration1,
                    // Narration2 and Narration4 carry Thickness, Width and EnquiryNo, Date3 takes
                    // the session default date, and the ServiceTax pair is filled from EDMRate and
                    // EDM.
                    XElement productsData = new XElement("ProductsData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingId", item.PendingId),
                        new XAttribute("ProductId", item.Product.Id),
                        new XAttribute("ContraAccountId", item.ContraAccount.Id),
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
                        new XAttribute("DiscRate", item.DiscRate),
                        new XAttribute("Disc", item.Disc),
                        new XAttribute("AddlDiscRate", item.AddlDiscRate),
                        new XAttribute("AddlDisc", item.AddlDisc),
                        new XAttribute("GrossMinusDisc", item.GrossMinusDisc),
                        new XAttribute("AssVal", item.AssVal),
                        new XAttribute("ServiceTaxRate", item.EDMRate),
                        new XAttribute("ServiceTax", item.EDM),
                        new XAttribute("BEDRate", item.BEDRate),
                        new XAttribute("BED", item.BED),
                        new XAttribute("EdCessRate", item.EdCessRate),
                        new XAttribute("EdCess", item.EdCess),
                        new XAttribute("SHEdCessRate", item.SHEdCessRate),
                        new XAttribute("SHEdCess", item.SHEdCess),
                        new XAttribute("CSTRate", item.CSTRate),
                        new XAttribute("CST", item.CST),
                        new XAttribute("VATRate", item.VATRate),
                        new XAttribute("VAT", item.VAT),
                        new XAttribute("Net", item.Net),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("ExecutiveId", item.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("LineInfo", item.LineInfo),
                        new XAttribute("SizeId", item.Grade.Id),
                        new XAttribute("DueDate", item.DueDateAsString),
                        new XAttribute("ColorId", item.Color.Id),
                        new XAttribute("Narration1", item.Thickness),
                        new XAttribute("Narration2", item.Width),
                        new XAttribute("Narration3", string.Empty),
                        new XAttribute("Narration4", item.EnquiryNo),
                        new XAttribute("Narration5", string.Empty),
                        new XAttribute("Date1", item.DeliveryDateAsString),
                        new XAttribute("Date2", item.EnquiryDateAsString),
                        new XAttribute("Date3", TalleTor.Constants.LoginUserSession._defaultDate),
                        new XAttribute("CustomsDutyRate", item.CustomsDutyRate),
                        new XAttribute("CustomsDuty", item.CustomsDuty),
                        new XAttribute("AddlDutyRate", item.AddlDutyRate),
                        new XAttribute("AddlDuty", item.AddlDuty),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", 0),
                        new XAttribute("SDiscRate", 0),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("UPLUG", 0)
                        );
                    // Rows are appended in list order, so document order follows RNo.
                    products.Add(productsData);
                }
            }
            return products;
        }

        /// <summary>
        /// Writes one ProductsData row for every item that has a Product and does not depend on
        /// _headerData, so the location, agent, transporter and bin ids are zero. Most rate columns
        /// are zero while their amounts are kept; VATRate is the only rate still taken from the
        /// item. FreeQty and FreeCF carry TotalTCCharges and TotalTCDeductions rather than
        /// free-goods values.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForAddlDisc()
        {
            XElement products = new XElement("Products");
            // Counts only items with a product object, the same way
            // GetLinewiseOtherCostsForAddlDiscDataXEle counts, so rows from the two methods pair
            // up by RNo.
            int rNo = 0;
            foreach (ProductioPurchaseBodyData item in _bodyDataSource)
            {
                // A null Product is the only case this builder drops. Because the skip happens
                // before rNo advances, the numbering has no gaps.
                if (item.Product == null)
                    continue;
                // PVDate becomes Date1 in yyyy-MM-dd form. A non-empty value is parsed by
                // Convert.ToDateTime under the current culture and throws FormatException if it
                // cannot be read. An empty or null value falls back to 01-01-1800, which reads the
                // same day-first or month-first, so Date1 becomes "1800-01-01".
                DateTime refDate = new DateTime();
                if (!string.IsNullOrEmpty(item.PVDate))
                    refDate = Convert.ToDateTime(item.PVDate);
                else
                    refDate = Convert.ToDateTime("01-01-1800");
                rNo++;
                // Each item gets the same RNo as its saved row. Every item with a product object in
                // _bodyDataSource is written, numbered from 1, and the last one is not skipped.
                item.RNo = rNo;
                // Lines with a null product were skipped above. ContraAccount, Unit, Executive,
                // Grade and Color are dereferenced without a check here.
                XElement productsData = new XElement("ProductsData",
                    new XAttribute("MenuItemId", this._menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("PendingId", item.PendingId),
                    new XAttribute("ProductId", item.Product.Id),
                    new XAttribute("ContraAccountId", item.ContraAccount.Id),
                    new XAttribute("UnitId", item.Unit.Id),
                    new XAttribute("Qty", item.Qty),
                    new XAttribute("CF", 0),
                    new XAttribute("FreeUnitId", 0),
                    new XAttribute("FreeQty", item.TotalTCCharges),
                    new XAttribute("FreeCF", item.TotalTCDeductions),
                    new XAttribute("MRP", item.MRP),
                    new XAttribute("MRPAmount", item.MRPAmount),
                    new XAttribute("Rate", item.Rate),
                    new XAttribute("Gross", item.Gross),
                    new XAttribute("DiscRate", 0),
                    new XAttribute("Disc", item.Disc),
                    new XAttribute("AddlDiscRate", 0),
                    new XAttribute("AddlDisc", item.AddlDisc),
                    new XAttribute("GrossMinusDisc", item.GrossMinusDisc),
                    new XAttribute("AssVal", item.AssVal),
                    new XAttribute("ServiceTaxRate", 0),
                    new XAttribute("ServiceTax", 0),
                    new XAttribute("BEDRate", 0),
                    new XAttribute("BED", item.BED),
                    new XAttribute("EdCessRate", 0),
                    new XAttribute("EdCess", item.EdCess),
                    new XAttribute("SHEdCessRate", 0),
                    new XAttribute("SHEdCess", item.SHEdCess),
                    new XAttribute("CSTRate", 0),
                    new XAttribute("CST", item.CST),
                    new XAttribute("VATRate", item.VATRate),
                    new XAttribute("VAT", item.VAT),
                    new XAttribute("Net", item.Net),
                    new XAttribute("LocationId", 0),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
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
                    new XAttribute("SizeId", item.Grade.Id),
                    new XAttribute("DueDate", TalleTor.Constants.LoginUserSession._defaultDate),
                    new XAttribute("ColorId", item.Color.Id),
                    new XAttribute("Narration1", string.Empty),
                    new XAttribute("Narration2", item.RefBillDate),
                    new XAttribute("Narration3", item.Remarks),
                    new XAttribute("Narration4", item.RefBillNo),
                    new XAttribute("Narration5", item.PVNo),
                    new XAttribute("Date1", refDate.ToString("yyyy-MM-dd")),
                    new XAttribute("Date2", TalleTor.Constants.LoginUserSession._defaultDate),
                    new XAttribute("Date3", TalleTor.Constants.LoginUserSession._defaultDate),
                    new XAttribute("CustomsDutyRate", 0),
                    new XAttribute("CustomsDuty", item.CustomsDuty),
                    new XAttribute("AddlDutyRate", 0),
                    new XAttribute("AddlDuty", item.AddlDuty),
                    new XAttribute("TypeId", 0),
                    new XAttribute("SubTypeId", 0),
                    new XAttribute("StyleId", 0),
                    new XAttribute("VariantId", 0),
                    new XAttribute("MarginRate", 0),
                    new XAttribute("SDiscRate", 0),
                    new XAttribute("RackId", 0),
                    new XAttribute("StyleNo", string.Empty),
                    new XAttribute("UPLUG", 0)
                    );
                // Only items that passed the product check reach this point, so every child here
                // has a ProductId.
                products.Add(productsData);
            }
            return products;
        }

        /// <summary>
        /// Builds the per-line cost allocation rows. Only items with a product, a positive product
        /// id and a positive quantity are written, so blank or zero-quantity lines are dropped.
        /// The RNo here counts every line with a product object, so it matches the RNo that
        /// GetProductsDataXElementRowWiseForAddlDisc gives the same item. Example: if items 1 and
        /// 3 qualify but item 2 does not, the cost rows are numbered 1 and 3, matching the
        /// product rows.
        /// </summary>
        public XElement GetLinewiseOtherCostsForAddlDiscDataXEle()
        {
            // A separate root from Products. Rows are paired with product rows by RNo, not by
            // position, because this list can hold fewer rows.
            XElement productsDetailed = new XElement("LineWiseOtherCosts");
            int rNo = 0;
            foreach (ProductioPurchaseBodyData item in _bodyDataSource)
            {
                // A line with no product object uses up no number, which matches the product
                // builder. For items [A, null, B] with positive quantities, the rows are numbered
                // 1 and 2.
                if (item.Product != null)
                    rNo++;
                // Product.Id must be positive and Qty strictly greater than zero, so zero and
                // negative quantities are both dropped, although they already used up an RNo
                // above.
                if (item.Product != null && item.Product.Id > 0 && item.Qty > 0)
                {
                    // Each allocation column takes a discount-named property of the item. AlcTaxes
                    // comes from QtyDisc, and each following column takes the next property in the
                    // list, through TotalValueInCC from LoyaltyBonus. The LCPerUnit pair comes
                    // from AddTradeDisc and OtherDisc.
                    XElement productsDetailedData = new XElement("LineWiseOtherCostsData",
                         new XAttribute("MenuItemId", this._menuItemId),
                         new XAttribute("TransId", this._transId),
                         new XAttribute("RNo", rNo),
                         new XAttribute("AlcTaxes", item.QtyDisc),
                         new XAttribute("AlcTaxesInCC", item.MouQtrlyDisc),
                         new XAttribute("AlcCharges", item.MouYearlyDisc),
                         new XAttribute("AlcChargesInCC", item.ULBDisc),
                         new XAttribute("AlcDeduction", item.RegionalDisc),
                         new XAttribute("AlcDeductionInCC", item.SpecialDisc),
                         new XAttribute("AlcOtherCost", item.MonthlyDisc),
                         new XAttribute("AlcOtherCostInCC", item.QuaterlyDisc),
                         new XAttribute("TotalValue", item.YearlyDisc),
                         new XAttribute("TotalValueInCC", item.LoyaltyBonus),
                         new XAttribute("LCPerUnit", item.AddTradeDisc),
                         new XAttribute("LCPerUnitInCC", item.OtherDisc)
                        );
                    // Only qualifying lines are appended, in list order, so RNo values here rise
                    // but may skip numbers.
                    productsDetailed.Add(productsDetailedData);
                }
            }
            // Returns an empty LineWiseOtherCosts element when no line qualifies.
            return productsDetailed;
        }

        /// <summary>
        /// Selects and numbers lines the same way as GetProductsDataXElementRowWise, so the last
        /// item is never written. The same null preconditions on the items and _headerData hold,
        /// except that item.Size must be non-null instead of Grade. Rate is taken from
        /// LastPurchasePrice, SizeId from Size, and Date3 from PartyDeliveryDateAsString. All
        /// customs and additional duty columns are zero.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPurchaseEnquiry()
        {
            XElement products = new XElement("Products");
            int rNo = 0;
            foreach (ProductioPurchaseBodyData item in _bodyDataSource)
            {
                // With Count = 1 the guard is 0 < 0, so a single-item list yields an empty
                // Products element.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    // Overwrites any RNo that another builder set on the same item.
                    item.RNo = rNo;
                    // Narration1, Narration2 and Narration4 carry Thickness, Width and EnquiryNo
                    // as in the row-wise builder, and Date1 and Date2 take the delivery and
                    // enquiry date strings unchanged.
                    XElement productsData = new XElement("ProductsData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingId", item.PendingId),
                        new XAttribute("ProductId", item.Product.Id),
                        new XAttribute("ContraAccountId", item.ContraAccount.Id),
                        new XAttribute("UnitId", item.Unit.Id),
                        new XAttribute("Qty", item.Qty),
                        new XAttribute("CF", item.CF),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("MRP", item.MRP),
                        new XAttribute("MRPAmount", item.MRPAmount),
                        new XAttribute("Rate", item.LastPurchasePrice),
                        new XAttribute("Gross", item.Gross),
                        new XAttribute("DiscRate", item.DiscRate),
                        new XAttribute("Disc", item.Disc),
                        new XAttribute("AddlDiscRate", item.AddlDiscRate),
                        new XAttribute("AddlDisc", item.AddlDisc),
                        new XAttribute("GrossMinusDisc", item.GrossMinusDisc),
                        new XAttribute("AssVal", item.AssVal),
                        new XAttribute("ServiceTaxRate", item.EDMRate),
                        new XAttribute("ServiceTax", item.EDM),
                        new XAttribute("BEDRate", item.BEDRate),
                        new XAttribute("BED", item.BED),
                        new XAttribute("EdCessRate", item.EdCessRate),
                        new XAttribute("EdCess", item.EdCess),
                        new XAttribute("SHEdCessRate", item.SHEdCessRate),
                        new XAttribute("SHEdCess", item.SHEdCess),
                        new XAttribute("CSTRate", item.CSTRate),
                        new XAttribute("CST", item.CST),
                        new XAttribute("VATRate", item.VATRate),
                        new XAttribute("VAT", item.VAT),
                        new XAttribute("Net", item.Net),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("ExecutiveId", item.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("LineInfo", item.LineInfo),
                        new XAttribute("SizeId", item.Size.Id),
                        new XAttribute("DueDate", item.DueDateAsString),
                        new XAttribute("ColorId", item.Color.Id),
                        new XAttribute("Narration1", item.Thickness),
                        new XAttribute("Narration2", item.Width),
                        new XAttribute("Narration3", string.Empty),
                        new XAttribute("Narration4", item.EnquiryNo),
                        new XAttribute("Narration5", string.Empty),
                        new XAttribute("Date1", item.DeliveryDateAsString),
                        new XAttribute("Date2", item.EnquiryDateAsString),
                        new XAttribute("Date3", item.PartyDeliveryDateAsString),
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
                        new XAttribute("UPLUG", 0)
                        );
                    products.Add(productsData);
                }
            }
            return products;
        }
    }
}
