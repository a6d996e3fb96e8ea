/*
 * Turns the rows of the sales invoice grid in _bodyDataSource, plus header values from _headerData
 * and the _menuItemId and _transId fields, into XElement trees. Three builders each emit a
 * Products element with one ProductsData child per kept row: one for a plain sales return, one for
 * a return against an invoice, and one for the SOC case. A fourth builder emits the matching
 * accepted and rejected bin quantities. Each builder numbers its kept rows from 1, and the product
 * builders write that number back into each row's RNo, so calling them changes the rows. The two
 * return builders and the accepted/rejected builder pick rows by the same test, so their RNo
 * values line up when built from the same unchanged rows.
 */
using TalleTor;
using System;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows;

namespace PrivoLia.TransactionsModel
{
    public partial class SalesInvoicesViewModel
    {
        #region Function(s)

        #region GetDataInput(Data from Body)
        /// <summary>
        /// Builds the product rows for a plain sales return. A row is kept only if its Qty is above
        /// zero and fewer than Count - 1 rows have been kept so far. The counter counts kept rows,
        /// not grid positions. Rows with zero or negative Qty are skipped and do not use up a
        /// number. An empty or one-row source gives an empty Products element.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseSalesReturn()
        {
            // A new root is made on every call, so repeated calls return separate trees rather
            // than adding to an earlier one.
            XElement xe_products_data = new XElement("Products");
            // Running count of kept rows. It is both the RNo written to the element and the value
            // checked against the Count - 1 cap.
            int iRno = 0;
            foreach (SalesInvoicesBodyData bodyData in _bodyDataSource)
            {
                // With Count 3 and every Qty positive, the first two rows get RNo 1 and 2. The
                // third is left out because iRno has reached 2, which is not below the cap of 2.
                if (iRno < _bodyDataSource.Count - 1)
                {
                    if (bodyData.Qty > 0)
                    {
                        iRno++;
                        // Writes the new number back to the grid row, so the row and its saved
                        // element carry the same RNo. Skipped rows keep whatever RNo they held
                        // before.
                        bodyData.RNo = iRno;
                        // Both start at zero, but one of the two branches below always overwrites
                        // them, so the values written always come from one of the two cess pairs.
                        decimal _tempCess = 0;
                        decimal _tempCessRate = 0;
                        // Picks which cess pair goes into the EdCessRate and EdCess attributes.
                        // For IGST or UtTax rows the Cess fields are used; for any other tax type,
                        // the EdCess fields. For example, a row with taxTypeId equal to IGST,
                        // CessRate 1 and Cess 12.50 writes EdCessRate 1 and EdCess 12.50, whatever
                        // its own EdCess fields hold.
                        if (bodyData.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.IGST)) || bodyData.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.UtTax)))
                        {
                            _tempCessRate = bodyData.CessRate;
                            _tempCess = bodyData.Cess;
                        }
                        else
                        {
                            _tempCessRate = bodyData.EdCessRate;
                            _tempCess = bodyData.EdCess;
                        }

                        // The attribute names form one column set shared by all three product
                        // builders, so some slots carry other row data. AreaId, BeatId and RouteId
                        // take the Brand, Category and SubCategory ids, BEDRate takes MinRate, and
                        // CustomsDutyRate, CustomsDuty and AddlDutyRate take MaxRate, NLC and
                        // AddlCommissionRate. Every reference read here, such as Product, Unit or
                        // the header's Location, must be non-null. XAttribute throws
                        // ArgumentNullException for a null value, such as a null narration string.
                        XElement xe_product_data = new XElement("ProductsData",
                         new XAttribute("MenuItemId", _menuItemId),
                         new XAttribute("TransId", _transId),
                         new XAttribute("RNo", iRno),
                         new XAttribute("PendingId", bodyData.PendingId),
                         new XAttribute("ProductId", bodyData.Product.Id),
                         new XAttribute("ContraAccountId", bodyData.ContraAccount.Id),
                         new XAttribute("UnitId", bodyData.Unit.Id),
                         new XAttribute("Qty", bodyData.Qty),
                         new XAttribute("CF", bodyData.CF),
                         new XAttribute("FreeUnitId", Convert.ToInt32(bodyData.FromAddProductsWindow)),
                         new XAttribute("FreeCF", 0),
                         new XAttribute("FreeQty", 0),
                         new XAttribute("MRP", bodyData.MRP),
                         new XAttribute("MRPAmount", bodyData.MRPAmount),
                         new XAttribute("Rate", bodyData.Rate),
                         new XAttribute("Gross", bodyData.Gross),
                         new XAttribute("DiscRate", bodyData.DiscRate),
                         new XAttribute("Disc", bodyData.Disc),
                         new XAttribute("AddlDiscRate", bodyData.AddlDiscRate),
                         new XAttribute("AddlDisc", bodyData.AddlDisc),
                         new XAttribute("GrossMinusDisc", bodyData.GrossMinusDisc),
                         new XAttribute("AssVal", bodyData.AssVal),
                         new XAttribute("ServiceTaxRate", bodyData.STRate),
                         new XAttribute("ServiceTax", bodyData.ST),
                         new XAttribute("BEDRate", bodyData.MinRate),
                         new XAttribute("BED", 0),
                         new XAttribute("EdCessRate", _tempCessRate),
                         new XAttribute("EdCess", _tempCess),
                         new XAttribute("SHEdCessRate", bodyData.SHEdCessRate),
                         new XAttribute("SHEdCess", bodyData.SHEdCess),
                         new XAttribute("CSTRate", bodyData.CSTRate),
                         new XAttribute("CST", bodyData.CST),
                         new XAttribute("VATRate", bodyData.VATRate),
                         new XAttribute("VAT", bodyData.VAT),
                         new XAttribute("Net", bodyData.Net),
                         new XAttribute("LocationId", _headerData.Location.Id),
                         new XAttribute("WarehouseId", 0),
                         new XAttribute("AgentId", _headerData.Agent.Id),
                         new XAttribute("TransporterId", _headerData.Transporter.Id),
                         new XAttribute("ExecutiveId", bodyData.Executive.Id),
                         new XAttribute("DepartmentId", 0),
                         new XAttribute("DivisionId", _headerData.Division.Id),
                         new XAttribute("ProjectId", 0),
                         new XAttribute("ProfitCentreId", 0),
                         new XAttribute("CostCentreId",bodyData.IsUnique),
                         new XAttribute("BinId", _headerData.StorageBin.Id),
                         new XAttribute("AreaId", bodyData.Brand.Id),
                         new XAttribute("BeatId", bodyData.Category.Id),
                         new XAttribute("RouteId", bodyData.SubCategory.Id),
                         new XAttribute("LineInfo", bodyData.LineInfo),
                         new XAttribute("SizeId", bodyData.Size.Id),
                         new XAttribute("ColorId", bodyData.Color.Id),
                         new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("Narration1", bodyData.Narration1),
                         new XAttribute("Narration2", bodyData.PartNo2), //Part No
                         new XAttribute("Narration3", bodyData.ConsignmentNo),
                         new XAttribute("Narration4", bodyData.Narration4),
                         new XAttribute("Narration5", bodyData.Narration5),
                         new XAttribute("Date1", bodyData.ExpiryDateAsString),

                         new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("CustomsDutyRate", bodyData.MaxRate),
                         new XAttribute("CustomsDuty", bodyData.NLC),
                         new XAttribute("AddlDutyRate", bodyData.AddlCommissionRate),
                         new XAttribute("AddlDuty", 0),
                         new XAttribute("TypeId", bodyData.Type.Id),
                         new XAttribute("SubTypeId", bodyData.SubType.Id),
                         new XAttribute("StyleId", bodyData.Style.Id),
                         new XAttribute("VariantId", bodyData.Variant.Id),
                         new XAttribute("MarginRate", bodyData.MarginPercentage),
                         new XAttribute("SDiscRate", bodyData.SaleDiscPercentage),
                         new XAttribute("RackId", bodyData.Rack.Id),
                         new XAttribute("StyleNo", bodyData.StyleNo),
                         new XAttribute("UPLUG", bodyData.UPLUG));
                        // Rows are appended in grid order, so the children appear in ascending
                        // RNo.
                        xe_products_data.Add(xe_product_data);
                    }
                }
            }

            // The result is never null; when no row passes the tests, it is a Products element
            // with no children.
            return xe_products_data;
        }

        /// <summary>
        /// Builds product rows for a return made against an invoice. It uses the same row
        /// selection, numbering, RNo write-back and cess choice as the plain return builder. It
        /// differs in what some slots carry: PendingId takes AgainstRNo instead of the row's
        /// PendingId, and BED carries BillDisc. The customs and duty slots, sub-type, style,
        /// variant, margin, sale discount, CostCentreId and Narration3 are fixed to zero or empty.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForSRAgainstInvoice()
        {
            XElement xe_products_data = new XElement("Products");
            int iRno = 0;
            foreach (SalesInvoicesBodyData bodyData in _bodyDataSource)
            {
                // Same Count - 1 cap as the plain return builder. With 5 rows all of positive Qty,
                // four are kept with RNo 1 to 4 and the fifth is left out.
                if (iRno < _bodyDataSource.Count - 1)
                {
                    if (bodyData.Qty > 0)
                    {
                        iRno++;
                        bodyData.RNo = iRno;
                        decimal _tempCess = 0;
                        decimal _tempCessRate = 0;

                        // Same cess choice as the plain return builder, so IGST or UtTax rows
                        // report their Cess figures under the EdCess attribute names.
                        if (bodyData.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.IGST)) || bodyData.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.UtTax)))
                        {
                            _tempCessRate = bodyData.CessRate;
                            _tempCess = bodyData.Cess;
                        }
                        else
                        {
                            _tempCessRate = bodyData.EdCessRate;
                            _tempCess = bodyData.EdCess;
                        }
                        // Date1 still takes the row's expiry date string, while DueDate, Date2 and
                        // Date3 get the local clock date as yyyy-MM-dd. Two builds of identical
                        // rows on different days therefore differ in those attributes.
                        XElement xe_product_data = new XElement("ProductsData",
                             new XAttribute("MenuItemId", _menuItemId),
                             new XAttribute("TransId", _transId),
                             new XAttribute("RNo", iRno),
                             new XAttribute("PendingId", bodyData.AgainstRNo),
                             new XAttribute("ProductId", bodyData.Product.Id),
                             new XAttribute("ContraAccountId", bodyData.ContraAccount.Id),
                             new XAttribute("UnitId", bodyData.Unit.Id),
                             new XAttribute("Qty", bodyData.Qty),
                             new XAttribute("CF", bodyData.CF),
                             new XAttribute("FreeUnitId", Convert.ToInt32(bodyData.FromAddProductsWindow)),
                             new XAttribute("FreeCF", 0),
                             new XAttribute("FreeQty", 0),
                             new XAttribute("MRP", bodyData.MRP),
                             new XAttribute("MRPAmount", bodyData.MRPAmount),
                             new XAttribute("Rate", bodyData.Rate),
                             new XAttribute("Gross", bodyData.Gross),
                             new XAttribute("DiscRate", bodyData.DiscRate),
                             new XAttribute("Disc", bodyData.Disc),
                             new XAttribute("AddlDiscRate", bodyData.AddlDiscRate),
                             new XAttribute("AddlDisc", bodyData.AddlDisc),
                             new XAttribute("GrossMinusDisc", bodyData.GrossMinusDisc),
                             new XAttribute("AssVal", bodyData.AssVal),
                             new XAttribute("ServiceTaxRate", bodyData.STRate),
                             new XAttribute("ServiceTax", bodyData.ST),
                             new XAttribute("BEDRate", 0),
                             new XAttribute("BED", bodyData.BillDisc), //For SRAgainst Invoice, to Recalculate Bill Disc
                             new XAttribute("EdCessRate", _tempCessRate),
                             new XAttribute("EdCess", _tempCess),
                             new XAttribute("SHEdCessRate", bodyData.SHEdCessRate),
                             new XAttribute("SHEdCess", bodyData.SHEdCess),
                             new XAttribute("CSTRate", bodyData.CSTRate),
                             new XAttribute("CST", bodyData.CST),
                             new XAttribute("VATRate", bodyData.VATRate),
                             new XAttribute("VAT", bodyData.VAT),
                             new XAttribute("Net", bodyData.Net),
                             new XAttribute("LocationId", _headerData.Location.Id),
                             new XAttribute("WarehouseId", 0),
                             new XAttribute("AgentId", _headerData.Agent.Id),
                             new XAttribute("TransporterId", _headerData.Transporter.Id),
                             new XAttribute("ExecutiveId", bodyData.Executive.Id),
                             new XAttribute("DepartmentId", 0),
                             new XAttribute("DivisionId", _headerData.Division.Id),
                             new XAttribute("ProjectId", 0),
                             new XAttribute("ProfitCentreId", 0),
                             new XAttribute("CostCentreId", 0),
                             new XAttribute("BinId", _headerData.StorageBin.Id),
                             new XAttribute("AreaId", bodyData.Brand.Id),
                             new XAttribute("BeatId", bodyData.Category.Id),
                             new XAttribute("RouteId", bodyData.SubCategory.Id),
                             new XAttribute("LineInfo", bodyData.LineInfo),
                             new XAttribute("SizeId", bodyData.Size.Id),
                             new XAttribute("ColorId", bodyData.Color.Id),
                             new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                             new XAttribute("Narration1", bodyData.Narration1),
                             new XAttribute("Narration2", bodyData.PartNo2), //Part No
                             new XAttribute("Narration3", string.Empty),
                             new XAttribute("Narration4", bodyData.Narration4),
                             new XAttribute("Narration5", bodyData.Narration5),
                             new XAttribute("Date1", bodyData.ExpiryDateAsString),

                             new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                             new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                             new XAttribute("CustomsDutyRate", 0),
                             new XAttribute("CustomsDuty", 0),
                             new XAttribute("AddlDutyRate", 0),
                             new XAttribute("AddlDuty", 0),
                             new XAttribute("TypeId", bodyData.Type.Id),
                             new XAttribute("SubTypeId", 0),
                             new XAttribute("StyleId", 0),
                             new XAttribute("VariantId", 0),
                             new XAttribute("MarginRate", 0),
                             new XAttribute("SDiscRate", 0),
                             new XAttribute("RackId", bodyData.Rack.Id),
                             new XAttribute("StyleNo", bodyData.StyleNo),
                             new XAttribute("UPLUG", bodyData.UPLUG));
                        xe_products_data.Add(xe_product_data);
                    }
                }
            }

            return xe_products_data;
        }

        /// <summary>
        /// Builds product rows for the SOC case, with a different row test from the return
        /// builders. A row is kept when its product id is above zero and its Qty is non-zero,
        /// negative included. There is no Count - 1 cap, so the last grid row is kept too if it
        /// passes. Rows whose Product.Id is zero or below are dropped even when they have a
        /// quantity.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForSOC()
        {
            XElement xe_products_data = new XElement("Products");
            int iRno = 0;
            foreach (SalesInvoicesBodyData bodyData in _bodyDataSource)
            {
                // For example, rows with (Product.Id, Qty) of (7, 2), (0, 3), (9, -1) and (4, 0)
                // keep the first and third, numbered RNo 1 and 2. Product must be non-null for
                // every row, because the test reads Product.Id before Qty.
                if (bodyData.Product.Id > 0 && bodyData.Qty != 0)
                {
                    iRno++;
                    bodyData.RNo = iRno;
                    decimal _tempCess = 0;
                    decimal _tempCessRate = 0;

                    // Same cess choice as the return builders, writing Cess figures under the
                    // EdCess names for IGST or UtTax rows.
                    if (bodyData.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.IGST)) || bodyData.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.UtTax)))
                    {
                        _tempCessRate = bodyData.CessRate;
                        _tempCess = bodyData.Cess;
                    }
                    else
                    {
                        _tempCessRate = bodyData.EdCessRate;
                        _tempCess = bodyData.EdCess;
                    }
                    // Most descriptive slots are fixed to zero or empty here, including
                    // FreeUnitId, AreaId, BeatId, type, style, rack, StyleNo and UPLUG. All four
                    // date attributes, Date1 included, take today's date, so row expiry dates are
                    // not carried. Reason must be non-null because its id fills RouteId.
                    XElement xe_product_data = new XElement("ProductsData",
                         new XAttribute("MenuItemId", _menuItemId),
                         new XAttribute("TransId", _transId),
                         new XAttribute("RNo", iRno),
                         new XAttribute("PendingId", bodyData.PendingId),
                         new XAttribute("ProductId", bodyData.Product.Id),
                         new XAttribute("ContraAccountId", bodyData.ContraAccount.Id),
                         new XAttribute("UnitId", bodyData.Unit.Id),
                         new XAttribute("Qty", bodyData.Qty),
                         new XAttribute("CF", bodyData.CF),
                         new XAttribute("FreeUnitId", 0),
                         new XAttribute("FreeCF", 0),
                         new XAttribute("FreeQty", 0),
                         new XAttribute("MRP", bodyData.MRP),
                         new XAttribute("MRPAmount", bodyData.MRPAmount),
                         new XAttribute("Rate", bodyData.Rate),
                         new XAttribute("Gross", bodyData.Gross),
                         new XAttribute("DiscRate", bodyData.DiscRate),
                         new XAttribute("Disc", bodyData.Disc),
                         new XAttribute("AddlDiscRate", bodyData.AddlDiscRate),
                         new XAttribute("AddlDisc", bodyData.AddlDisc),
                         new XAttribute("GrossMinusDisc", bodyData.GrossMinusDisc),
                         new XAttribute("AssVal", bodyData.AssVal),
                         new XAttribute("ServiceTaxRate", bodyData.STRate),
                         new XAttribute("ServiceTax", bodyData.ST),
                         new XAttribute("BEDRate", 0),
                         new XAttribute("BED", 0),
                         new XAttribute("EdCessRate", _tempCessRate),
                         new XAttribute("EdCess", _tempCess),
                         new XAttribute("SHEdCessRate", bodyData.SHEdCessRate),
                         new XAttribute("SHEdCess", bodyData.SHEdCess),
                         new XAttribute("CSTRate", bodyData.CSTRate),
                         new XAttribute("CST", bodyData.CST),
                         new XAttribute("VATRate", bodyData.VATRate),
                         new XAttribute("VAT", bodyData.VAT),
                         new XAttribute("Net", bodyData.Net),
                         new XAttribute("LocationId", _headerData.Location.Id),
                         new XAttribute("WarehouseId", 0),
                         new XAttribute("AgentId", _headerData.Agent.Id),
                         new XAttribute("TransporterId", _headerData.Transporter.Id),
                         new XAttribute("ExecutiveId", bodyData.Executive.Id),
                         new XAttribute("DepartmentId", 0),
                         new XAttribute("DivisionId", _headerData.Division.Id),
                         new XAttribute("ProjectId", 0),
                         new XAttribute("ProfitCentreId", 0),
                         new XAttribute("CostCentreId", 0),
                         new XAttribute("BinId", _headerData.StorageBin.Id),
                         new XAttribute("AreaId", 0),
                         new XAttribute("BeatId", 0),
                         new XAttribute("RouteId", bodyData.Reason.Id),//Route Id is used for the reason id.
                         new XAttribute("LineInfo", bodyData.LineInfo),
                         new XAttribute("SizeId", bodyData.Size.Id),
                         new XAttribute("ColorId", bodyData.Color.Id),
                         new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("Narration1", bodyData.Narration1),
                         new XAttribute("Narration2", string.Empty),
                         new XAttribute("Narration3", string.Empty),
                         new XAttribute("Narration4", bodyData.Narration4),
                         new XAttribute("Narration5", bodyData.Narration5),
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
                    xe_products_data.Add(xe_product_data);
                }
            }

            // The row test here differs from the one in GetAcceptedRejectedInfoDataXElement, so
            // for the same grid the RNo values need not match the accepted/rejected rows.
            return xe_products_data;
        }

        /// <summary>
        /// Builds the "AcceptedRejectedInfo" element, with one child per body row written by the return builders.
        /// Every row uses the header's storage bin as the accepted bin and RejectedBin as the
        /// rejected bin, so both must be set.
        /// </summary>
        public XElement GetAcceptedRejectedInfoDataXElement()
        {
            // Children carry the same MenuItemId, TransId and RNo keys as the rows from the two
            // return product builders.
            XElement xe_accepted_rejected_data = new XElement("AcceptedRejectedInfo");
            int iRno = 0;
            foreach (SalesInvoicesBodyData bodyData in _bodyDataSource)
            {
                // Rows are selected and numbered the same way as in the return product builders:
                // positive quantities only, at most Count - 1 rows, so RNo matches the product
                // rows. An empty or single-row source gives an empty element.
                if (iRno < _bodyDataSource.Count - 1 && bodyData.Qty > 0)
                {
                    // RNo is computed here without being written back to the row. The match with
                    // the product rows holds only while both use the same selection test on the
                    // same unchanged rows.
                    iRno++;
                    // AcceptedQty and RejectedQty are copied straight from the row and are not
                    // checked against Qty, so their sum is whatever the grid holds.
                    XElement xe_accepted_rejected_info_data = new XElement("AcceptedRejectedInfoData",
                     new XAttribute("MenuItemId", _menuItemId),
                     new XAttribute("TransId", _transId),
                     new XAttribute("RNo", iRno),
                     new XAttribute("AcceptedBinId", _headerData.StorageBin.Id),
                     new XAttribute("RejectedBinId", _headerData.RejectedBin.Id),
                     new XAttribute("AcceptedQty", bodyData.AcceptedQty),
                     new XAttribute("RejectedQty", bodyData.RejectedQty));
                    xe_accepted_rejected_data.Add(xe_accepted_rejected_info_data);
                }
            }

            return xe_accepted_rejected_data;
        }

        #endregion GetDataInput (Data from Body)

        #endregion Function(s)
    }
}
