/*
 * Turns the rows held in _bodyDataSource, along with header values from _headerData and the
 * _menuItemId and _transId fields, into XElement trees, with one builder per kind of transaction.
 * Each builder follows the same path: it creates a named root, walks the rows in order, keeps only
 * the rows that pass its filter, numbers the kept rows from 1, and adds one child element per kept
 * row, or per RMA serial in the RMA builder. Four of the five builders also write that running
 * number back into each kept row's RNo, so calling them changes the rows. The products builder
 * with the skip-last test and the RMA builder number rows the same way, so RefRowNo values line up
 * with the RNo values from GetProductsDataXElementRowWiseForPRARS.
 */
namespace PrivoLia
{
    using System;
    using System.Linq;
    using System.Xml.Linq;
    using BrivaVio;
    using TalleTor.DataModel;

    /// <summary>
    /// LandevelWarehouseAndRetailPurchase (Landevel Warehouse And Retail Purchase) view model
    /// </summary>
    /// <seealso cref="PrivoLia.ProductionFENTAZAPurchaseViewModel" />
    public partial class ProductionFENTAZAPurchaseViewModel
    {
        /// <summary>
        ///  ProductionWorkOrderRM rows wise Get ProductsData XML
        /// </summary>
        /// <returns>xml</returns>
        public XElement GetProductsDataXElementRowWiseForPRARS()
        {
            // All ProductsData children hang off this root; with no rows it comes back as an empty
            // Products element.
            XElement rootElem = new XElement("Products");
            // rNo counts the rows already emitted, and because it grows only inside the guard it
            // also acts as the position test: the first Count - 1 rows pass and the final one
            // fails. With 4 rows, rows one to three get RNo 1, 2 and 3; at the fourth, rNo is 3,
            // which is not below 3.
            int rNo = 0;
            foreach (var item in _bodyDataSource)
            {
                /// the last row is always empty row, so need to avoid it
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo += 1;
                    // Writes the emitted number back to the row so it matches the RNo sent in the
                    // XML; the skipped last row keeps whatever RNo it already had.
                    item.RNo = rNo;
                    // Every attribute is written for each row, with unused fields fixed at 0, 0.0M
                    // or an empty string. Numeric values go through XmlConvert, so a decimal such
                    // as 12.5M is written as 12.5 whatever the current culture. Each referenced
                    // object (Product, ContraAccount, Unit, TransferedLocation, Executive,
                    // StorageBin, Size, Color and the header's Agent and Transporter) must be
                    // non-null, and a null string such as LineInfo or Narration1 makes the
                    // XAttribute constructor throw ArgumentNullException. Location and bin are
                    // taken from the row here.
                    XElement element = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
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
                        new XAttribute("AddlDiscRate", 0),
                        new XAttribute("AddlDisc", 0),
                        new XAttribute("GrossMinusDisc", item.GrossMinusDisc),
                        new XAttribute("AssVal", item.AssVal),
                        new XAttribute("ServiceTaxRate", item.STRate),
                        new XAttribute("ServiceTax", item.ST),
                        new XAttribute("BEDRate", 0),
                        new XAttribute("BED", 0),
                        new XAttribute("EdCessRate", item.EdCessRate),
                        new XAttribute("EdCess", item.EdCess),
                        new XAttribute("SHEdCessRate", item.SHEdCessRate),
                        new XAttribute("SHEdCess", item.SHEdCess),
                        new XAttribute("CSTRate", item.CSTRate),
                        new XAttribute("CST", item.CST),
                        new XAttribute("VATRate", item.VATRate),
                        new XAttribute("VAT", item.VAT),
                        new XAttribute("Net", item.Net),
                        new XAttribute("LocationId", item.TransferedLocation.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("ExecutiveId", item.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", item.StorageBin.Id),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("LineInfo", item.LineInfo),
                        new XAttribute("SizeId", item.Size.Id),
                        new XAttribute("DueDate", item.DueDateAsString),
                        new XAttribute("ColorId", item.Color.Id),
                        new XAttribute("Narration1", item.Narration1),
                        new XAttribute("Narration2", ""),
                        new XAttribute("Narration3", ""),
                        new XAttribute("Narration4", ""),
                        new XAttribute("Narration5", ""),
                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", 0.0M),
                        new XAttribute("CustomsDuty", 0.0M),
                        new XAttribute("AddlDutyRate", 0.0M),
                        new XAttribute("AddlDuty", 0.0M),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", 0.0M),
                        new XAttribute("SDiscRate", 0.0M),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", ""),
                        new XAttribute("UPLUG", 0));

                    rootElem.Add(element);
                }
            }
            // Rows come out in the order the data source enumerates them, numbered without gaps.
            return rootElem;
        }

        /// <summary>
        ///  Receipt Store Return Production Bin rows wise Get ProductsData XML
        /// </summary>
        /// <returns>xml</returns>
        public XElement GetProductsDataXElementRowWiseForRSRB()
        {
            XElement rootElem = new XElement("Products");
            // Before the increment rNo equals the number of rows already seen, at most Count - 1,
            // so the guard below holds for every row and the trailing row is emitted too; 3 rows
            // give RNo 1, 2 and 3.
            int rNo = 0;
            foreach (var item in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count)
                {
                    rNo += 1;
                    // As in the other builders, the row keeps the number it was sent with.
                    item.RNo = rNo;
                    // Same attribute set as the PRARS builder, except that BinId comes from the
                    // row's TransitBin instead of its StorageBin. Date1 to Date3 each read the
                    // local clock separately and write the date in yyyy-MM-dd form.
                    XElement element = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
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
                        new XAttribute("AddlDiscRate", 0),
                        new XAttribute("AddlDisc", 0),
                        new XAttribute("GrossMinusDisc", item.GrossMinusDisc),
                        new XAttribute("AssVal", item.AssVal),
                        new XAttribute("ServiceTaxRate", item.STRate),
                        new XAttribute("ServiceTax", item.ST),
                        new XAttribute("BEDRate", 0),
                        new XAttribute("BED", 0),
                        new XAttribute("EdCessRate", item.EdCessRate),
                        new XAttribute("EdCess", item.EdCess),
                        new XAttribute("SHEdCessRate", item.SHEdCessRate),
                        new XAttribute("SHEdCess", item.SHEdCess),
                        new XAttribute("CSTRate", item.CSTRate),
                        new XAttribute("CST", item.CST),
                        new XAttribute("VATRate", item.VATRate),
                        new XAttribute("VAT", item.VAT),
                        new XAttribute("Net", item.Net),
                        new XAttribute("LocationId", item.TransferedLocation.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("ExecutiveId", item.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", item.TransitBin.Id),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("LineInfo", item.LineInfo),
                        new XAttribute("SizeId", item.Size.Id),
                        new XAttribute("DueDate", item.DueDateAsString),
                        new XAttribute("ColorId", item.Color.Id),
                        new XAttribute("Narration1", item.Narration1),
                        new XAttribute("Narration2", ""),
                        new XAttribute("Narration3", ""),
                        new XAttribute("Narration4", ""),
                        new XAttribute("Narration5", ""),
                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", 0.0M),
                        new XAttribute("CustomsDuty", 0.0M),
                        new XAttribute("AddlDutyRate", 0.0M),
                        new XAttribute("AddlDuty", 0.0M),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", 0.0M),
                        new XAttribute("SDiscRate", 0.0M),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", ""),
                        new XAttribute("UPLUG", 0));

                    rootElem.Add(element);
                }
            }
            // Holds one ProductsData element per row in the data source.
            return rootElem;
        }

        /// <summary>
        /// Get ProductsData XML For Purchase Order Closure
        /// </summary>
        /// <returns>xml</returns>
        public XElement GetProductsDataXElementRowWiseForPOC()
        {
            XElement rootElem = new XElement("Products");

            // Kept rows are numbered consecutively, skipping the dropped ones: rows A (valid), B
            // (Qty 0) and C (valid) give A RNo 1 and C RNo 2, and B's RNo is left as it was.
            int rNo = 0;
            foreach (var item in _bodyDataSource)
            {
                // A row is kept only if it names a product with Id above 0 and carries a nonzero
                // quantity, so negative quantities pass while blank or zero-quantity rows are
                // dropped wherever they sit in the list, not just at the end.
                if (item.Product.Id > 0 && item.Qty != 0)
                {
                    rNo += 1;
                    item.RNo = rNo;
                    // Unlike the row-wise builders, LocationId and BinId come from the header and
                    // are the same on every element. RouteId carries the row's Reason.Id, and
                    // DueDate is filled from PendingVDateAsString rather than DueDateAsString.
                    XElement element = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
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
                        new XAttribute("AddlDiscRate", 0),
                        new XAttribute("AddlDisc", 0),
                        new XAttribute("GrossMinusDisc", item.GrossMinusDisc),
                        new XAttribute("AssVal", item.AssVal),
                        new XAttribute("ServiceTaxRate", item.STRate),
                        new XAttribute("ServiceTax", item.ST),
                        new XAttribute("BEDRate", 0),
                        new XAttribute("BED", 0),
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
                        new XAttribute("RouteId", item.Reason.Id),
                        new XAttribute("LineInfo", item.LineInfo),
                        new XAttribute("SizeId", item.Size.Id),
                        new XAttribute("DueDate", item.PendingVDateAsString),
                        new XAttribute("ColorId", item.Color.Id),
                        new XAttribute("Narration1", item.Narration1),
                        new XAttribute("Narration2", ""),
                        new XAttribute("Narration3", ""),
                        new XAttribute("Narration4", ""),
                        new XAttribute("Narration5", ""),
                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", 0.0M),
                        new XAttribute("CustomsDuty", 0.0M),
                        new XAttribute("AddlDutyRate", 0.0M),
                        new XAttribute("AddlDuty", 0.0M),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", 0.0M),
                        new XAttribute("SDiscRate", 0.0M),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", ""),
                        new XAttribute("UPLUG", 0));

                    rootElem.Add(element);
                }
            }
            // An empty Products element results when no row passes the filter.
            return rootElem;
        }

        /// <summary>
        /// Get DefineInventoryLevel Data XML
        /// </summary>
        /// <returns>xml</returns>
        public XElement GetDefineInventoryLevelDataXElemeny()
        {
            // Builds the inventory-level payload under its own root and element names, with a much
            // smaller attribute set than ProductsData.
            XElement rootElem = new XElement("DefineInventoryLevel");

            int rNo = 0;
            foreach (var item in _bodyDataSource)
            {
                // Only rows with a positive ReOrderLevel are sent; a row at 0 or below is left out
                // and its RNo is left untouched, so a level of 0 cannot be sent through this
                // method.
                if (item.ReOrderLevel > 0)
                {
                    rNo += 1;
                    item.RNo = rNo;
                    // BranchId and EffectiveDate are the header's values, repeated on every
                    // element, and EffectiveFromAsString is written as the string it already is.
                    XElement element = new XElement("DefineInventoryLevelData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("BranchId", _headerData.Branch.Id),
                        new XAttribute("ProductId", item.Product.Id),
                        new XAttribute("EffectiveDate", _headerData.EffectiveFromAsString),
                        new XAttribute("MinLevel", item.MinLevel),
                        new XAttribute("MaxLevel", item.MaxLevel),
                        new XAttribute("AvgSalesPerDay", item.AvgSalesPerDay),
                        new XAttribute("ComputerReOrderLevel", item.ComputerReOrderLevel),
                        new XAttribute("ReOrderLevel", item.ReOrderLevel),
                        new XAttribute("ExecutiveId", item.Executive.Id),
                        new XAttribute("LineInfo", item.LineInfo));

                    rootElem.Add(element);
                }
            }
            return rootElem;
        }

        /// <summary>
        /// Get ProductRMA Data XML
        /// </summary>
        /// <returns>xml</returns>
        public XElement GetProductRMADataXElement()
        {
            XElement rootElem = new XElement("ProductRMA");
            // rNo follows the same skip-last rule as GetProductsDataXElementRowWiseForPRARS, so
            // RefRowNo here equals the RNo that method gives the same row, which ties each serial
            // to its product line.
            int rNo = 0;
            foreach (var item in _bodyDataSource)
            {
                /// the last row is always empty row, so need to avoid it
                if (rNo < _bodyDataSource.Count - 1)
                {
                    // rNo grows for every product row, even one with no RMA entries, which keeps
                    // RefRowNo aligned with product row numbers. Unlike the other builders, this
                    // one does not write item.RNo.
                    rNo += 1;
                    // serialNo restarts at 1 for each product row, so the pair RefRowNo and RNo
                    // identifies one serial entry. Rows A with two serials, B with none and C with
                    // one, plus the trailing row, give the pairs (1,1), (1,2) and (3,1).
                    int serialNo = 0;
                    // RMADataSource must be non-null for each emitted row; an empty one adds no
                    // elements.
                    foreach (RMAData rmaItem in item.RMADataSource)
                    {
                        serialNo += 1;
                        // Each serial counts as one received unit, so ReceivedQty is fixed at 1
                        // and IssuedQty at 0; a row with three serials adds three elements, for a
                        // received quantity of 3 in total.
                        XElement element = new XElement("ProductRMAData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RefRowNo", rNo),
                            new XAttribute("RNo", serialNo),
                            new XAttribute("ProductId", item.Product.Id),
                            new XAttribute("SerialNo", rmaItem.SerialNo),
                            new XAttribute("ReceivedQty", 1),
                            new XAttribute("IssuedQty", 0),
                            new XAttribute("AgainstTransId", 0));

                        rootElem.Add(element);
                    }
                }
            }
            // The root holds one ProductRMAData element per serial entry across all emitted rows,
            // in row order and then serial order.
            return rootElem;
        }
    }
}
