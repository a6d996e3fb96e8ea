/*
 * Turns the rows in _bodyDataSource into an XML fragment: a "Products" root with one
 * "ProductsData" element for each accepted row, each with a fixed set of attributes. Three
 * builders share that shape but differ in which rows they accept, which row properties feed which
 * attribute, and which attributes are forced to zero or empty. Every builder also reads
 * _menuItemId, _transId and _headerData. Each writes its running row number back into each
 * accepted row's RNo, so the rows themselves change and each accepted row's RNo matches its XML
 * element. Numbering restarts at 1 on every call.
 */
using BrivaVio;
using TalleTor;
using System;
using System.Xml.Linq;

namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel
    {
        #region Query

        #region Utilities

        /// <summary>
        /// Builds the product-row XML with the PR set of mappings. A row is emitted only when its
        /// Qty is above zero and fewer than Count - 1 rows have been emitted so far. Emitted rows
        /// get consecutive RNo values starting at 1, and rows passed over keep whatever RNo they
        /// already held. An empty source, or a source of one row, gives an empty "Products"
        /// element.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPR()
        {
            // The root is created before the loop, so it is returned even when no row qualifies.
            XElement productsDataXElements = new XElement("Products");
            // rNo counts emitted rows only. It is both the last RNo handed out and the value
            // tested against Count - 1 below.
            int rNo = 0;
            // Rows are visited in the source's own order, and that order decides the RNo each row
            // receives.
            foreach (var bodyData in _bodyDataSource)
            {
                // The limit compares the number of emitted rows, not the loop position, with Count
                // - 1. With four rows whose Qty are 5, 0, 3, 2: row one emits RNo 1, row two is
                // skipped for its zero Qty, row three emits RNo 2, and row four passes because 2 <
                // 3 and emits RNo 3. With four rows all above zero, rows one to three emit and row
                // four fails 3 < 3, so at most Count - 1 elements appear.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    // Rows with zero or negative Qty are skipped without using up a row number,
                    // which is what lets a later row pass the Count - 1 test above.
                    if (bodyData.Qty > 0)
                    {
                        // Incremented before use so numbering starts at 1, then written to the row
                        // so the row object carries the same number as its XML element.
                        rNo = rNo + 1;
                        bodyData.RNo = rNo;
                        // One pair of values feeds the EdCessRate and EdCess attributes, and the
                        // row's tax type decides which pair.
                        decimal _cess = 0; decimal _cessRate = 0;
                        // When taxTypeId equals the integer value of TaxType.Cess or TaxType.Vat,
                        // the row's CessRate and Cess are used. For any other tax type, its
                        // EdCessRate and EdCess are used. Either way the XML names them EdCessRate
                        // and EdCess, so the attribute names alone do not show which pair was
                        // written.
                        if (bodyData.taxTypeId.Equals(((int)LandevelEnums.TaxType.Cess)) || bodyData.taxTypeId.Equals(((int)LandevelEnums.TaxType.Vat)))
                        {
                            _cessRate = bodyData.CessRate;
                            _cess = bodyData.Cess;
                        }
                        else
                        {
                            _cessRate = bodyData.EdCessRate;
                            _cess = bodyData.EdCess;
                        }
                        // Every nested object read here, such as Product, Unit, FreeUnit, Brand,
                        // Rack or the header's Location and StorageBin, must be non-null or its Id
                        // access throws. XAttribute also rejects a null value, so any
                        // string-valued property passed in must be non-null. Several names carry
                        // other row data: ProfitCentreId holds ManualBarcode, CostCentreId holds
                        // IsUnique, AreaId, BeatId and RouteId hold the brand, category and
                        // subcategory ids, and Narration2 and Narration3 hold PartNo2 and
                        // ConsignmentNo. Date1 is the expiry string, while Date2 and Date3 are
                        // today's local date as yyyy-MM-dd.
                        XElement productsDataXElement = new XElement("ProductsData", new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("RNo", rNo),
                                                    new XAttribute("PendingId", bodyData.AgainstRNo),
                                                    new XAttribute("ProductId", bodyData.Product.Id),
                                                    new XAttribute("ContraAccountId", bodyData.ContraAccount.Id),
                                                    new XAttribute("UnitId", bodyData.Unit.Id),
                                                    new XAttribute("Qty", bodyData.Qty),
                                                    new XAttribute("CF", bodyData.CF),
                                                    new XAttribute("FreeUnitId", bodyData.FreeUnit.Id),
                                                    new XAttribute("FreeQty", bodyData.FreeQty),
                                                    new XAttribute("FreeCF", bodyData.FreeCF),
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
                                                    new XAttribute("BEDRate", bodyData.BEDRate),
                                                    new XAttribute("BED", bodyData.BED),
                                                    new XAttribute("EdCessRate", _cessRate),
                                                    new XAttribute("EdCess", _cess),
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
                                                    new XAttribute("DivisionId", 0),
                                                    new XAttribute("ProjectId", 0),
                                                    new XAttribute("ProfitCentreId", bodyData.ManualBarcode),
                                                    new XAttribute("CostCentreId", bodyData.IsUnique),
                                                    new XAttribute("BinId", _headerData.StorageBin.Id),
                                                    new XAttribute("AreaId", bodyData.Brand.Id),
                                                    new XAttribute("BeatId", bodyData.Category.Id),
                                                    new XAttribute("RouteId", bodyData.SubCategory.Id),
                                                    new XAttribute("LineInfo", bodyData.LineInfo),
                                                    new XAttribute("SizeId", bodyData.Size.Id),
                                                    new XAttribute("DueDate", bodyData.DueDateAsString),
                                                    new XAttribute("ColorId", bodyData.Color.Id),
                                                    new XAttribute("Narration1", bodyData.Narration1),
                                                    new XAttribute("Narration2", bodyData.PartNo2),
                                                    new XAttribute("Narration3", bodyData.ConsignmentNo),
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
                                                    new XAttribute("SubTypeId", bodyData.SubType.Id),
                                                    new XAttribute("StyleId", bodyData.Style.Id),
                                                    new XAttribute("VariantId", bodyData.Variant.Id),
                                                    new XAttribute("MarginRate", bodyData.MarginPercentage),
                                                    new XAttribute("SDiscRate", bodyData.SaleDiscPercentage),
                                                    new XAttribute("RackId", bodyData.Rack.Id),
                                                    new XAttribute("StyleNo", bodyData.StyleNo),
                                                    new XAttribute("UPLUG", bodyData.UPLUG)
                                                );
                        // If any attribute read above throws, the exception leaves the method and
                        // no XML is returned. The RNo values already written to rows, including
                        // the failing row's, stay changed.
                        productsDataXElements.Add(productsDataXElement);
                    }
                }
            }
            // Callers always get an element, possibly with no children, never null.
            return productsDataXElements;
        }
        /// <summary>
        /// Builds the product-row XML for DPV. The only filter is that the row's _vendorDataSource
        /// has at least one entry. There is no Qty test and no Count - 1 limit, so the last row can
        /// be emitted, and a row with zero Qty is kept if it has vendor entries. _vendorDataSource
        /// must be non-null on every row, or reading its Count throws.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseDPV()
        {
            XElement productsDataXElements = new XElement("Products");
            // As in the PR builder, rNo counts emitted rows and becomes each emitted row's RNo.
            int rNo = 0;
            foreach (var bodyData in _bodyDataSource)
            {
                // With three rows whose vendor lists hold 2, 0 and 1 entries, rows one and three
                // are emitted as RNo 1 and RNo 2. Row two is left out and keeps its earlier RNo.
                if (bodyData._vendorDataSource.Count > 0)
                {
                    // Incremented before use so the first emitted row is 1, and stored on the row
                    // so row and element agree.
                    rNo = rNo + 1;
                    bodyData.RNo = rNo;
                    // PendingId comes from the row's PendingId, not AgainstRNo as in the PR
                    // builder. The EdCess pair is read straight from EdCessRate and EdCess, with
                    // no tax-type choice. Free-goods, additional-discount and BED values are 0, as
                    // are the department-to-route ids, type, style, variant, margin and rack
                    // values. Only Narration1 comes from the row, and Date1, Date2 and Date3 are
                    // all today's local date as yyyy-MM-dd. ColorId follows the dates here rather
                    // than DueDate, which changes nothing because XML attribute order carries no
                    // meaning.
                    XElement productsDataXElement = new XElement("ProductsData", new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", rNo),
                                                new XAttribute("PendingId", bodyData.PendingId),
                                                new XAttribute("ProductId", bodyData.Product.Id),
                                                new XAttribute("ContraAccountId", bodyData.ContraAccount.Id),
                                                new XAttribute("UnitId", bodyData.Unit.Id),
                                                new XAttribute("Qty", bodyData.Qty),
                                                new XAttribute("CF", bodyData.CF),
                                                new XAttribute("FreeUnitId", 0),
                                                new XAttribute("FreeQty", 0),
                                                new XAttribute("FreeCF", 0),
                                                new XAttribute("MRP", bodyData.MRP),
                                                new XAttribute("MRPAmount", bodyData.MRPAmount),
                                                new XAttribute("Rate", bodyData.Rate),
                                                new XAttribute("Gross", bodyData.Gross),
                                                new XAttribute("DiscRate", bodyData.DiscRate),
                                                new XAttribute("Disc", bodyData.Disc),
                                                new XAttribute("AddlDiscRate", 0),
                                                new XAttribute("AddlDisc", 0),
                                                new XAttribute("GrossMinusDisc", bodyData.GrossMinusDisc),
                                                new XAttribute("AssVal", bodyData.AssVal),
                                                new XAttribute("ServiceTaxRate", bodyData.STRate),
                                                new XAttribute("ServiceTax", bodyData.ST),
                                                new XAttribute("BEDRate", 0),
                                                new XAttribute("BED", 0),
                                                new XAttribute("EdCessRate", bodyData.EdCessRate),
                                                new XAttribute("EdCess", bodyData.EdCess),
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
                                                new XAttribute("DivisionId", 0),
                                                new XAttribute("ProjectId", 0),
                                                new XAttribute("ProfitCentreId", 0),
                                                new XAttribute("CostCentreId", 0),
                                                new XAttribute("BinId", _headerData.StorageBin.Id),
                                                new XAttribute("AreaId", 0),
                                                new XAttribute("BeatId", 0),
                                                new XAttribute("RouteId", 0),
                                                new XAttribute("LineInfo", bodyData.LineInfo),
                                                new XAttribute("SizeId", bodyData.Size.Id),
                                                new XAttribute("DueDate", bodyData.DueDateAsString),
                                                new XAttribute("Narration1", bodyData.Narration1),
                                                new XAttribute("Narration2", string.Empty),
                                                new XAttribute("Narration3", string.Empty),
                                                new XAttribute("Narration4", string.Empty),
                                                new XAttribute("Narration5", string.Empty),
                                                new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("ColorId", bodyData.Color.Id),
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
                    // Appended in loop order, so children appear in the same order as their RNo
                    // values.
                    productsDataXElements.Add(productsDataXElement);
                }
            }
            // Returns the root even when no row had vendor entries.
            return productsDataXElements;
        }
        /// <summary>
        /// Builds the product-row XML for PVAMR. Unlike the PR builder there is no Qty filter, so
        /// every visited row advances rNo. When there is at least one row, the Count - 1 test emits
        /// exactly the first Count - 1 rows. With three rows, rows one and two emit as RNo 1 and 2,
        /// and row three fails 2 &lt; 2. An empty source or a single row gives an empty "Products"
        /// element.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPVAMR()
        {
            XElement productsDataXElements = new XElement("Products");
            int rNo = 0;
            foreach (var bodyData in _bodyDataSource)
            {
                // Because rNo here equals the number of rows already seen, this test leaves out
                // only the final row, whatever its contents.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    // Every row before the last is numbered 1, 2, 3 and so on, and the final row's
                    // RNo is left unchanged.
                    rNo = rNo + 1;
                    bodyData.RNo = rNo;
                    // The same choice of cess pair as in the PR builder, made for each row.
                    decimal _cess = 0; decimal _cessRate = 0;
                    // Cess and Vat tax types send CessRate and Cess, and any other type sends
                    // EdCessRate and EdCess, both under the EdCess attribute names.
                    if (bodyData.taxTypeId.Equals(((int)LandevelEnums.TaxType.Cess)) || bodyData.taxTypeId.Equals(((int)LandevelEnums.TaxType.Vat)))
                    {
                        _cessRate = bodyData.CessRate;
                        _cess = bodyData.Cess;
                    }
                    else
                    {
                        _cessRate = bodyData.EdCessRate;
                        _cess = bodyData.EdCess;
                    }
                    // LocationId comes from each row's TransferedLocation rather than the header's
                    // Location. Rows in one fragment can therefore name different locations, and
                    // every row needs a non-null TransferedLocation. AddlDutyRate carries the
                    // row's PAVPQty while AddlDuty stays 0. Narration4 and Narration5 come from
                    // the row, Narration2 and Narration3 are empty, and all three dates are
                    // today's local date. PendingId is the row's PendingId, as in the DPV builder,
                    // and agent, transporter and bin still come from the header.
                    XElement productsDataXElement = new XElement("ProductsData", new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", rNo),
                                                new XAttribute("PendingId", bodyData.PendingId),
                                                new XAttribute("ProductId", bodyData.Product.Id),
                                                new XAttribute("ContraAccountId", bodyData.ContraAccount.Id),
                                                new XAttribute("UnitId", bodyData.Unit.Id),
                                                new XAttribute("Qty", bodyData.Qty),
                                                new XAttribute("CF", bodyData.CF),
                                                new XAttribute("FreeUnitId", 0),
                                                new XAttribute("FreeQty", 0),
                                                new XAttribute("FreeCF", 0),
                                                new XAttribute("MRP", bodyData.MRP),
                                                new XAttribute("MRPAmount", bodyData.MRPAmount),
                                                new XAttribute("Rate", bodyData.Rate),
                                                new XAttribute("Gross", bodyData.Gross),
                                                new XAttribute("DiscRate", bodyData.DiscRate),
                                                new XAttribute("Disc", bodyData.Disc),
                                                new XAttribute("AddlDiscRate", 0),
                                                new XAttribute("AddlDisc", 0),
                                                new XAttribute("GrossMinusDisc", bodyData.GrossMinusDisc),
                                                new XAttribute("AssVal", bodyData.AssVal),
                                                new XAttribute("ServiceTaxRate", bodyData.STRate),
                                                new XAttribute("ServiceTax", bodyData.ST),
                                                new XAttribute("BEDRate", 0),
                                                new XAttribute("BED", 0),
                                                new XAttribute("EdCessRate", _cessRate),
                                                new XAttribute("EdCess", _cess),
                                                new XAttribute("SHEdCessRate", bodyData.SHEdCessRate),
                                                new XAttribute("SHEdCess", bodyData.SHEdCess),
                                                new XAttribute("CSTRate", bodyData.CSTRate),
                                                new XAttribute("CST", bodyData.CST),
                                                new XAttribute("VATRate", bodyData.VATRate),
                                                new XAttribute("VAT", bodyData.VAT),
                                                new XAttribute("Net", bodyData.Net),
                                                new XAttribute("LocationId", bodyData.TransferedLocation.Id),
                                                new XAttribute("WarehouseId", 0),
                                                new XAttribute("AgentId", _headerData.Agent.Id),
                                                new XAttribute("TransporterId", _headerData.Transporter.Id),
                                                new XAttribute("ExecutiveId", bodyData.Executive.Id),
                                                new XAttribute("DepartmentId", 0),
                                                new XAttribute("DivisionId", 0),
                                                new XAttribute("ProjectId", 0),
                                                new XAttribute("ProfitCentreId", 0),
                                                new XAttribute("CostCentreId", 0),
                                                new XAttribute("BinId", _headerData.StorageBin.Id),
                                                new XAttribute("AreaId", 0),
                                                new XAttribute("BeatId", 0),
                                                new XAttribute("RouteId", 0),
                                                new XAttribute("LineInfo", bodyData.LineInfo),
                                                new XAttribute("SizeId", bodyData.Size.Id),
                                                new XAttribute("DueDate", bodyData.DueDateAsString),
                                                new XAttribute("ColorId", bodyData.Color.Id),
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
                                                new XAttribute("AddlDutyRate", bodyData.PAVPQty),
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
                    // Only fully built elements are added, so a failing row adds nothing, though
                    // its RNo was already updated above.
                    productsDataXElements.Add(productsDataXElement);
                }
            }
            // The fragment holds at most Count - 1 children, numbered from 1 without gaps.
            return productsDataXElements;
        }

        #endregion

        #endregion
    }
}
