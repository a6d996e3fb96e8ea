/*
 * Serializes the sales body rows held by ProductionSalesViewModel into a flat "Products" XElement,
 * with one "ProductsData" child per line item and the same fixed set of attributes in the same
 * order on every child. Each method walks a row collection, numbers the rows it keeps through
 * their RNo property as it goes, and copies header-level values (location, agent, transporter,
 * storage bin) from _headerData onto every row. The first method emits the regular rows and, when
 * the header's CI flag is true, appends rows from _bodyDataSourceForBOMProducts. The second emits
 * only rows with a positive quantity and takes PendingId from each row's AgainstRNo. Many
 * attributes are written as constant zeros or empty strings.
 */
using System;
using System.Windows;
using System.Xml.Linq;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionSalesViewModel
    {
        /// <summary>
        /// Builds the Products element for a normal save, taking rows from _bodyDataSource in
        /// enumeration order. Kept rows are numbered 1, 2, 3 and so on, and that number goes both
        /// into the attribute and back onto the row object, so the collection is changed as a side
        /// effect. Each lookup (Product, ContraAccount, Unit, FinishedGood, Executive, Grade, Color
        /// and the header's Location, Agent, Transporter, StorageBin) is dereferenced for its Id,
        /// so a null one throws NullReferenceException. A null LineInfo makes the XAttribute
        /// constructor throw ArgumentNullException.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement xeProducts = new XElement("Products");
            // Rno counts only rows already emitted, and it also serves as the guard in the loop
            // below.
            Int32 Rno = 0;
            foreach (ProductionSalesBodyData _pd in _bodyDataSource)
            {
                // Because Rno rises once per emitted row, this admits exactly the first Count - 1
                // rows and leaves out the last one. With three rows, the first two get RNo 1 and
                // 2; at the third, Rno is 2 and 2 < 2 fails. An empty or one-row source yields no
                // children, since 0 < -1 and 0 < 0 are both false. The skipped last row keeps
                // whatever RNo it had before.
                if (Rno < _bodyDataSource.Count - 1)
                {
                    Rno = Rno + 1;
                    _pd.RNo = Rno;
                    // Several attributes take values from properties with different names:
                    // ServiceTaxRate and ServiceTax come from EDMRate and EDM, WarehouseId from
                    // FinishedGood, DivisionId from AgainestMenuItemId and SizeId from Grade.
                    // Narration1 to Narration4 hold the PP duty fields as strings. BeatId is
                    // DifferAmount passed through Convert.ToInt64, which rounds a fractional
                    // number to the nearest integer with halves going to the even one, so 2.5
                    // becomes 2 and 3.5 becomes 4. DueDate and Date1 to Date3 are today's local
                    // date as yyyy-MM-dd, not a date from the header.
                    XElement xeProductsData = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                        new XAttribute("RNo", Rno), new XAttribute("PendingId", _pd.PendingId),
                        new XAttribute("ProductId", _pd.Product.Id), new XAttribute("ContraAccountId", _pd.ContraAccount.Id),
                        new XAttribute("UnitId", _pd.Unit.Id), new XAttribute("Qty", _pd.Qty), new XAttribute("CF", _pd.CF),
                        new XAttribute("FreeUnitId", 0), new XAttribute("FreeCF", 0), new XAttribute("FreeQty", 0),
                        new XAttribute("MRP", _pd.MRP), new XAttribute("MRPAmount", _pd.MRPAmount), new XAttribute("Rate", _pd.Rate),
                        new XAttribute("Gross", _pd.Gross), new XAttribute("DiscRate", _pd.DiscRate), new XAttribute("Disc", _pd.Disc),
                        new XAttribute("AddlDiscRate", _pd.AddlDiscRate), new XAttribute("AddlDisc", _pd.AddlDisc),
                        new XAttribute("GrossMinusDisc", _pd.GrossMinusDisc), new XAttribute("AssVal", _pd.AssVal),
                        new XAttribute("ServiceTaxRate", _pd.EDMRate), new XAttribute("ServiceTax", _pd.EDM),
                        new XAttribute("BEDRate", _pd.BEDRate), new XAttribute("BED", _pd.BED),
                        new XAttribute("EdCessRate", _pd.EdCessRate), new XAttribute("EdCess", _pd.EdCess),
                        new XAttribute("SHEdCessRate", _pd.SHEdCessRate), new XAttribute("SHEdCess", _pd.SHEdCess),
                        new XAttribute("CSTRate", _pd.CSTRate), new XAttribute("CST", _pd.CST),
                        new XAttribute("VATRate", _pd.VATRate), new XAttribute("VAT", _pd.VAT), new XAttribute("Net", _pd.Net),
                        new XAttribute("LocationId", _headerData.Location.Id), new XAttribute("WarehouseId", _pd.FinishedGood.Id),
                        new XAttribute("AgentId", _headerData.Agent.Id), new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("ExecutiveId", _pd.Executive.Id), new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", _pd.AgainestMenuItemId), new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0), new XAttribute("CostCentreId", 0), new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", 0), new XAttribute("BeatId", Convert.ToInt64(_pd.DifferAmount)),
                        new XAttribute("RouteId", 0), new XAttribute("LineInfo", _pd.LineInfo), new XAttribute("SizeId", _pd.Grade.Id),
                        new XAttribute("ColorId", _pd.Color.Id), new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Narration1", _pd.PPBED.ToString()), new XAttribute("Narration2", _pd.PPEdCess.ToString()),
                        new XAttribute("Narration3", _pd.PPSHEdCess.ToString()), new XAttribute("Narration4", _pd.PPAddlDuty.ToString()),
                        new XAttribute("Narration5", String.Empty), new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", _pd.CustomsDutyRate), new XAttribute("CustomsDuty", _pd.CustomsDuty),
                        new XAttribute("AddlDutyRate", _pd.AddlDutyRate), new XAttribute("AddlDuty", _pd.AddlDuty),
                        new XAttribute("TypeId", 0), new XAttribute("SubTypeId", 0), new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0), new XAttribute("MarginRate", 0.00M),
                        new XAttribute("SDiscRate", 0.00M), new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", String.Empty), new XAttribute("UPLUG", 0)
                        );
                    xeProducts.Add(xeProductsData);
                }
            }
            // Rows of _bodyDataSourceForBOMProducts are appended after the regular rows, in the
            // same Products element, only when the header's CI flag is true.
            if (_headerData.CI == true)
            {
                // Numbering restarts at 1 here, so an RNo value from the first loop can appear
                // again in this section. Rows from this loop are written with RouteId 1, while the
                // first loop writes RouteId 0. Unlike the first loop, this one emits every row of
                // its collection, including the last.
                Rno = 0;
                foreach (ProductionSalesBodyData _pd in _bodyDataSourceForBOMProducts)
                {
                    Rno = Rno + 1;
                    _pd.RNo = Rno;
                    // These rows take Qty from RMQty rather than Qty, WarehouseId from
                    // FinishedGood, and SizeId and LineInfo from the row. PendingId,
                    // ContraAccountId and every price, tax, header and narration attribute are
                    // constant zeros or empty strings. Product, Unit, FinishedGood and Grade must
                    // be non-null here.
                    XElement xeProductsData = new XElement("ProductsData",
                    new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                    new XAttribute("RNo", Rno), new XAttribute("PendingId", 0),
                    new XAttribute("ProductId", _pd.Product.Id), new XAttribute("ContraAccountId", 0),
                    new XAttribute("UnitId", _pd.Unit.Id), new XAttribute("Qty", _pd.RMQty), new XAttribute("CF", 0),
                    new XAttribute("FreeUnitId", 0), new XAttribute("FreeCF", 0), new XAttribute("FreeQty", 0),
                    new XAttribute("MRP", 0), new XAttribute("MRPAmount", 0), new XAttribute("Rate", 0),
                    new XAttribute("Gross", 0), new XAttribute("DiscRate", 0), new XAttribute("Disc", 0),
                    new XAttribute("AddlDiscRate", 0), new XAttribute("AddlDisc", 0),
                    new XAttribute("GrossMinusDisc", 0), new XAttribute("AssVal", 0),
                    new XAttribute("ServiceTaxRate", 0), new XAttribute("ServiceTax", 0),
                    new XAttribute("BEDRate", 0), new XAttribute("BED", 0),
                    new XAttribute("EdCessRate", 0), new XAttribute("EdCess", 0),
                    new XAttribute("SHEdCessRate",0), new XAttribute("SHEdCess", 0),
                    new XAttribute("CSTRate", 0), new XAttribute("CST", 0),
                    new XAttribute("VATRate", 0), new XAttribute("VAT", 0), new XAttribute("Net", 0),
                    new XAttribute("LocationId", 0), new XAttribute("WarehouseId", _pd.FinishedGood.Id),
                    new XAttribute("AgentId", 0), new XAttribute("TransporterId", 0),
                    new XAttribute("ExecutiveId", 0), new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0), new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0), new XAttribute("CostCentreId", 0), new XAttribute("BinId", 0),
                    new XAttribute("AreaId", 0), new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 1), new XAttribute("LineInfo", _pd.LineInfo), new XAttribute("SizeId", _pd.Grade.Id),
                    new XAttribute("ColorId", 0), new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Narration1", String.Empty), new XAttribute("Narration2", String.Empty),
                    new XAttribute("Narration3", String.Empty), new XAttribute("Narration4", String.Empty),
                    new XAttribute("Narration5", String.Empty), new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date2",DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Date3",DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("CustomsDutyRate", 0), new XAttribute("CustomsDuty", 0),
                    new XAttribute("AddlDutyRate", 0), new XAttribute("AddlDuty", 0),
                    new XAttribute("TypeId", 0), new XAttribute("SubTypeId",0), new XAttribute("StyleId", 0),
                    new XAttribute("VariantId", 0), new XAttribute("MarginRate", 0.00M),
                    new XAttribute("SDiscRate", 0.00M), new XAttribute("RackId", 0),
                    new XAttribute("StyleNo", String.Empty), new XAttribute("UPLUG", 0)
                    );
                    xeProducts.Add(xeProductsData);
                }
            }
            return xeProducts;
        }

        /// <summary>
        /// Builds the Products element for a sales return against an invoice. Unlike the method
        /// above, it drops rows with Qty of zero or less, and PendingId carries AgainstRNo.
        /// WarehouseId, DivisionId, BeatId, AddlDiscRate and AddlDisc are 0 and the narrations are
        /// empty. SizeId comes from Size instead of Grade, and no rows are added from
        /// _bodyDataSourceForBOMProducts.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForSRAgainstInvoice()
        {
            XElement xeProducts = new XElement("Products");
            Int32 Rno = 0;
            foreach (ProductionSalesBodyData _pd in _bodyDataSource)
            {
                // Rno rises only for rows that pass, so the Count - 1 bound caps how many rows are
                // emitted rather than always dropping the last one. With three rows of Qty 0, 5
                // and 5, the first is skipped at Rno 0, and the second and third pass with RNo 1
                // and 2, so the last row is kept. With Qty 5, 5 and 5, the third is dropped as in
                // the method above. Rows that are skipped keep their previous RNo.
                if (Rno < _bodyDataSource.Count - 1 && _pd.Qty > 0)
                {
                    Rno = Rno + 1;
                    // Numbering counts emitted rows only, so RNo has no gaps even when
                    // zero-quantity rows sit between kept ones.
                    _pd.RNo = Rno;
                    // The header lookups Location, Agent, Transporter and StorageBin and the row
                    // lookups Product, ContraAccount, Unit, Executive, Size and Color are
                    // dereferenced for their Id, so each must be non-null for any row that passes
                    // the filter.
                    XElement xeProductsData = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                        new XAttribute("RNo", Rno), new XAttribute("PendingId", _pd.AgainstRNo),
                        new XAttribute("ProductId", _pd.Product.Id), new XAttribute("ContraAccountId", _pd.ContraAccount.Id),
                        new XAttribute("UnitId", _pd.Unit.Id), new XAttribute("Qty", _pd.Qty), new XAttribute("CF", _pd.CF),
                        new XAttribute("FreeUnitId", 0), new XAttribute("FreeCF", 0), new XAttribute("FreeQty", 0),
                        new XAttribute("MRP", _pd.MRP), new XAttribute("MRPAmount", _pd.MRPAmount), new XAttribute("Rate", _pd.Rate),
                        new XAttribute("Gross", _pd.Gross), new XAttribute("DiscRate", _pd.DiscRate), new XAttribute("Disc", _pd.Disc),
                        new XAttribute("AddlDiscRate", 0.00), new XAttribute("AddlDisc", 0.00),
                        new XAttribute("GrossMinusDisc", _pd.GrossMinusDisc), new XAttribute("AssVal", _pd.AssVal),
                        new XAttribute("ServiceTaxRate", _pd.EDMRate), new XAttribute("ServiceTax", _pd.EDM),
                        new XAttribute("BEDRate", _pd.BEDRate), new XAttribute("BED", _pd.BED),
                        new XAttribute("EdCessRate", _pd.EdCessRate), new XAttribute("EdCess", _pd.EdCess),
                        new XAttribute("SHEdCessRate", _pd.SHEdCessRate), new XAttribute("SHEdCess", _pd.SHEdCess),
                        new XAttribute("CSTRate", _pd.CSTRate), new XAttribute("CST", _pd.CST),
                        new XAttribute("VATRate", _pd.VATRate), new XAttribute("VAT", _pd.VAT), new XAttribute("Net", _pd.Net),
                        new XAttribute("LocationId", _headerData.Location.Id), new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", _headerData.Agent.Id), new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("ExecutiveId", _pd.Executive.Id), new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0), new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0), new XAttribute("CostCentreId", 0), new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", 0), new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0), new XAttribute("LineInfo", _pd.LineInfo), new XAttribute("SizeId", _pd.Size.Id),
                        new XAttribute("ColorId", _pd.Color.Id), new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Narration1", String.Empty), new XAttribute("Narration2", String.Empty),
                        new XAttribute("Narration3", String.Empty), new XAttribute("Narration4", String.Empty),
                        new XAttribute("Narration5", String.Empty), new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", _pd.CustomsDutyRate), new XAttribute("CustomsDuty", _pd.CustomsDuty),
                        new XAttribute("AddlDutyRate", _pd.AddlDutyRate), new XAttribute("AddlDuty", _pd.AddlDuty),
                        new XAttribute("TypeId", 0), new XAttribute("SubTypeId", 0), new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0), new XAttribute("MarginRate", 0.00M),
                        new XAttribute("SDiscRate", 0.00M), new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", String.Empty), new XAttribute("UPLUG", 0)
                        );
                    xeProducts.Add(xeProductsData);
                }
            }
            // The element has no children when no row qualifies, for example when the source is
            // empty or every Qty is zero.
            return xeProducts;
        }
    }
}
