/*
 * Serializes the purchase body rows into an XML tree. Each method walks _bodyDataSource, decides
 * which rows to include, and adds one ProductsData element per chosen row under a single Products
 * root. Each element's attributes mix row values, header-level ids from _headerData, and the
 * class-level _menuItemId and _transId. The three methods differ in how they filter rows and in
 * which attributes take row values rather than fixed zeros or empty strings. Each method also
 * writes its running number into every included row's RNo property, so calling any one of them
 * renumbers the rows that the others share. A new Products element is built and returned on every
 * call.
 */
using System;

using System.Xml.Linq;

namespace PrivoLia
{
    public partial class ProductionFENTAZAPurchaseViewModel
    {

        #region Public Methods

            #region GetProductsDataXElementRowWise
            /// <summary>
            /// Builds the Products element from every body row except the last. The row filter and
            /// the running number work together: rNo counts the rows included so far, and the test
            /// compares it with Count - 1 before incrementing. Rows are included one after another
            /// from the start, so the test fails only at the final row. Example with four rows:
            /// rows one to three get RNo 1, 2 and 3; at the fourth, rNo is 3 and 3 &lt; 3 is false,
            /// so that row is left out. With one row the result is an empty Products element, and
            /// with none the loop does not run.
            /// </summary>
            public XElement GetProductsDataXElementRowWise()
            {
                // Root container handed back to the caller; each included row adds one
                // ProductsData child, in the enumeration order of _bodyDataSource.
                XElement productsData = new XElement("Products");

                // Counts included rows only, so it serves as the 1-based RNo written into both the
                // XML and the row object, and as the counter the last-row test compares against.
                int rNo = 0;

                foreach (ProductionFENTAZAPurchaseBodyData productsRow in _bodyDataSource)
                {
                    // Checked before the increment, so rNo here is the number of rows already
                    // emitted; it reaches Count - 1 only when the current row is the last one.
                    if (rNo < _bodyDataSource.Count -1)
                    {

                        // Incrementing first makes numbering start at 1; the value is then stored
                        // on the row object itself, which keeps it after the call, while the
                        // excluded last row keeps whatever RNo it had before.
                        rNo = rNo + 1;
                        productsRow.RNo= rNo;

                        #region Products Data XML
                        // Most attributes take the same-named row member, but several slots carry
                        // other row data: ProfitCentreId holds ManualBarcode, CostCentreId holds
                        // IsUnique, AreaId holds Brand.Id, BeatId holds Category.Id, RouteId holds
                        // SizeSet.Id, Narration2 holds PartNo2 and Narration3 holds ConsignmentNo.
                        // LocationId, AgentId, TransporterId and BinId come from _headerData, and
                        // MenuItemId and TransId come from the class, so they repeat unchanged on
                        // every row. WarehouseId, the department, division and project ids, and
                        // the customs, type, style and rack fields are fixed zeros or empty
                        // strings. Date1 to Date3 are today's local date as yyyy-MM-dd.
                        XElement xeProductsData = new XElement("ProductsData",
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("RNo", rNo),
                                                    new XAttribute("PendingId",  productsRow.PendingId),
                                                    new XAttribute("ProductId",  productsRow.Product.Id),
                                                    new XAttribute("ContraAccountId",  productsRow.ContraAccount.Id),
                                                    new XAttribute("UnitId",  productsRow.Unit.Id),
                                                    new XAttribute("Qty",  productsRow.Qty),
                                                    new XAttribute("CF",  productsRow.CF),
                                                    new XAttribute("FreeUnitId",  productsRow.FreeUnit.Id),
                                                    new XAttribute("FreeQty",  productsRow.FreeQty),
                                                    new XAttribute("FreeCF",  productsRow.FreeCF),
                                                    new XAttribute("MRP",  productsRow.MRP),
                                                    new XAttribute("MRPAmount",  productsRow.MRPAmount),
                                                    new XAttribute("Rate",  productsRow.Rate),
                                                    new XAttribute("Gross",  productsRow.Gross),
                                                    new XAttribute("DiscRate",  productsRow.DiscRate),
                                                    new XAttribute("Disc",  productsRow.Disc),
                                                    new XAttribute("AddlDiscRate",  productsRow.AddlDiscRate),
                                                    new XAttribute("AddlDisc",  productsRow.AddlDisc),
                                                    new XAttribute("GrossMinusDisc",  productsRow.GrossMinusDisc),
                                                    new XAttribute("AssVal",  productsRow.AssVal),
                                                    new XAttribute("ServiceTaxRate",  productsRow.STRate),
                                                    new XAttribute("ServiceTax",  productsRow.ST),
                                                    new XAttribute("BEDRate",  productsRow.BEDRate),
                                                    new XAttribute("BED",  productsRow.BED),
                                                    new XAttribute("EdCessRate",  productsRow.EdCessRate),
                                                    new XAttribute("EdCess",  productsRow.EdCess),
                                                    new XAttribute("SHEdCessRate",  productsRow.SHEdCessRate),
                                                    new XAttribute("SHEdCess",  productsRow.SHEdCess),
                                                    new XAttribute("CSTRate",  productsRow.CSTRate),
                                                    new XAttribute("CST",  productsRow.CST),
                                                    new XAttribute("VATRate",  productsRow.VATRate),
                                                    new XAttribute("VAT",  productsRow.VAT),
                                                    new XAttribute("Net",  productsRow.Net),
                                                    new XAttribute("LocationId", _headerData.Location.Id),
                                                    new XAttribute("WarehouseId", 0),
                                                    new XAttribute("AgentId",  _headerData.Agent.Id),
                                                    new XAttribute("TransporterId",   _headerData.Transporter.Id),
                                                    new XAttribute("ExecutiveId",  productsRow.Executive.Id),
                                                    new XAttribute("DepartmentId", 0),
                                                    new XAttribute("DivisionId", 0),
                                                    new XAttribute("ProjectId", 0),
                                                    new XAttribute("ProfitCentreId", productsRow.ManualBarcode),
                                                    new XAttribute("CostCentreId", productsRow.IsUnique),                                                   
                                                    new XAttribute("BinId",  _headerData.StorageBin.Id), 
                                                    new XAttribute("AreaId",  productsRow.Brand.Id),
                                                    new XAttribute("BeatId",  productsRow.Category.Id),
                                                    new XAttribute("RouteId", productsRow.SizeSet.Id),  
                                                    new XAttribute("LineInfo",  productsRow.LineInfo),

                                                    new XAttribute("SizeId",  productsRow.Size.Id),
                                                    new XAttribute("DueDate",   productsRow.DueDateAsString),
                                                    new XAttribute("ColorId",  productsRow.Color.Id),
                                                    new XAttribute("Narration1",  productsRow.Narration1),
                                                    new XAttribute("Narration2",  productsRow.PartNo2),
                                                    new XAttribute("Narration3",  productsRow.ConsignmentNo),
                                                    new XAttribute("Narration4",  string.Empty),
                                                    new XAttribute("Narration5",  string.Empty),
                                                    new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("CustomsDutyRate",  0),
                                                    new XAttribute("CustomsDuty",  0),
                                                    new XAttribute("AddlDutyRate",  0),
                                                    new XAttribute("AddlDuty", 0),
                                                    new XAttribute("TypeId", 0),
                                                    new XAttribute("SubTypeId", 0),
                                                    new XAttribute("StyleId", 0),
                                                    new XAttribute("VariantId", 0),
                                                    new XAttribute("MarginRate", 0),
                                                    new XAttribute("SDiscRate", 0),
                                                    new XAttribute("RackId", 0),
                                                    new XAttribute("StyleNo", string.Empty),
                                                    new  XAttribute("UPLUG",  0)
                                                   
                                                    );

                        #endregion Products Data XML

                        //Products XML
                        productsData.Add(xeProductsData);

                    }
                }

                // Reached only if every attribute was built. A null row or header reference, or a
                // null value passed to XAttribute, throws before this point, and the rows already
                // processed keep the RNo values just assigned to them.
                return productsData;

             

            }
            #endregion GetProductsDataXElementRowWise


            #region GetProductsDataXElementRowWiseDPV
            /// <summary>
            /// Builds the Products element only from body rows whose _vendorDataSource has at least
            /// one entry, and skips no last row. Because rNo counts only included rows, numbering
            /// closes the gaps left by skipped rows. For example, with rows A (two vendor entries),
            /// B (none) and C (one), A gets RNo 1 and C gets RNo 2, while B is not emitted and its
            /// RNo stays as it was. The attribute names match GetProductsDataXElementRowWise, but
            /// several of them are sent as fixed values.
            /// </summary>
            public XElement GetProductsDataXElementRowWiseDPV()
            {
                // If no row has vendor entries, the caller receives this Products element with no
                // children.
                XElement productsData = new XElement("Products");

                int rNo = 0;

                foreach (ProductionFENTAZAPurchaseBodyData productsRow in _bodyDataSource)
                {

                    // Reads Count on every row's _vendorDataSource, so that member must be
                    // non-null on every row, including rows that end up skipped. Only the count
                    // matters here; the vendor entries themselves are not written into this XML.
                    if (productsRow._vendorDataSource.Count > 0)
                    {

                        // Numbering depends on the vendor filter, so this builder can give the
                        // same rows different RNo values from those set by the other two builders;
                        // whichever builder runs last decides the RNo left on each row.
                        rNo = rNo + 1;
                        productsRow.RNo = rNo;

                        #region Products Data XML
                        // Differs from the first builder in which row data is sent. FreeUnitId,
                        // FreeQty, FreeCF, AddlDiscRate, AddlDisc, BEDRate and BED are zero even
                        // when the row holds values. ProfitCentreId, CostCentreId, AreaId, BeatId
                        // and RouteId are zero, and Narration2 and Narration3 are empty. FreeUnit,
                        // Brand, Category and SizeSet are not dereferenced, so they may be null
                        // here, but Product, ContraAccount, Unit, Executive, Size and Color may
                        // not. ColorId comes after the dates, which changes only attribute order,
                        // not content.
                        XElement xeProductsData = new XElement("ProductsData",
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("RNo", rNo),
                                                    new XAttribute("PendingId", productsRow.PendingId),
                                                    new XAttribute("ProductId", productsRow.Product.Id),
                                                    new XAttribute("ContraAccountId", productsRow.ContraAccount.Id),
                                                    new XAttribute("UnitId", productsRow.Unit.Id),
                                                    new XAttribute("Qty", productsRow.Qty),
                                                    new XAttribute("CF", productsRow.CF),
                                                    new XAttribute("FreeUnitId", 0),
                                                    new XAttribute("FreeQty", 0),
                                                    new XAttribute("FreeCF", 0),
                                                    new XAttribute("MRP", productsRow.MRP),
                                                    new XAttribute("MRPAmount", productsRow.MRPAmount),
                                                    new XAttribute("Rate", productsRow.Rate),
                                                    new XAttribute("Gross", productsRow.Gross),
                                                    new XAttribute("DiscRate", productsRow.DiscRate),
                                                    new XAttribute("Disc", productsRow.Disc),
                                                    new XAttribute("AddlDiscRate", 0),
                                                    new XAttribute("AddlDisc", 0),
                                                    new XAttribute("GrossMinusDisc", productsRow.GrossMinusDisc),
                                                    new XAttribute("AssVal", productsRow.AssVal),
                                                    new XAttribute("ServiceTaxRate", productsRow.STRate),
                                                    new XAttribute("ServiceTax", productsRow.ST),
                                                    new XAttribute("BEDRate", 0),
                                                    new XAttribute("BED", 0),
                                                    new XAttribute("EdCessRate", productsRow.EdCessRate),
                                                    new XAttribute("EdCess", productsRow.EdCess),
                                                    new XAttribute("SHEdCessRate", productsRow.SHEdCessRate),
                                                    new XAttribute("SHEdCess", productsRow.SHEdCess),
                                                    new XAttribute("CSTRate", productsRow.CSTRate),
                                                    new XAttribute("CST", productsRow.CST),
                                                    new XAttribute("VATRate", productsRow.VATRate),
                                                    new XAttribute("VAT", productsRow.VAT),
                                                    new XAttribute("Net", productsRow.Net),
                                                    new XAttribute("LocationId", _headerData.Location.Id),
                                                    new XAttribute("WarehouseId", 0),
                                                    new XAttribute("AgentId", _headerData.Agent.Id),
                                                    new XAttribute("TransporterId", _headerData.Transporter.Id),
                                                    new XAttribute("ExecutiveId", productsRow.Executive.Id),
                                                    new XAttribute("DepartmentId", 0),
                                                    new XAttribute("DivisionId", 0),
                                                    new XAttribute("ProjectId", 0),
                                                    new XAttribute("ProfitCentreId", 0),
                                                    new XAttribute("CostCentreId", 0),
                                                    new XAttribute("BinId", _headerData.StorageBin.Id),
                                                    new XAttribute("AreaId", 0),
                                                    new XAttribute("BeatId", 0),
                                                    new XAttribute("RouteId", 0),
                                                    new XAttribute("LineInfo", productsRow.LineInfo),

                                                    new XAttribute("SizeId", productsRow.Size.Id),
                                                    new XAttribute("DueDate", productsRow.DueDateAsString),
                                                    new XAttribute("Narration1", productsRow.Narration1),
                                                    new XAttribute("Narration2", string.Empty),
                                                    new XAttribute("Narration3", string.Empty),
                                                    new XAttribute("Narration4", string.Empty),
                                                    new XAttribute("Narration5", string.Empty),
                                                    new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("ColorId", productsRow.Color.Id),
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

                        #endregion Products Data XML

                        //Products XML
                        productsData.Add(xeProductsData);

                    }
                }

                // Returned once every row has been checked. The header ids are read from
                // _headerData for each emitted row, so _headerData and its Location, Agent,
                // Transporter and StorageBin must be set whenever at least one row has vendor
                // entries.
                return productsData;



            }
            #endregion GetProductsDataXElementRowWiseDPV

        #region GetProductsDataXElementRowWiseForPVAMR
        /// <summary>
        /// Builds the Products element with the same last-row exclusion and numbering as
        /// GetProductsDataXElementRowWise, but takes LocationId from each row's TransferedLocation
        /// rather than from the header, so rows in one document can carry different locations. The
        /// other attributes follow the reduced set of GetProductsDataXElementRowWiseDPV:
        /// free-goods, additional-discount, BED and the centre, area, beat and route fields are
        /// sent as zero, and there is no vendor filter.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPVAMR()
        {
            XElement productsData = new XElement("Products");

                        // Starts at zero and grows only when a row is emitted; it is both the RNo
                        // that gets written and the counter the last-row test compares against.
                        int rNo = 0;

                        foreach (ProductionFENTAZAPurchaseBodyData productsRow in _bodyDataSource)
                        {
                            // Same test as the first builder. With three rows, the first two are
                            // emitted with RNo 1 and 2; at the third, rNo is 2, equal to Count -
                            // 1, so that row is left out.
                            if (rNo < _bodyDataSource.Count -1)
                            {

                                // Writes the new number back to the row. This builder and
                                // GetProductsDataXElementRowWise select the same rows in the same
                                // order, so they assign the same RNo values, while the
                                // vendor-filtered builder may not.
                                rNo = rNo + 1;
                                productsRow.RNo= rNo;

                                #region Products Data XML
                                // TransferedLocation must be non-null on every emitted row, while
                                // _headerData.Location is not read by this builder. Agent,
                                // Transporter and StorageBin still come from the header and repeat
                                // on every row. XAttribute does not accept null values, so
                                // LineInfo, DueDateAsString and Narration1 need a value, even if
                                // it is an empty string.
                                XElement xeProductsData = new XElement("ProductsData",
                                                            new XAttribute("MenuItemId", _menuItemId),
                                                            new XAttribute("TransId", _transId),
                                                            new XAttribute("RNo", rNo),
                                                            new XAttribute("PendingId",  productsRow.PendingId),
                                                            new XAttribute("ProductId",  productsRow.Product.Id),
                                                            new XAttribute("ContraAccountId",  productsRow.ContraAccount.Id),
                                                            new XAttribute("UnitId",  productsRow.Unit.Id),
                                                            new XAttribute("Qty",  productsRow.Qty),
                                                            new XAttribute("CF",  productsRow.CF),
                                                            new XAttribute("FreeUnitId",  0),
                                                            new XAttribute("FreeQty", 0),
                                                            new XAttribute("FreeCF",  0),
                                                            new XAttribute("MRP",  productsRow.MRP),
                                                            new XAttribute("MRPAmount",  productsRow.MRPAmount),
                                                            new XAttribute("Rate",  productsRow.Rate),
                                                            new XAttribute("Gross",  productsRow.Gross),
                                                            new XAttribute("DiscRate",  productsRow.DiscRate),
                                                            new XAttribute("Disc",  productsRow.Disc),
                                                            new XAttribute("AddlDiscRate",  0),
                                                            new XAttribute("AddlDisc",  0),
                                                            new XAttribute("GrossMinusDisc",  productsRow.GrossMinusDisc),
                                                            new XAttribute("AssVal",  productsRow.AssVal),
                                                            new XAttribute("ServiceTaxRate",  productsRow.STRate),
                                                            new XAttribute("ServiceTax",  productsRow.ST),
                                                            new XAttribute("BEDRate",  0),
                                                            new XAttribute("BED",  0),
                                                            new XAttribute("EdCessRate",  productsRow.EdCessRate),
                                                            new XAttribute("EdCess",  productsRow.EdCess),
                                                            new XAttribute("SHEdCessRate",  productsRow.SHEdCessRate),
                                                            new XAttribute("SHEdCess",  productsRow.SHEdCess),
                                                            new XAttribute("CSTRate",  productsRow.CSTRate),
                                                            new XAttribute("CST",  productsRow.CST),
                                                            new XAttribute("VATRate",  productsRow.VATRate),
                                                            new XAttribute("VAT",  productsRow.VAT),
                                                            new XAttribute("Net",  productsRow.Net),
                                                            new XAttribute("LocationId", productsRow.TransferedLocation.Id),
                                                            new XAttribute("WarehouseId", 0),
                                                            new XAttribute("AgentId",  _headerData.Agent.Id),
                                                            new XAttribute("TransporterId",   _headerData.Transporter.Id),
                                                            new XAttribute("ExecutiveId",  productsRow.Executive.Id),
                                                            new XAttribute("DepartmentId", 0),
                                                            new XAttribute("DivisionId", 0),
                                                            new XAttribute("ProjectId", 0),
                                                            new XAttribute("ProfitCentreId", 0),
                                                            new XAttribute("CostCentreId", 0),
                                                            new XAttribute("BinId",  _headerData.StorageBin.Id), 
                                                            new XAttribute("AreaId",  0),
                                                            new XAttribute("BeatId",  0),
                                                            new XAttribute("RouteId", 0),  
                                                            new XAttribute("LineInfo",  productsRow.LineInfo),

                                                            new XAttribute("SizeId",  productsRow.Size.Id),
                                                            new XAttribute("DueDate",   productsRow.DueDateAsString),                                                   
                                                            new XAttribute("ColorId",  productsRow.Color.Id),  
                                                            new XAttribute("Narration1",  productsRow.Narration1),
                                                            new XAttribute("Narration2",  string.Empty),
                                                            new XAttribute("Narration3",  string.Empty),
                                                            new XAttribute("Narration4",  string.Empty),
                                                            new XAttribute("Narration5",  string.Empty),
                                                            new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                                            new XAttribute("CustomsDutyRate",  0),
                                                            new XAttribute("CustomsDuty",  0),
                                                            new XAttribute("AddlDutyRate",  0),
                                                            new XAttribute("AddlDuty", 0),
                                                            new XAttribute("TypeId", 0),
                                                            new XAttribute("SubTypeId", 0),
                                                            new XAttribute("StyleId", 0),
                                                            new XAttribute("VariantId", 0),
                                                            new XAttribute("MarginRate", 0),
                                                            new XAttribute("SDiscRate", 0),
                                                            new XAttribute("RackId", 0),
                                                            new XAttribute("StyleNo", string.Empty),
                                                            new  XAttribute("UPLUG",  0)
                                                           
                                                            );

                                #endregion Products Data XML

                                //Products XML
                                productsData.Add(xeProductsData);

                            }
                        }

                        // Holds Count - 1 ProductsData children when there is at least one row,
                        // and none otherwise. Nothing is stored here; the caller decides what to
                        // do with the returned XML.
                        return productsData;



        }
        #endregion GetProductsDataXElementRowWiseForPVAMR

        #endregion Public Methods
    }
}
