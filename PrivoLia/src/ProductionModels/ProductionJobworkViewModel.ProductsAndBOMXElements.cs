/*
 * Turns the row collections of the job-work view model into LINQ to XML elements, with one child
 * element per row and each child carrying the same long, fixed list of attributes. Product rows
 * come from _bodyDataSource and go under a Products root. Bill-of-materials rows come from
 * _bodyDataSourceForBOMProducts and go under a BOMProducts root, in one of two variants. Every
 * method writes the 1-based row number back into each emitted row's RNo, so building the XML also
 * changes the rows. Only a few attributes come from the row; the rest are constant zeros, empty
 * strings or the current date, and several hold values that do not match their attribute names.
 */
using System;

using System.Xml.Linq;
using System.Windows.Controls;
using TalleTor;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using BrivaVio;



namespace PrivoLia.ProductionModels
{
    public partial class ProductionJobworkViewModel
    {
        /// <summary>
        /// Builds the Products element from _bodyDataSource and emits every row except the last
        /// one. Each emitted row gets its RNo set. For menu items other than the job-work one, the
        /// row's AgainestTransId is also cleared to 0 before it is written, so calling this method
        /// can change the grid data it reads.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            // Every ProductsData child is added to this root, and it is returned even when no row
            // qualifies.
            XElement xEle2 = new XElement("Products");
            // Running 1-based row counter that also decides when to stop emitting, because it only
            // advances for rows that are emitted.
            int rNo = 0;
            // Only row properties are changed inside the loop, never the collection itself, so the
            // enumeration stays valid while rows are stamped.
            foreach (ProductionJobworkBodyData row in _bodyDataSource)
            {
                // Skips the final row. With Count = 4, rNo goes 0→1→2→3 on the first three rows;
                // on the fourth, 3 < 3 fails, so only three elements are produced. With Count 0 or
                // 1, nothing is emitted and the root is returned empty. The skipped row keeps
                // whatever RNo it already had.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo += 1;
                    // Stores the same number that goes into the RNo attribute, so each row and its
                    // XML element stay matched.
                    row.RNo = rNo;
                    // Outside the job-work menu item, the link value is zeroed on the row itself,
                    // and the ProjectId attribute below then carries 0. Inside that menu item, the
                    // row's AgainestTransId passes through unchanged.
                    if (_menuItemId != Convert.ToInt32(LandevelEnums.MenuItemId.Id2426_ProductionJobwork))
                        row.AgainestTransId = 0;
                    // Product, Unit, Grade and Machine are dereferenced for their Id, so each must
                    // be non-null or a NullReferenceException stops the whole build. Several
                    // attributes carry row values under other names: FreeCF holds DamagedQty,
                    // FreeQty holds ScrapQty, ProjectId holds AgainestTransId, SizeId holds
                    // Grade.Id, ColorId holds Machine.Id and CustomsDuty holds ConsumedElUnits.
                    // Each date attribute calls DateTime.Now separately and formats it as
                    // yyyy-MM-dd.
                    XElement xEleRow = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingId", row.PendingId),
                        new XAttribute("ProductId", row.Product.Id),
                        new XAttribute("ContraAccountId", 0),
                        new XAttribute("UnitId", row.Unit.Id),
                        new XAttribute("Qty", row.Qty),
                        new XAttribute("CF", row.CF),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeCF", row.DamagedQty),
                        new XAttribute("FreeQty", row.ScrapQty),
                        new XAttribute("MRP", 0),
                        new XAttribute("MRPAmount", 0),
                        new XAttribute("Rate", row.Rate),
                        new XAttribute("Gross", row.Gross),
                        new XAttribute("DiscRate", 0),
                        new XAttribute("Disc", 0),
                        new XAttribute("AddlDiscRate", 0),
                        new XAttribute("AddlDisc", 0),
                        new XAttribute("GrossMinusDisc", 0),
                        new XAttribute("AssVal", row.AssVal),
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
                        new XAttribute("LocationId", 0),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", 0),
                        new XAttribute("TransporterId", 0),
                        new XAttribute("ExecutiveId", 0),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", row.AgainestTransId),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", 0),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("LineInfo", row.LineInfo),
                        new XAttribute("SizeId", row.Grade.Id),
                        new XAttribute("ColorId", row.Machine.Id),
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
                        new XAttribute("CustomsDuty", row.ConsumedElUnits),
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

                    xEle2.Add(xEleRow);
                }
            }
            // The returned element holds rows in the same order as _bodyDataSource, numbered from
            // 1 with no gaps.
            return xEle2;
        }
        /// <summary>
        /// Builds a BOMProducts element from _bodyDataSourceForBOMProducts and emits every row,
        /// including the last one, unlike the other two methods. AgainestTransId is written as it
        /// is, with no menu-item check and no change to the row.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForBOMProducts()
        {
            XElement xEle2 = new XElement("BOMProducts");
            int rNo = 0;
            // Set to 1 and never changed, so every row's RouteId attribute is 1. The
            // material-return variant writes 0 there instead, and that is the only attribute that
            // differs between the two BOM methods.
            int r = 1;
            foreach (ProductionJobworkBodyData row in _bodyDataSourceForBOMProducts)
            {

                // There is no skip condition, so rNo always equals the row's position: N rows
                // yield RNo 1 to N, and N rows are emitted.
                rNo += 1;
                row.RNo = rNo;
                // Compared with the Products rows, UnitId and PendingId are fixed at 0, Qty comes
                // from NewQty, FreeCF from ConsumedQty and FreeQty from Lost, and ColorId and
                // CustomsDuty are 0. Product and Grade must be non-null because their Id is read.
                XElement xEleRow = new XElement("BOMProductsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("PendingId", 0),
                    new XAttribute("ProductId", row.Product.Id),
                    new XAttribute("ContraAccountId", 0),
                    new XAttribute("UnitId", 0),
                    new XAttribute("Qty", row.NewQty),
                    new XAttribute("CF", row.CF),
                    new XAttribute("FreeUnitId", 0),
                    new XAttribute("FreeCF", row.ConsumedQty),
                    new XAttribute("FreeQty", row.Lost),
                    new XAttribute("MRP", 0),
                    new XAttribute("MRPAmount", 0),
                    new XAttribute("Rate", row.Rate),
                    new XAttribute("Gross", row.Gross),
                    new XAttribute("DiscRate", 0),
                    new XAttribute("Disc", 0),
                    new XAttribute("AddlDiscRate", 0),
                    new XAttribute("AddlDisc", 0),
                    new XAttribute("GrossMinusDisc", 0),
                    new XAttribute("AssVal", row.AssVal),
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
                    new XAttribute("LocationId", 0),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("ExecutiveId", 0),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", row.AgainestTransId),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("BinId", 0),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", r),
                    new XAttribute("LineInfo", row.LineInfo),
                    new XAttribute("SizeId", row.Grade.Id),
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
                    new XAttribute("UPLUG", 0)
                    );

                xEle2.Add(xEleRow);

            }
            // An empty _bodyDataSourceForBOMProducts gives an empty BOMProducts root.
            return xEle2;
        }
        /// <summary>
        /// Produces the same BOMProducts output as the method above, with two differences: the last
        /// row of _bodyDataSourceForBOMProducts is left out, and RouteId is 0 for every row. Both
        /// methods use the same root and child element names, so their results have the same shape.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForBOMProductsForMaterialReturnFromJobwork()
        {
            XElement xEle2 = new XElement("BOMProducts");
            int rNo = 0;
            // Like the Products method, the loop visits every row but emits only while the counter
            // is below Count - 1.
            foreach (ProductionJobworkBodyData row in _bodyDataSourceForBOMProducts)
            {
                // Same last-row skip as in the Products method. With 3 BOM rows, only the first
                // two are emitted, numbered 1 and 2, and a single row yields an empty root.
                if (rNo < _bodyDataSourceForBOMProducts.Count - 1)
                {
                    rNo += 1;
                    // Only emitted rows are renumbered, so the final row keeps any RNo it already
                    // had, for example one set by the method above.
                    row.RNo = rNo;
                    // The attribute list matches the BOM method above except RouteId, which is 0
                    // here.
                    XElement xEleRow = new XElement("BOMProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", row.Product.Id),
                        new XAttribute("ContraAccountId", 0),
                        new XAttribute("UnitId", 0),
                        new XAttribute("Qty", row.NewQty),
                        new XAttribute("CF", row.CF),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeCF", row.ConsumedQty),
                        new XAttribute("FreeQty", row.Lost),
                        new XAttribute("MRP", 0),
                        new XAttribute("MRPAmount", 0),
                        new XAttribute("Rate", row.Rate),
                        new XAttribute("Gross", row.Gross),
                        new XAttribute("DiscRate", 0),
                        new XAttribute("Disc", 0),
                        new XAttribute("AddlDiscRate", 0),
                        new XAttribute("AddlDisc", 0),
                        new XAttribute("GrossMinusDisc", 0),
                        new XAttribute("AssVal", row.AssVal),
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
                        new XAttribute("LocationId", 0),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", 0),
                        new XAttribute("TransporterId", 0),
                        new XAttribute("ExecutiveId", 0),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", row.AgainestTransId),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", 0),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("LineInfo", row.LineInfo),
                        new XAttribute("SizeId", row.Grade.Id),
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
                        new XAttribute("UPLUG", 0)
                        );

                    xEle2.Add(xEleRow);
                }
            }
            // The result holds one fewer child than _bodyDataSourceForBOMProducts has rows, or
            // none when that collection has at most one row.
            return xEle2;
        }
    }
}
