/*
 * Builds the XML payload for return lines: each method walks _bodyDataSource in order and turns
 * every row with a positive Qty into a "ProductsData" element under a single "Products" root. Kept
 * rows are numbered from 1, and that number is written both into the element's RNo attribute and
 * back onto the row's own RNo property. So calling any of these methods renumbers the grid rows as
 * a side effect. The first two methods choose the cess figures by tax type and differ only in a
 * few attributes. The third always takes the cess fields, adds Barcode and BatchId attributes, and
 * fills several duty attributes differently.
 */
using BrivaVio;
using TalleTor;
using Newtonsoft.Json;
using System;
using System.ServiceModel;
using System.Xml.Linq;
using System.Windows;

namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {
        #region GetSMProductsDataXElementRowWiseForPOSReturns

        /// <summary>
        /// Produces one "ProductsData" element per row with a positive Qty, numbered 1, 2, 3 in
        /// list order. LineInfo comes from the row's LineInfo, Narration2 from ConsignmentNo,
        /// Narration3 from PartNo2, and AddlDuty from BillDiscAfterNet. RackId is fixed at 0 and
        /// StyleNo is empty. With no qualifying rows it returns an empty "Products" element.
        /// </summary>
        public XElement GetSMProductsDataXElementRowWiseForPOSReturns()
        {
            XElement oProductsXElement = new XElement("Products");
            // Counts only rows that pass the Qty filter, so skipped rows leave no gaps in the
            // numbering.
            int nRNo = 0;

            foreach (AccountingPOSBodyData productData in _bodyDataSource)
            {
                // Rows with zero or negative Qty are left out entirely and their RNo property is
                // not touched. For example, quantities 2, 0 and 5 produce RNo 1 and 2, and the
                // middle row keeps whatever RNo it had before.
                if (productData.Qty > 0)
                {
                    nRNo = nRNo + 1;
                    // Writes the running number back onto the row itself, so after this call the
                    // row's RNo matches the RNo attribute sent in the XML.
                    productData.RNo = nRNo;

                    // These two locals feed the EdCessRate and EdCess attributes, whichever branch
                    // below supplies them.
                    decimal nNetCess = 0;
                    decimal nNetCessRate = 0;
                    // For the two tax types compared here, the row's CessRate and Cess are written
                    // out. For any other taxTypeId, its EdCessRate and EdCess are used instead, so
                    // the attribute names stay the same while the source fields change with the
                    // tax type.
                    if (productData.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.InclusiveVat_Cess)) || productData.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.Vat_InclusiveCess)))
                    {
                        nNetCessRate = productData.CessRate;
                        nNetCess = productData.Cess;
                    }
                    else
                    {
                        nNetCessRate = productData.EdCessRate;
                        nNetCess = productData.EdCess;
                    }

                    // Header-level values (LocationId, BinId, MenuItemId, TransId) repeat on every
                    // row, and many ids are fixed at 0. Every navigation property read here
                    // (Product, SalesAccount, Unit, Executive, Brand and so on) must be non-null,
                    // or a NullReferenceException ends the build. Any string value that is null
                    // makes the XAttribute constructor throw ArgumentNullException. DueDate, Date2
                    // and Date3 take the current local date as a "yyyy-MM-dd" string. Numeric
                    // values are formatted by LINQ to XML with invariant culture.
                    XElement oProductsRowXElement =
                        new XElement("ProductsData",
                            new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", nRNo),
                            new XAttribute("PendingId", productData.AgainstRNo),
                            new XAttribute("ProductId", productData.Product.Id),
                            new XAttribute("ContraAccountId", productData.SalesAccount.Id),
                            new XAttribute("UnitId", productData.Unit.Id),
                            new XAttribute("Qty", productData.Qty),
                            new XAttribute("CF", productData.CF),

                            new XAttribute("FreeUnitId", Convert.ToInt32(productData.FromExcessAdvWindow)), new XAttribute("FreeCF", 0), new XAttribute("FreeQty", 0),

                            new XAttribute("MRP", productData.MRP), new XAttribute("MRPAmount", productData.MRPAmount), new XAttribute("Rate", productData.Rate),
                            new XAttribute("Gross", productData.Gross),
                            new XAttribute("DiscRate", productData.DiscRate),
                            new XAttribute("Disc", productData.Disc), new XAttribute("AddlDiscRate", 0), new XAttribute("AddlDisc", 0),
                            new XAttribute("GrossMinusDisc", productData.GrossMinusDisc), new XAttribute("AssVal", productData.AssVal), new XAttribute("ServiceTaxRate", productData.STRate), new XAttribute("ServiceTax", productData.ST),
                            new XAttribute("BEDRate", productData.MinRate),
                            new XAttribute("BED", 0),
                            new XAttribute("EdCessRate", nNetCessRate), new XAttribute("EdCess", nNetCess), new XAttribute("SHEdCessRate", productData.SHEdCessRate),
                            new XAttribute("SHEdCess", productData.SHEdCess),
                            new XAttribute("CSTRate", productData.CSTRate), new XAttribute("CST", productData.CST),
                            new XAttribute("VATRate", productData.VATRate), new XAttribute("VAT", productData.VAT), new XAttribute("Net", productData.Net),
                            new XAttribute("LocationId", _headerData.Location.Id),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AgentId", 0),
                            new XAttribute("TransporterId", 0),
                            new XAttribute("ExecutiveId", productData.Executive.Id),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("BinId", _headerData.StorageBin.Id),
                            new XAttribute("AreaId", productData.Brand.Id),
                            new XAttribute("BeatId", productData.Category.Id),
                            new XAttribute("RouteId", productData.SubCategory.Id),
                            new XAttribute("LineInfo", productData.LineInfo),
                            new XAttribute("SizeId", productData.Size.Id), new XAttribute("ColorId", productData.Color.Id),
                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),

                            new XAttribute("Narration1", productData.Narration1),
                            new XAttribute("Narration2", productData.ConsignmentNo),
                            new XAttribute("Narration3", productData.PartNo2),
                            new XAttribute("Narration4", productData.Narration4),
                            new XAttribute("Narration5", productData.Narration5),
                            new XAttribute("Date1", productData.ExpiryDateAsString),
                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),

                            new XAttribute("CustomsDutyRate", productData.MaxRate), new XAttribute("CustomsDuty", productData.NLC),
                            new XAttribute("AddlDutyRate", productData.AddlCommissionRate), new XAttribute("AddlDuty", productData.BillDiscAfterNet),

                            new XAttribute("TypeId", productData.Type.Id),
                            new XAttribute("SubTypeId", productData.SubType.Id),
                            new XAttribute("StyleId", productData.Style.Id),
                            new XAttribute("VariantId", productData.Variant.Id),
                            new XAttribute("MarginRate", productData.MarginPercentage),
                            new XAttribute("SDiscRate", productData.SaleDiscPercentage),
                            new XAttribute("RackId", 0),
                            new XAttribute("StyleNo", string.Empty),
                            new XAttribute("UPLUG", 0)
                       );

                    // Rows are appended in the same order as _bodyDataSource, so document order
                    // matches RNo order.
                    oProductsXElement.Add(oProductsRowXElement);
                }
            }

            // The caller receives the whole tree. Nothing here sends or saves it.
            return oProductsXElement;
        }

        #endregion

        #region GetProductsDataXElementRowWiseForAccPOSReturns

        /// <summary>
        /// Same shape and filtering as the method above, but LineInfo takes the row's Barcode,
        /// Narration2 and Narration3 swap sources (PartNo2 then ConsignmentNo), and RackId and
        /// StyleNo come from the row. AddlDuty is fixed at 0 instead of BillDiscAfterNet. Row
        /// numbering and the write-back to RNo work exactly as in the first method.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForAccPOSReturns()
        {
            XElement oProductsXElement = new XElement("Products");
            int nRNo = 0;

            foreach (AccountingPOSBodyData productData in _bodyDataSource)
            {
                // Only positive quantities are emitted and numbered. Other rows keep their
                // previous RNo values.
                if (productData.Qty > 0)
                {
                    nRNo = nRNo + 1;
                    // Renumbers the grid row to match the emitted RNo attribute. Calling this
                    // after the first method yields the same numbers, since both apply the same
                    // filter in the same order.
                    productData.RNo = nRNo;

                    decimal nNetCess = 0;
                    decimal nNetCessRate = 0;
                    // Same cess choice as above: the two listed tax types use CessRate and Cess,
                    // and all others use EdCessRate and EdCess.
                    if (productData.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.InclusiveVat_Cess)) || productData.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.Vat_InclusiveCess)))
                    {
                        nNetCessRate = productData.CessRate;
                        nNetCess = productData.Cess;
                    }
                    else
                    {
                        nNetCessRate = productData.EdCessRate;
                        nNetCess = productData.EdCess;
                    }

                    // The row's Rack and StyleNo are read here, so Rack must be non-null and
                    // StyleNo a non-null string, or construction fails. Every other attribute that
                    // is not named in the method summary matches the first method.
                    XElement oProductsRowXElement =
                        new XElement("ProductsData",
                            new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", nRNo),
                            new XAttribute("PendingId", productData.AgainstRNo),
                            new XAttribute("ProductId", productData.Product.Id),
                            new XAttribute("ContraAccountId", productData.SalesAccount.Id),
                            new XAttribute("UnitId", productData.Unit.Id),
                            new XAttribute("Qty", productData.Qty),
                            new XAttribute("CF", productData.CF),

                            new XAttribute("FreeUnitId", Convert.ToInt32(productData.FromExcessAdvWindow)), new XAttribute("FreeCF", 0), new XAttribute("FreeQty", 0),

                            new XAttribute("MRP", productData.MRP), new XAttribute("MRPAmount", productData.MRPAmount), new XAttribute("Rate", productData.Rate),
                            new XAttribute("Gross", productData.Gross),
                            new XAttribute("DiscRate", productData.DiscRate),
                            new XAttribute("Disc", productData.Disc), new XAttribute("AddlDiscRate", 0), new XAttribute("AddlDisc", 0),
                            new XAttribute("GrossMinusDisc", productData.GrossMinusDisc), new XAttribute("AssVal", productData.AssVal), new XAttribute("ServiceTaxRate", productData.STRate), new XAttribute("ServiceTax", productData.ST),
                            new XAttribute("BEDRate", productData.MinRate),
                            new XAttribute("BED", 0),
                            new XAttribute("EdCessRate", nNetCessRate), new XAttribute("EdCess", nNetCess), new XAttribute("SHEdCessRate", productData.SHEdCessRate),
                            new XAttribute("SHEdCess", productData.SHEdCess),
                            new XAttribute("CSTRate", productData.CSTRate), new XAttribute("CST", productData.CST),
                            new XAttribute("VATRate", productData.VATRate), new XAttribute("VAT", productData.VAT), new XAttribute("Net", productData.Net),
                            new XAttribute("LocationId", _headerData.Location.Id),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AgentId", 0),
                            new XAttribute("TransporterId", 0),
                            new XAttribute("ExecutiveId", productData.Executive.Id),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("BinId", _headerData.StorageBin.Id),
                            new XAttribute("AreaId", productData.Brand.Id),
                            new XAttribute("BeatId", productData.Category.Id),
                            new XAttribute("RouteId", productData.SubCategory.Id),
                            new XAttribute("LineInfo", productData.Barcode),
                            new XAttribute("SizeId", productData.Size.Id), new XAttribute("ColorId", productData.Color.Id),
                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),

                            new XAttribute("Narration1", productData.Narration1),
                            new XAttribute("Narration2", productData.PartNo2),
                            new XAttribute("Narration3", productData.ConsignmentNo),
                            new XAttribute("Narration4", productData.Narration4),
                            new XAttribute("Narration5", productData.Narration5),
                            new XAttribute("Date1", productData.ExpiryDateAsString),
                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),

                            new XAttribute("CustomsDutyRate", productData.MaxRate), new XAttribute("CustomsDuty", productData.NLC),
                            new XAttribute("AddlDutyRate", productData.AddlCommissionRate), new XAttribute("AddlDuty", 0),

                            new XAttribute("TypeId", productData.Type.Id),
                            new XAttribute("SubTypeId", productData.SubType.Id),
                            new XAttribute("StyleId", productData.Style.Id),
                            new XAttribute("VariantId", productData.Variant.Id),
                            new XAttribute("MarginRate", productData.MarginPercentage),
                            new XAttribute("SDiscRate", productData.SaleDiscPercentage),
                            new XAttribute("RackId", productData.Rack.Id),
                            new XAttribute("StyleNo", productData.StyleNo),
                            new XAttribute("UPLUG", 0)
                       );

                    // Each kept row becomes one child in list order.
                    oProductsXElement.Add(oProductsRowXElement);
                }
            }

            // An empty list, or one with no positive quantities, returns a bare "Products" element
            // with no children.
            return oProductsXElement;
        }

        #endregion

        #region GetProductsDataXElementRowWiseForPOSReturnsAgainstInvoice

        /// <summary>
        /// Builds the same "Products" tree for returns with a few differences. FreeQty carries the
        /// row's DiscPerQty. EdCessRate and EdCess always come from CessRate and Cess, with no
        /// tax-type branch. BEDRate, BED, SHEdCessRate, SHEdCess, CustomsDutyRate and AddlDutyRate
        /// are fixed at zero. Extra Barcode and BatchId attributes are added, and UPLUG is taken
        /// from the row.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPOSReturnsAgainstInvoice()
        {
            XElement oProductsXElement = new XElement("Products");
            int nRNo = 0;
            // A second counter that is incremented alongside nRNo. Both start at 0 and step
            // together, so the row's RNo always equals the emitted RNo attribute.
            int nRNOAlt = 0;

            foreach (AccountingPOSBodyData productData in this._bodyDataSource)
            {
                // Same filter as the other methods: rows with Qty of zero or less are neither
                // emitted nor renumbered.
                if (productData.Qty > 0)
                {
                    nRNo = nRNo + 1;
                    nRNOAlt = nRNOAlt + 1;
                    // Writes the running number back to the row. For three qualifying rows the
                    // values are 1, 2 and 3, matching their RNo attributes.
                    productData.RNo = nRNOAlt;

                    // The zero literals here are a mix of double (0.00), decimal (0m) and int (0).
                    // LINQ to XML formats each with invariant culture, so every one appears as "0"
                    // in the attribute text. Barcode feeds both LineInfo and the separate Barcode
                    // attribute. BatchId repeats the same Convert.ToInt32 value that FreeUnitId
                    // holds. Null reference properties or null strings throw here, just as in the
                    // other two methods.
                    XElement oProductsRowXElement =
                        new XElement("ProductsData",
                            new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", nRNo),
                            new XAttribute("PendingId", productData.AgainstRNo), new XAttribute("ProductId", productData.Product.Id), new XAttribute("ContraAccountId", productData.SalesAccount.Id),
                            new XAttribute("UnitId", productData.Unit.Id), new XAttribute("CF", productData.CF), new XAttribute("Qty", productData.Qty),
                            new XAttribute("FreeUnitId", Convert.ToInt32(productData.FromExcessAdvWindow)), new XAttribute("FreeCF", 0), new XAttribute("FreeQty", productData.DiscPerQty),
                            new XAttribute("MRP", productData.MRP), new XAttribute("MRPAmount", productData.MRPAmount), new XAttribute("Rate", productData.Rate),
                            new XAttribute("Gross", productData.Gross),
                            new XAttribute("DiscRate", productData.DiscRate),
                            new XAttribute("Disc", productData.Disc), new XAttribute("AddlDiscRate", 0.00), new XAttribute("AddlDisc", 0.00),
                            new XAttribute("GrossMinusDisc", productData.GrossMinusDisc), new XAttribute("AssVal", productData.AssVal),
                            new XAttribute("ServiceTaxRate", productData.STRate), new XAttribute("ServiceTax", productData.ST),
                            new XAttribute("BEDRate", 0.00), new XAttribute("BED", 0.00),
                            new XAttribute("EdCessRate", productData.CessRate), new XAttribute("EdCess", productData.Cess), new XAttribute("SHEdCessRate", 0.00),
                            new XAttribute("SHEdCess", 0.00),
                            new XAttribute("CSTRate", productData.CSTRate), new XAttribute("CST", productData.CST),
                            new XAttribute("VATRate", productData.VATRate), new XAttribute("VAT", productData.VAT), new XAttribute("Net", productData.Net),
                            new XAttribute("LocationId", _headerData.Location.Id),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AgentId", 0),
                            new XAttribute("TransporterId", 0),
                            new XAttribute("ExecutiveId", productData.Executive.Id),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("BinId", _headerData.StorageBin.Id),
                            new XAttribute("AreaId", productData.Brand.Id),
                            new XAttribute("BeatId", productData.Category.Id),
                            new XAttribute("RouteId", productData.SubCategory.Id),
                            new XAttribute("LineInfo", productData.Barcode),

                            new XAttribute("Barcode", productData.Barcode), new XAttribute("BatchId", Convert.ToInt32(productData.FromExcessAdvWindow)),

                            new XAttribute("SizeId", productData.Size.Id),
                            new XAttribute("ColorId", productData.Color.Id),
                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),

                            new XAttribute("Narration1", productData.Narration1),
                            new XAttribute("Narration2", productData.PartNo2),
                            new XAttribute("Narration3", productData.ConsignmentNo),
                            new XAttribute("Narration4", productData.Narration4),
                            new XAttribute("Narration5", productData.Narration5),
                            new XAttribute("Date1", productData.ExpiryDateAsString),
                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),

                            new XAttribute("CustomsDutyRate", 0m), new XAttribute("CustomsDuty", productData.NLC),
                            new XAttribute("AddlDutyRate", 0m), new XAttribute("AddlDuty", productData.BillDiscAfterNet),

                            new XAttribute("TypeId", productData.Type.Id),
                            new XAttribute("SubTypeId", productData.SubType.Id),
                            new XAttribute("StyleId", productData.Style.Id),
                            new XAttribute("VariantId", productData.Variant.Id),
                            new XAttribute("MarginRate", productData.MarginPercentage),
                            new XAttribute("SDiscRate", productData.SaleDiscPercentage),
                            new XAttribute("RackId", productData.Rack.Id),
                            new XAttribute("StyleNo", productData.StyleNo),
                            new XAttribute("UPLUG", productData.UPLUG)
                       );

                    // Appended in source order, so the document's child order follows the grid.
                    oProductsXElement.Add(oProductsRowXElement);
                }
            }

            // Returns the assembled tree, which holds one child per row with a positive Qty, or
            // none if no row qualifies.
            return oProductsXElement;
        }

        #endregion
    }
}
