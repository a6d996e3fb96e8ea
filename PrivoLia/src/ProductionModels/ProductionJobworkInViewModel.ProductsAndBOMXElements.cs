/*
 * Turns the view model's body rows and BOM rows into detached XElement trees, with one child
 * element per row and a fixed attribute layout in which most attributes are zero, empty or today's
 * date. The first two methods walk _bodyDataSource and the third walks
 * _bodyDataSourceForBOMProducts. All three stamp _menuItemId and _transId on every row and write
 * each row's sequence number back into the row object. The two body-row methods leave out the
 * final row and differ only in what fills FreeCF, FreeQty and ProjectId. Nothing here saves data;
 * callers receive the built element.
 */
using System;
using PrivoLia;
using System.Xml.Linq;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionJobworkInViewModel
    {
        #region Methods

        /// <summary>
        /// Walks _bodyDataSource in order and emits one ProductsData element for every row except
        /// the last, numbering rows from 1. Several attributes carry row values under other names:
        /// FreeCF holds DamagedQty, FreeQty holds ScrapQty, CustomsDuty holds ConsumedElUnits,
        /// SizeId holds Grade.Id and ColorId holds Machine.Id. Whatever reads this XML reads those
        /// slots, so changing the mapping changes what is stored downstream.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            // The root is named Products and receives only ProductsData children.
            XElement products = new XElement("Products");
            // Counts emitted rows and also serves as the guard value below, so it must start at
            // zero.
            int rno = 0;

            foreach (var item in _bodyDataSource)
            {
                // Only the first Count - 1 rows pass. With 4 rows, rno becomes 1, 2 and 3 on the
                // first three items; on the fourth, 3 < 3 is false, so that row is skipped. With a
                // single row, 0 < 0 fails and the result has no children. Once rno reaches Count -
                // 1 it stops growing, so no later row can pass.
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno = rno + 1;
                    // Writes the number back so the row object's RNo matches its emitted RNo
                    // attribute. The skipped last row keeps whatever RNo it already had.
                    item.RNo = rno;

                    // Each row's Product, Unit, Grade and Machine are dereferenced for their Id,
                    // so a null in any of them throws a NullReferenceException and no element is
                    // returned. DueDate, Date1, Date2 and Date3 each read DateTime.Now separately
                    // and format it as yyyy-MM-dd in local time.
                    XElement rowProduct = new XElement("ProductsData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", rno),
                                new XAttribute("PendingId", item.PendingId),
                                new XAttribute("ProductId", item.Product.Id),
                                new XAttribute("ContraAccountId", 0),
                                new XAttribute("UnitId", item.Unit.Id),
                                new XAttribute("Qty", item.Qty),
                                new XAttribute("CF", item.CF),
                                new XAttribute("FreeUnitId", 0),
                                new XAttribute("FreeCF", item.DamagedQty),
                                new XAttribute("FreeQty", item.ScrapQty),
                                new XAttribute("MRP", Decimal.Zero),
                                new XAttribute("MRPAmount", Decimal.Zero),
                                new XAttribute("Rate", item.Rate),
                                new XAttribute("Gross", item.Gross),
                                new XAttribute("DiscRate", Decimal.Zero),
                                new XAttribute("Disc", Decimal.Zero),
                                new XAttribute("AddlDiscRate", Decimal.Zero),
                                new XAttribute("AddlDisc", Decimal.Zero),
                                new XAttribute("GrossMinusDisc", Decimal.Zero),
                                new XAttribute("AssVal", item.AssVal),
                                new XAttribute("ServiceTaxRate", Decimal.Zero),
                                new XAttribute("ServiceTax", Decimal.Zero),
                                new XAttribute("BEDRate", Decimal.Zero),
                                new XAttribute("BED", Decimal.Zero),
                                new XAttribute("EdCessRate", Decimal.Zero),
                                new XAttribute("EdCess", Decimal.Zero),
                                new XAttribute("SHEdCessRate", Decimal.Zero),
                                new XAttribute("SHEdCess", Decimal.Zero),
                                new XAttribute("CSTRate", Decimal.Zero),
                                new XAttribute("CST", Decimal.Zero),
                                new XAttribute("VATRate", Decimal.Zero),
                                new XAttribute("VAT", Decimal.Zero),
                                new XAttribute("Net", Decimal.Zero),
                                new XAttribute("LocationId", 0),
                                new XAttribute("WarehouseId", 0),
                                new XAttribute("AgentId", 0),
                                new XAttribute("TransporterId", 0),
                                new XAttribute("ExecutiveId", 0),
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
                                new XAttribute("ColorId", item.Machine.Id),
                                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("Narration1", string.Empty),
                                new XAttribute("Narration2", string.Empty),
                                new XAttribute("Narration3", string.Empty),
                                new XAttribute("Narration4", string.Empty),
                                new XAttribute("Narration5", string.Empty),
                                new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("CustomsDutyRate", Decimal.Zero),
                                new XAttribute("CustomsDuty", item.ConsumedElUnits),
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
                                new XAttribute("UPLUG", 0)
                        );

                    // Rows are appended in source order, so child order matches the RNo values.
                    products.Add(rowProduct);
                }
            }
            // Each call builds a fresh tree and renumbers rows from 1, so repeated calls on an
            // unchanged list give the same RNo values.
            return products;
        }

        /// <summary>
        /// Uses the same walk and last-row skip as GetProductsDataXElementRowWise, with two
        /// differences in the output. FreeCF and FreeQty are fixed at zero instead of the damaged
        /// and scrap quantities, and ProjectId carries the row's AgainestTransId instead of zero.
        /// The rest is the same, including CustomsDuty from ConsumedElUnits and ColorId from
        /// Machine.Id.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForMIForJWIN()
        {
            // The root name is Products, as in the other body-row method, so the two outputs
            // cannot be told apart by the root alone.
            XElement products = new XElement("Products");
            int rno = 0;

            foreach (var item in _bodyDataSource)
            {
                // As in the first method, only the first Count - 1 rows pass; for example, 3 rows
                // produce elements with RNo 1 and 2 only.
                if (rno < _bodyDataSource.Count - 1)
                {
                    rno = rno + 1;
                    // Updates the row object's RNo to its position, the same numbering as the
                    // attribute below.
                    item.RNo = rno;

                    // ProjectId is the only slot here that takes AgainestTransId. A null Product,
                    // Unit, Grade or Machine throws, as in the first method.
                    XElement rowProduct = new XElement("ProductsData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", rno),
                                new XAttribute("PendingId", item.PendingId),
                                new XAttribute("ProductId", item.Product.Id),
                                new XAttribute("ContraAccountId", 0),
                                new XAttribute("UnitId", item.Unit.Id),
                                new XAttribute("Qty", item.Qty),
                                new XAttribute("CF", item.CF),
                                new XAttribute("FreeUnitId", 0),
                                new XAttribute("FreeCF", Decimal.Zero),
                                new XAttribute("FreeQty", Decimal.Zero),
                                new XAttribute("MRP", Decimal.Zero),
                                new XAttribute("MRPAmount", Decimal.Zero),
                                new XAttribute("Rate", item.Rate),
                                new XAttribute("Gross", item.Gross),
                                new XAttribute("DiscRate", Decimal.Zero),
                                new XAttribute("Disc", Decimal.Zero),
                                new XAttribute("AddlDiscRate", Decimal.Zero),
                                new XAttribute("AddlDisc", Decimal.Zero),
                                new XAttribute("GrossMinusDisc", Decimal.Zero),
                                new XAttribute("AssVal", item.AssVal),
                                new XAttribute("ServiceTaxRate", Decimal.Zero),
                                new XAttribute("ServiceTax", Decimal.Zero),
                                new XAttribute("BEDRate", Decimal.Zero),
                                new XAttribute("BED", Decimal.Zero),
                                new XAttribute("EdCessRate", Decimal.Zero),
                                new XAttribute("EdCess", Decimal.Zero),
                                new XAttribute("SHEdCessRate", Decimal.Zero),
                                new XAttribute("SHEdCess", Decimal.Zero),
                                new XAttribute("CSTRate", Decimal.Zero),
                                new XAttribute("CST", Decimal.Zero),
                                new XAttribute("VATRate", Decimal.Zero),
                                new XAttribute("VAT", Decimal.Zero),
                                new XAttribute("Net", Decimal.Zero),
                                new XAttribute("LocationId", 0),
                                new XAttribute("WarehouseId", 0),
                                new XAttribute("AgentId", 0),
                                new XAttribute("TransporterId", 0),
                                new XAttribute("ExecutiveId", 0),
                                new XAttribute("DepartmentId", 0),
                                new XAttribute("DivisionId", 0),
                                new XAttribute("ProjectId", item.AgainestTransId),
                                new XAttribute("ProfitCentreId", 0),
                                new XAttribute("CostCentreId", 0),
                                new XAttribute("BinId", 0),
                                new XAttribute("AreaId", 0),
                                new XAttribute("BeatId", 0),
                                new XAttribute("RouteId", 0),
                                new XAttribute("LineInfo", item.LineInfo),
                                new XAttribute("SizeId", item.Grade.Id),
                                new XAttribute("ColorId", item.Machine.Id),
                                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("Narration1", string.Empty),
                                new XAttribute("Narration2", string.Empty),
                                new XAttribute("Narration3", string.Empty),
                                new XAttribute("Narration4", string.Empty),
                                new XAttribute("Narration5", string.Empty),
                                new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("CustomsDutyRate", Decimal.Zero),
                                new XAttribute("CustomsDuty", item.ConsumedElUnits),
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
                                new XAttribute("UPLUG", 0)
                        );

                    // Appended in source order, matching RNo.
                    products.Add(rowProduct);
                }
            }
            // Returns a new tree on each call; the rows themselves keep the RNo values written
            // above.
            return products;
        }

        /// <summary>
        /// Emits every row of _bodyDataSourceForBOMProducts, with no last-row skip, as
        /// BOMProductsData under a BOMProducts root. Qty comes from NewQty, FreeCF from
        /// ConsumedQty, FreeQty from Lost and ProjectId from AgainestTransId. PendingId, ColorId
        /// and CustomsDuty are fixed at zero, and RouteId is the constant routeId.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForBOMProducts()
        {
            // Uses a different root and child name from the body-row methods, so BOM rows can be
            // told apart from product rows by element name.
            XElement products = new XElement("BOMProducts");
            // Starts at zero and is incremented before use, so the first BOM row gets RNo 1; with
            // 3 rows the values are 1, 2 and 3.
            int rno = 0;
            // Never changes inside the loop, so every BOMProductsData element gets RouteId 1.
            int routeId = 1;
            // An empty BOM list gives an empty BOMProducts element. Unlike the methods above, this
            // loop has no guard, so the last row is included.
            foreach (var item in _bodyDataSourceForBOMProducts)
            {
                rno = rno + 1;
                // Overwrites the row's RNo with its position in this list. This numbering is
                // separate from the body-row numbering, so both lists start at 1.
                item.RNo = rno;

                // Only Product, Unit and Grade are dereferenced here. Machine is not read, so a
                // BOM row needs no machine, but a null Product, Unit or Grade throws. The date
                // attributes each read DateTime.Now separately, as in the body-row methods.
                XElement rowProduct = new XElement("BOMProductsData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rno),
                            new XAttribute("PendingId", 0),
                            new XAttribute("ProductId", item.Product.Id),
                            new XAttribute("ContraAccountId", 0),
                            new XAttribute("UnitId", item.Unit.Id),
                            new XAttribute("Qty", item.NewQty),
                            new XAttribute("CF", item.CF),
                            new XAttribute("FreeUnitId", 0),
                            new XAttribute("FreeCF", item.ConsumedQty),
                            new XAttribute("FreeQty", item.Lost),
                            new XAttribute("MRP", Decimal.Zero),
                            new XAttribute("MRPAmount", Decimal.Zero),
                            new XAttribute("Rate", item.Rate),
                            new XAttribute("Gross", item.Gross),
                            new XAttribute("DiscRate", Decimal.Zero),
                            new XAttribute("Disc", Decimal.Zero),
                            new XAttribute("AddlDiscRate", Decimal.Zero),
                            new XAttribute("AddlDisc", Decimal.Zero),
                            new XAttribute("GrossMinusDisc", Decimal.Zero),
                            new XAttribute("AssVal", item.AssVal),
                            new XAttribute("ServiceTaxRate", Decimal.Zero),
                            new XAttribute("ServiceTax", Decimal.Zero),
                            new XAttribute("BEDRate", Decimal.Zero),
                            new XAttribute("BED", Decimal.Zero),
                            new XAttribute("EdCessRate", Decimal.Zero),
                            new XAttribute("EdCess", Decimal.Zero),
                            new XAttribute("SHEdCessRate", Decimal.Zero),
                            new XAttribute("SHEdCess", Decimal.Zero),
                            new XAttribute("CSTRate", Decimal.Zero),
                            new XAttribute("CST", Decimal.Zero),
                            new XAttribute("VATRate", Decimal.Zero),
                            new XAttribute("VAT", Decimal.Zero),
                            new XAttribute("Net", Decimal.Zero),
                            new XAttribute("LocationId", 0),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AgentId", 0),
                            new XAttribute("TransporterId", 0),
                            new XAttribute("ExecutiveId", 0),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", item.AgainestTransId),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("BinId", 0),
                            new XAttribute("AreaId", 0),
                            new XAttribute("BeatId", 0),
                            new XAttribute("RouteId", routeId),
                            new XAttribute("LineInfo", item.LineInfo),
                            new XAttribute("SizeId", item.Grade.Id),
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
                            new XAttribute("UPLUG", 0)
                    );

                // Appended in list order, so child order follows RNo.
                products.Add(rowProduct);


            }

            // Returns the built element; the rows keep the RNo values written during the walk.
            return products;
        }
        #endregion
    }
}
