/*
 * Turns the view model's grid rows into XML elements, with one child element per row and each
 * value stored as an attribute. Two builders walk _bodyDataSource and produce a "Products" root of
 * "ProductsData" rows: a general layout and a layout for SM barcodes. A third walks
 * _copyVNoDataSource and produces a "CopyVNo" root of "CopyVNoData" rows. Every row carries
 * _menuItemId and _transId, and the product builders also read header values from _headerData.
 * Both product builders renumber the source rows in place by writing RNo, so calling either one
 * changes the collection it serializes.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using TalleTor;

namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {


        /// <summary>
        /// Builds the general product XML, one "ProductsData" element per body row in collection
        /// order. Many attributes take their values from row properties with different names, and
        /// the consumer of this XML depends on that mapping. Each row must have its navigation
        /// objects (Product, SalesAccount, Unit, Scheme, Executive, Brand, Category and the rest)
        /// set, because reading .Id on a null one throws NullReferenceException. An empty source
        /// returns a bare "Products" element with no children.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            // The root element that every row element is added to and that the method returns.
            XElement xeProducts = new XElement("Products");
            // Running 1-based row number, incremented once per row before use, so the first row
            // gets 1.
            int serialNo = 0;

            // Enumerates the body rows directly, so adding or removing rows during the loop would
            // make the enumerator throw.
            foreach (AccountingPOSBodyData bodyData in _bodyDataSource)
            {
                //if blank row drag, do not save
                if (serialNo >= _bodyDataSource.Count) continue;

                // Incremented before anything reads it, so the numbering starts at 1 rather than
                // 0.
                serialNo++;

                // Writes the new number back onto the row so the RefRowNo attribute below, which
                // reads bodyData.RNo, matches the RNo attribute. With three rows, the third row's
                // RNo becomes 3 and both attributes carry 3, whatever number it had before.
                bodyData.RNo = serialNo;

                // Both defaults are overwritten by one branch of the tax-type check below, so the
                // zero never reaches the XML.
                decimal dtemEdRate = 0.0M;
                decimal dtemEdAmt = 0.0M;

                // The tax type decides which pair of row values goes into the EdCessRate and
                // EdCess attributes. The two CVD converter types take Cess and CessRate. Every
                // other type, including an unset one, takes EdCess and EdCessRate.
                if (bodyData.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.SemiConverterCVD)) ||
                        bodyData.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.FullConverterCVD)))
                {
                    // CVD converter rows report the row's cess figures under the EdCess attribute
                    // names.
                    dtemEdRate = bodyData.CessRate;
                    dtemEdAmt = bodyData.Cess;
                }
                else
                {
                    // For non-CVD tax types the education cess figures are passed through
                    // unchanged.
                    dtemEdRate = bodyData.EdCessRate;
                    dtemEdAmt = bodyData.EdCess;
                }

                // Several attributes reuse other row fields. BEDRate and BED come from MinRate and
                // BillDisc, SHEdCessRate and SHEdCess from LevyRate and AddlComm. WarehouseId
                // comes from ByProduct, AgentId from RefProductRNo, TransporterId from Scheme,
                // DepartmentId from FreeQtyGiven converted to int, and ProjectId from SchemeType.
                // AreaId, BeatId and RouteId repeat the brand, category and subcategory ids. Free
                // quantities, DivisionId, the profit and cost centre ids and BatchId are fixed at
                // zero. DueDate, Date2 and Date3 are the local current date as yyyy-MM-dd.
                // XAttribute throws ArgumentNullException on a null value, so string fields such
                // as Barcode and Narration1 must not be null.
                XElement xeProductsData = new XElement("ProductsData",
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("RNo", serialNo),
                                                    new XAttribute("PendingId", bodyData.PendingId),
                                                    new XAttribute("ProductId", bodyData.Product.Id),
                                                    new XAttribute("ContraAccountId", bodyData.SalesAccount.Id),
                                                    new XAttribute("UnitId", bodyData.Unit.Id),
                                                    new XAttribute("CF", bodyData.CF),
                                                    new XAttribute("Qty", bodyData.Qty),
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
                                                    new XAttribute("BEDRate", bodyData.MinRate),//Minimum Rate
                                                    new XAttribute("BED", bodyData.BillDisc),
                                                    new XAttribute("EdCessRate", dtemEdRate),
                                                    new XAttribute("EdCess", dtemEdAmt),
                                                    new XAttribute("SHEdCessRate", bodyData.LevyRate),
                                                    new XAttribute("SHEdCess", bodyData.AddlComm),
                                                    new XAttribute("CSTRate", bodyData.CSTRate),
                                                    new XAttribute("CST", bodyData.CST),
                                                    new XAttribute("VATRate", bodyData.VATRate),
                                                    new XAttribute("VAT", bodyData.VAT),
                                                    new XAttribute("Net", bodyData.Net),
                                                    new XAttribute("LocationId", _headerData.Location.Id),
                                                    new XAttribute("WarehouseId", bodyData.ByProduct.Id),
                                                    new XAttribute("AgentId", bodyData.RefProductRNo),
                                                    new XAttribute("TransporterId", bodyData.Scheme.Id),
                                                    new XAttribute("ExecutiveId", bodyData.Executive.Id),
                                                    new XAttribute("DepartmentId", Convert.ToInt32(bodyData.FreeQtyGiven)),
                                                    new XAttribute("DivisionId", 0),
                                                    new XAttribute("ProjectId", bodyData.SchemeType.Id),
                                                    new XAttribute("ProfitCentreId", 0),
                                                    new XAttribute("CostCentreId", 0),
                                                    new XAttribute("BinId", _headerData.StorageBin.Id),
                                                    new XAttribute("AreaId", bodyData.Brand.Id),
                                                    new XAttribute("BeatId", bodyData.Category.Id),
                                                    new XAttribute("RouteId", bodyData.SubCategory.Id),
                                                    new XAttribute("LineInfo", bodyData.Barcode),
                                                    new XAttribute("Barcode", bodyData.Barcode),
                                                    new XAttribute("BatchId", 0),
                                                    new XAttribute("SizeId", bodyData.Size.Id),
                                                    new XAttribute("ColorId", bodyData.Color.Id),
                                                    new XAttribute("BrandId", bodyData.Brand.Id),
                                                    new XAttribute("CategoryId", bodyData.Category.Id),
                                                    new XAttribute("SubCategoryId", bodyData.SubCategory.Id),
                                                    new XAttribute("RefRowNo", bodyData.RNo),//Auto Increment for In bound references
                                                    new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),//To Send DateTime to DataBase Server.
                                                    new XAttribute("Narration1", bodyData.Narration1),//LineNarration
                                                    new XAttribute("Narration2", bodyData.PartNo2),//Part Number for Automobiles
                                                    new XAttribute("Narration3", bodyData.ConsignmentNo),
                                                    new XAttribute("Narration4", bodyData.Narration4),
                                                    new XAttribute("Narration5", bodyData.Narration5),
                                                    new XAttribute("Date1", bodyData.ExpiryDateAsString),
                                                    new XAttribute("Date2", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("Date3", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("CustomsDutyRate", bodyData.MaxRate),//Maximum Rate
                                                    new XAttribute("CustomsDuty", bodyData.NLC),
                                                    new XAttribute("AddlDutyRate", bodyData.AddlCommissionRate),
                                                    new XAttribute("AddlDuty", bodyData.BillDiscAfterNet),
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

                // Appended in loop order, so the child order matches the RNo sequence.
                xeProducts.Add(xeProductsData);
            }
            // The caller receives the whole tree. The source rows keep the RNo values assigned
            // above.
            return xeProducts;
        }

        /// <summary>
        /// Builds the copy-voucher XML, one "CopyVNoData" element per entry in _copyVNoDataSource.
        /// Unlike the product builders, it numbers rows only in the XML and does not write RNo back
        /// onto the entries. An empty source returns a bare "CopyVNo" element.
        /// </summary>
        public XElement GetCopyVNoDataXElement()
        {
            // Root element that collects one child per copied voucher.
            XElement xeCopyVNos = new XElement("CopyVNo");
            // Running 1-based sequence used only for the RNo attribute.
            int serialNo = 0;

            // No guard here, so every entry in the collection is serialized, including any blank
            // ones.
            foreach (MultipleCopyVNoBodyData bodyData in _copyVNoDataSource)
            {
                // Incremented first, so the first voucher is numbered 1.
                serialNo++;

                // Only four attributes come from the entry. Date comes from VoucherDateAsString,
                // ChitName holds the copied voucher reference, ChitNameId holds the entry's own
                // TransId, and RNo holds the sequence number. The entry's TransId is distinct from
                // the view model's _transId written into the TransId attribute. All other
                // attributes are fixed zero or empty values, so the row keeps the same attribute
                // set as the consumer's layout.
                XElement xeCopyVNo = new XElement("CopyVNoData",
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("Date", bodyData.VoucherDateAsString),
                                                    new XAttribute("BranchId", 0),
                                                    new XAttribute("ChitName", bodyData.CopyVoucher),
                                                    new XAttribute("ChitNo", 0),
                                                    new XAttribute("Raised", 0.0M),
                                                    new XAttribute("RNo", serialNo),
                                                    new XAttribute("MemberName", string.Empty),
                                                    new XAttribute("MemberRec", 0.0M),
                                                    new XAttribute("Remarks", string.Empty),
                                                    new XAttribute("ProcessingFee", 0.0M),
                                                    new XAttribute("ChitNameId", bodyData.TransId),
                                                    new XAttribute("MstId", 0)
                                                );

                // Vouchers are appended in collection order, matching their RNo values.
                xeCopyVNos.Add(xeCopyVNo);
            }
            // Returns the root element, which has no children when there are no copied vouchers.
            return xeCopyVNos;
        }

        /// <summary>
        /// Builds the "Products" XML for SM barcodes. It uses the same element and attribute names
        /// as the general builder, so one consumer can read both, but it maps several fields
        /// differently. PendingId, AgentId, RackId and UPLUG are 0, CF is fixed at 1, and StyleNo
        /// is empty. The BED fields and SHEdCessRate are zero. EdCessRate and EdCess always come
        /// from CessRate and Cess, with no tax-type check. DivisionId comes from the header's
        /// Division, which must therefore be set. LineInfo and Barcode both carry SKUCode.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForSMBarcodes()
        {
            // Same root name as the general builder, so the output has the same shape.
            XElement xeProducts = new XElement("Products");
            // Running 1-based row number shared by the RNo and RefRowNo attributes.
            int serialNo = 0;

            // Walks the same body rows as the general builder, so calling both renumbers the rows
            // twice with the same result.
            foreach (AccountingPOSBodyData bodyData in _bodyDataSource)
            {
                //if blank row drag, do not save
                if (serialNo >= _bodyDataSource.Count) continue;

                // Pre-incremented, so the first row is numbered 1.
                serialNo++;
                // Stored on the row before the element is built, because RefRowNo below reads
                // bodyData.RNo and must equal serialNo.
                bodyData.RNo = serialNo;

                // Narration2 and Narration3 carry EANCode and PLUCode, where the general layout
                // uses PartNo2 and ConsignmentNo. CustomsDutyRate carries SalesRate rather than
                // MaxRate. The type, subtype, style and variant ids appear earlier in the
                // attribute list than in the general builder, which does not matter when
                // attributes are looked up by name. CF is written as 1, so any conversion factor
                // on the row is ignored here.
                XElement xeProductsData = new XElement("ProductsData",
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("RNo", serialNo),
                                                    new XAttribute("PendingId", 0),
                                                    new XAttribute("ProductId", bodyData.Product.Id),
                                                    new XAttribute("ContraAccountId", bodyData.SalesAccount.Id),
                                                    new XAttribute("UnitId", bodyData.Unit.Id),
                                                    new XAttribute("CF", 1),
                                                    new XAttribute("Qty", bodyData.Qty),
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
                                                    new XAttribute("BEDRate", 0.0),
                                                    new XAttribute("BED", 0.0),
                                                    new XAttribute("EdCessRate", bodyData.CessRate),
                                                    new XAttribute("EdCess", bodyData.Cess),
                                                    new XAttribute("SHEdCessRate", 0.0),
                                                    new XAttribute("SHEdCess", bodyData.AddlComm),
                                                    new XAttribute("CSTRate", bodyData.CSTRate),
                                                    new XAttribute("CST", bodyData.CST),
                                                    new XAttribute("VATRate", bodyData.VATRate),
                                                    new XAttribute("VAT", bodyData.VAT),
                                                    new XAttribute("Net", bodyData.Net),
                                                    new XAttribute("LocationId", _headerData.Location.Id),
                                                    new XAttribute("WarehouseId", bodyData.ByProduct.Id),
                                                    new XAttribute("AgentId", 0),
                                                    new XAttribute("TransporterId", bodyData.Scheme.Id),
                                                    new XAttribute("ExecutiveId", bodyData.Executive.Id),
                                                    new XAttribute("DepartmentId", Convert.ToInt32(bodyData.FreeQtyGiven)),
                                                    new XAttribute("DivisionId", _headerData.Division.Id),
                                                    new XAttribute("ProjectId", bodyData.SchemeType.Id),
                                                    new XAttribute("ProfitCentreId", 0),
                                                    new XAttribute("CostCentreId", 0),
                                                    new XAttribute("BinId", _headerData.StorageBin.Id),
                                                    new XAttribute("AreaId", bodyData.Brand.Id),
                                                    new XAttribute("BeatId", bodyData.Category.Id),
                                                    new XAttribute("RouteId", bodyData.SubCategory.Id),
                                                    new XAttribute("LineInfo", bodyData.SKUCode), //SMCustomization
                                                    new XAttribute("Barcode", bodyData.SKUCode),
                                                    new XAttribute("BatchId", 0),
                                                    new XAttribute("SizeId", bodyData.Size.Id),
                                                    new XAttribute("ColorId", bodyData.Color.Id),
                                                    new XAttribute("BrandId", bodyData.Brand.Id),
                                                    new XAttribute("CategoryId", bodyData.Category.Id),
                                                    new XAttribute("SubCategoryId", bodyData.SubCategory.Id),
                                                    new XAttribute("TypeId", bodyData.Type.Id),         //SMCustomization
                                                    new XAttribute("SubTypeId", bodyData.SubType.Id),   //SMCustomization
                                                    new XAttribute("StyleId", bodyData.Style.Id),       //SMCustomization
                                                    new XAttribute("VariantId", bodyData.Variant.Id),   //SMCustomization
                                                    new XAttribute("RefRowNo", bodyData.RNo),//Auto Increment for In bound references
                                                    new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),//To Send DateTime to DataBase Server.
                                                    new XAttribute("Narration1", bodyData.Narration1),//LineNarration
                                                    new XAttribute("Narration2", bodyData.EANCode),
                                                    new XAttribute("Narration3", bodyData.PLUCode),
                                                    new XAttribute("Narration4", bodyData.Narration4),
                                                    new XAttribute("Narration5", bodyData.Narration5),
                                                    new XAttribute("Date1", bodyData.ExpiryDateAsString),
                                                    new XAttribute("Date2", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("Date3", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("CustomsDutyRate", bodyData.SalesRate),
                                                    new XAttribute("CustomsDuty", bodyData.NLC),
                                                    new XAttribute("AddlDutyRate", bodyData.AddlCommissionRate),
                                                    new XAttribute("AddlDuty", bodyData.BillDiscAfterNet),
                                                    new XAttribute("MarginRate", bodyData.MarginPercentage),        //SMCustomization
                                                    new XAttribute("SDiscRate", bodyData.SaleDiscPercentage),        //SMCustomization
                                                    new XAttribute("RackId", 0),                //SMCustomization
                                                    new XAttribute("StyleNo", string.Empty),                //SMCustomization
                                                    new XAttribute("UPLUG", 0)                  //SMCustomization

                                                );

                // Appended in loop order, so the children follow the renumbered RNo sequence.
                xeProducts.Add(xeProductsData);
            }
            // Returns the root element. The source rows keep the RNo values assigned during the
            // loop.
            return xeProducts;
        }
    }
}
