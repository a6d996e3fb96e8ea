/*
 * Builds XML payloads for one transaction from the view model's row collections, with one child
 * element per source row under a named root, each stamped with _menuItemId and _transId. Both
 * Products builders walk _bodyDataSource in list order, number the rows from 1 and write that
 * number back into each row's RNo before reading it again for RefRowNo, so calling either one
 * renumbers the source rows. The barcode variant writes fixed zeros or header values into many
 * columns and uses SKU, EAN and PLU codes where the first builder uses barcode and narration
 * fields. The CopyVNo builder numbers its rows separately and changes nothing in its source.
 * Attributes are matched by attribute name, not property name; for example WarehouseId takes
 * ByProduct.Id and AgentId takes RefProductRNo.
 */
using System.Xml.Linq;
using System;
using TalleTor;

namespace PrivoLia
{
    public partial class AccountingPOSViewModelNew
    {
        /// <summary>
        /// Returns a Products element holding one ProductsData child per row of _bodyDataSource, in
        /// list order, with per-row amounts and tax values and transaction-wide values taken from
        /// _menuItemId, _transId and _headerData.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement xElement = new XElement("Products");

            // Despite its name this is a running row counter: it starts at 0, so the first row
            // becomes row 1 and the third row becomes row 3.
            int numberOfTaxTypes = 0;
            for (int i = 0; i < _bodyDataSource.Count; i++)
            {
                // The counter goes up once per pass and starts at 0, so here it equals i, which is
                // always below Count; the branch runs for every row and no row is skipped.
                if (numberOfTaxTypes < _bodyDataSource.Count)
                {
                    numberOfTaxTypes += 1;
                    // The row number is written back into the source row, and the RefRowNo
                    // attribute below reads it again, so RNo and RefRowNo match in each element;
                    // the earlier RNo values in the list are overwritten.
                    _bodyDataSource[i].RNo = numberOfTaxTypes;
                    decimal cess = 0;
                    decimal cessRate = 0;

                    // Rows whose taxTypeId is Regular or SEZ supply CessRate and Cess; every other
                    // tax type supplies EdCessRate and EdCess instead. Either pair ends up in the
                    // same EdCessRate and EdCess attributes.
                    if (_bodyDataSource[i].taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.Regular)) || _bodyDataSource[i].taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.SEZ)))
                    {
                        cessRate = _bodyDataSource[i].CessRate; cess = _bodyDataSource[i].Cess;
                    }
                    else
                    {
                        cessRate = _bodyDataSource[i].EdCessRate; cess = _bodyDataSource[i].EdCess;
                    }
                   
                    // MenuItemId, TransId, LocationId and BinId hold the same value on every row.
                    // DueDate, Date2 and Date3 use the local date at call time as yyyy-MM-dd. Each
                    // nested .Id read dereferences a property, so a null Product, Unit, Scheme or
                    // similar throws NullReferenceException, and no element is returned for any
                    // row.
                    XElement xe = new XElement("ProductsData", new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", numberOfTaxTypes),
                        new XAttribute("PendingId", _bodyDataSource[i].PendingId),
                        new XAttribute("ProductId", _bodyDataSource[i].Product.Id),
                        new XAttribute("ContraAccountId", _bodyDataSource[i].SalesAccount.Id),
                        new XAttribute("UnitId", _bodyDataSource[i].Unit.Id),
                        new XAttribute("CF", _bodyDataSource[i].CF),
                        new XAttribute("Qty", _bodyDataSource[i].Qty),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("MRP", _bodyDataSource[i].MRP),
                        new XAttribute("MRPAmount", _bodyDataSource[i].MRPAmount),
                        new XAttribute("Rate", _bodyDataSource[i].Rate),
                        new XAttribute("Gross", _bodyDataSource[i].Gross),
                        new XAttribute("DiscRate", _bodyDataSource[i].DiscRate),
                        new XAttribute("Disc", _bodyDataSource[i].Disc),
                        new XAttribute("AddlDiscRate", _bodyDataSource[i].AddlDiscRate),
                        new XAttribute("AddlDisc", _bodyDataSource[i].AddlDisc),
                        new XAttribute("GrossMinusDisc", _bodyDataSource[i].GrossMinusDisc),
                        new XAttribute("AssVal", _bodyDataSource[i].AssVal),
                        new XAttribute("ServiceTaxRate", _bodyDataSource[i].STRate),
                        new XAttribute("ServiceTax", _bodyDataSource[i].ST),
                        new XAttribute("BEDRate", _bodyDataSource[i].MinRate),
                        new XAttribute("BED", _bodyDataSource[i].BillDisc),
                        new XAttribute("EdCessRate", cessRate),
                        new XAttribute("EdCess", cess),
                        new XAttribute("SHEdCessRate", 0),
                        new XAttribute("SHEdCess", _bodyDataSource[i].AddlComm),
                        new XAttribute("CSTRate", _bodyDataSource[i].CSTRate),
                        new XAttribute("CST", _bodyDataSource[i].CST),
                        new XAttribute("VATRate", _bodyDataSource[i].VATRate),
                        new XAttribute("VAT", _bodyDataSource[i].VAT),
                        new XAttribute("Net", _bodyDataSource[i].Net),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", _bodyDataSource[i].ByProduct.Id),
                        new XAttribute("AgentId", _bodyDataSource[i].RefProductRNo),
                        new XAttribute("TransporterId", _bodyDataSource[i].Scheme.Id),
                        new XAttribute("ExecutiveId", _bodyDataSource[i].Executive.Id),
                        new XAttribute("DepartmentId", Convert.ToInt32(_bodyDataSource[i].FreeQtyGiven)),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", _bodyDataSource[i].SchemeType.Id),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", _bodyDataSource[i].Brand.Id),
                        new XAttribute("BeatId", _bodyDataSource[i].Category.Id),
                        new XAttribute("RouteId", _bodyDataSource[i].SubCategory.Id),
                        new XAttribute("LineInfo", _bodyDataSource[i].Barcode),
                        new XAttribute("Barcode", _bodyDataSource[i].Barcode),
                        new XAttribute("BatchId", 0),
                        new XAttribute("SizeId", _bodyDataSource[i].Size.Id),
                        new XAttribute("ColorId", _bodyDataSource[i].Color.Id),
                        new XAttribute("BrandId", _bodyDataSource[i].Brand.Id),
                        new XAttribute("CategoryId", _bodyDataSource[i].Category.Id),
                        new XAttribute("SubCategoryId", _bodyDataSource[i].SubCategory.Id),
                        new XAttribute("RefRowNo", _bodyDataSource[i].RNo),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Narration1", _bodyDataSource[i].Narration1),
                        new XAttribute("Narration2", _bodyDataSource[i].PartNo2),
                        new XAttribute("Narration3", _bodyDataSource[i].ConsignmentNo),
                        new XAttribute("Narration4", _bodyDataSource[i].Narration4),
                        new XAttribute("Narration5", _bodyDataSource[i].Narration5),
                        new XAttribute("Date1", _bodyDataSource[i].ExpiryDateAsString),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", _bodyDataSource[i].MaxRate),
                        new XAttribute("CustomsDuty", _bodyDataSource[i].NLC),
                        new XAttribute("AddlDutyRate", _bodyDataSource[i].AddlCommissionRate),
                        new XAttribute("AddlDuty", _bodyDataSource[i].BillDiscAfterNet),
                        new XAttribute("TypeId", _bodyDataSource[i].Type.Id),
                        new XAttribute("SubTypeId", _bodyDataSource[i].SubType.Id),
                        new XAttribute("StyleId", _bodyDataSource[i].Style.Id),
                        new XAttribute("VariantId", _bodyDataSource[i].Variant.Id),
                        new XAttribute("MarginRate", _bodyDataSource[i].MarginPercentage),
                        new XAttribute("SDiscRate", _bodyDataSource[i].SaleDiscPercentage),
                        new XAttribute("RackId", _bodyDataSource[i].Rack.Id),
                        new XAttribute("StyleNo", _bodyDataSource[i].StyleNo),
                        new XAttribute("UPLUG", _bodyDataSource[i].UPLUG)
                        );
                    // Children are appended in loop order, so the XML order matches the list order
                    // and the RNo sequence.
                    xElement.Add(xe);
                }
            }
            // An empty _bodyDataSource yields an empty Products element rather than null.
            return xElement;
        }

        /// <summary>
        /// Returns a CopyVNo element with one CopyVNoData child per entry of _copyVNoDataSource.
        /// Only the date, the copy voucher text and the item's TransId vary by row; the other
        /// columns are constants or the view model's menu and transaction ids.
        /// </summary>
        public XElement GetCopyVNoDataXElement()
        {
            XElement xElement = new XElement("CopyVNo");
            // This counter is local, and unlike the Products builders it is not written back to
            // the items, so calling this method leaves _copyVNoDataSource unchanged.
            int rno = 0;

            foreach (var item in _copyVNoDataSource)
            {
                rno += 1;
                // ChitName carries item.CopyVoucher and ChitNameId carries item.TransId, which is
                // the copied voucher's id and is separate from the _transId in TransId. The 0.00
                // literals are doubles, and XAttribute writes them as "0".
                XElement xe = new XElement("CopyVNoData", new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Date", item.VoucherDateAsString),
                    new XAttribute("BranchId", 0),   
                    new XAttribute("ChitName", item.CopyVoucher),
                    new XAttribute("ChitNo", 0),
                    new XAttribute("Raised", 0.00),
                    new XAttribute("RNo", rno),
                    new XAttribute("MemberName", string.Empty),
                    new XAttribute("MemberRec", 0.00),
                    new XAttribute("Remarks", string.Empty),
                    new XAttribute("ProcessingFee", 0.00),
                    new XAttribute("ChitNameId", item.TransId),
                    new XAttribute("MstId", 0)
                    );
                // Appended in enumeration order, so RNo runs 1, 2, 3 across the children.
                xElement.Add(xe);
            }
            // With no copy vouchers the result is an empty CopyVNo element.
            return xElement;
        }

        /// <summary>
        /// Returns a Products element shaped like the one from GetProductsDataXElementRowWise, with
        /// the same child name and mostly the same attributes, but filled for SKU-coded rows.
        /// Several columns are fixed values or come from the header instead of the row.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForSMBarcodes()
        {
            XElement xElement = new XElement("Products");
            // Plays the same role as the counter in the first builder: it starts at 0 and gives
            // the first row RNo 1.
            int rno = 0;


            for (int i = 0; i < _bodyDataSource.Count; i++)
            {
                // As in the first builder, rno equals i at this point, so every row passes the
                // check.
                if (rno < _bodyDataSource.Count)
                {
                    rno += 1;
                    // This overwrites the row's RNo before RefRowNo reads it, so calling this
                    // method and then the other one numbers rows the same way and does not shift
                    // them.
                    _bodyDataSource[i].RNo = rno;

                    // Unlike the first builder, PendingId is 0, CF is 1, and BED, WarehouseId,
                    // AgentId, DepartmentId and RackId are 0. StyleNo is empty and UPLUG is 0.
                    // EdCess always comes from CessRate and Cess whatever the tax type. DivisionId
                    // comes from the header. LineInfo and Barcode both carry SKUCode, Narration2
                    // and Narration3 carry the EAN and PLU codes, and CustomsDutyRate takes
                    // SalesRate. TypeId through VariantId come before RefRowNo here, which only
                    // changes attribute order.
                    XElement xe = new XElement("ProductsData", new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rno),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", _bodyDataSource[i].Product.Id),
                        new XAttribute("ContraAccountId", _bodyDataSource[i].SalesAccount.Id),
                        new XAttribute("UnitId", _bodyDataSource[i].Unit.Id),
                        new XAttribute("CF", 1),
                        new XAttribute("Qty", _bodyDataSource[i].Qty),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("MRP", _bodyDataSource[i].MRP),
                        new XAttribute("MRPAmount", _bodyDataSource[i].MRPAmount),
                        new XAttribute("Rate", _bodyDataSource[i].Rate),
                        new XAttribute("Gross", _bodyDataSource[i].Gross),
                        new XAttribute("DiscRate", _bodyDataSource[i].DiscRate),
                        new XAttribute("Disc", _bodyDataSource[i].Disc),
                        new XAttribute("AddlDiscRate", _bodyDataSource[i].AddlDiscRate),
                        new XAttribute("AddlDisc", _bodyDataSource[i].AddlDisc),
                        new XAttribute("GrossMinusDisc", _bodyDataSource[i].GrossMinusDisc),
                        new XAttribute("AssVal", _bodyDataSource[i].AssVal),
                        new XAttribute("ServiceTaxRate", _bodyDataSource[i].STRate),
                        new XAttribute("ServiceTax", _bodyDataSource[i].ST),
                        new XAttribute("BEDRate", 0.00),
                        new XAttribute("BED", 0.00),
                        new XAttribute("EdCessRate", _bodyDataSource[i].CessRate),
                        new XAttribute("EdCess", _bodyDataSource[i].Cess),
                        new XAttribute("SHEdCessRate", 0.00),
                        new XAttribute("SHEdCess", _bodyDataSource[i].AddlComm),
                        new XAttribute("CSTRate", _bodyDataSource[i].CSTRate),
                        new XAttribute("CST", _bodyDataSource[i].CST),
                        new XAttribute("VATRate", _bodyDataSource[i].VATRate),
                        new XAttribute("VAT", _bodyDataSource[i].VAT),
                        new XAttribute("Net", _bodyDataSource[i].Net),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", 0),
                        new XAttribute("TransporterId", _bodyDataSource[i].Scheme.Id),
                        new XAttribute("ExecutiveId", _bodyDataSource[i].Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", _headerData.Division.Id),
                        new XAttribute("ProjectId", _bodyDataSource[i].SchemeType.Id),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", _bodyDataSource[i].Brand.Id),
                        new XAttribute("BeatId", _bodyDataSource[i].Category.Id),
                        new XAttribute("RouteId", _bodyDataSource[i].SubCategory.Id),
                        new XAttribute("LineInfo", _bodyDataSource[i].SKUCode),
                        new XAttribute("Barcode", _bodyDataSource[i].SKUCode),
                        new XAttribute("BatchId", 0),
                        new XAttribute("SizeId", _bodyDataSource[i].Size.Id),
                        new XAttribute("ColorId", _bodyDataSource[i].Color.Id),
                        new XAttribute("BrandId", _bodyDataSource[i].Brand.Id),
                        new XAttribute("CategoryId", _bodyDataSource[i].Category.Id),
                        new XAttribute("SubCategoryId", _bodyDataSource[i].SubCategory.Id),
                        new XAttribute("TypeId", _bodyDataSource[i].Type.Id),
                        new XAttribute("SubTypeId", _bodyDataSource[i].SubType.Id),
                        new XAttribute("StyleId", _bodyDataSource[i].Style.Id),
                        new XAttribute("VariantId", _bodyDataSource[i].Variant.Id),
                        new XAttribute("RefRowNo", _bodyDataSource[i].RNo),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Narration1", _bodyDataSource[i].Narration1),
                        new XAttribute("Narration2", _bodyDataSource[i].EANCode),
                        new XAttribute("Narration3", _bodyDataSource[i].PLUCode),
                        new XAttribute("Narration4", _bodyDataSource[i].Narration4),
                        new XAttribute("Narration5", _bodyDataSource[i].Narration5),
                        new XAttribute("Date1", _bodyDataSource[i].ExpiryDateAsString),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", _bodyDataSource[i].SalesRate),
                        new XAttribute("CustomsDuty", _bodyDataSource[i].NLC),
                        new XAttribute("AddlDutyRate", _bodyDataSource[i].AddlCommissionRate),
                        new XAttribute("AddlDuty", _bodyDataSource[i].BillDiscAfterNet),
                        new XAttribute("MarginRate", _bodyDataSource[i].MarginPercentage),
                        new XAttribute("SDiscRate", _bodyDataSource[i].SaleDiscPercentage),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("UPLUG", 0)
                        );
                    // Appended in list order, so the element order matches the renumbered rows.
                    xElement.Add(xe);
                }
            }
            // An empty _bodyDataSource gives an empty Products element; the method reads only the
            // rows in _bodyDataSource and _headerData.
            return xElement;
        }
    }
}
