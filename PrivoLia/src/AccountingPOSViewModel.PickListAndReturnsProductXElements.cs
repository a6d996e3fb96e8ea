/*
 * Turns point-of-sale body rows into an XML "Products" element with one "ProductsData" child per
 * row, for three flows: a pick list built from _bodyDataSource, an import built from a list the
 * caller passes in, and POS returns built from _bodyDataSource with only the rows whose Qty is
 * above zero. Each method renumbers its rows from 1 and writes that number back into item.RNo
 * before building the row's element, so calling one changes the row objects as well as returning
 * XML. All three read shared state from the partial class: _menuItemId, _transId, and the Location
 * and StorageBin of _headerData. Several attributes carry item values under other names, such as
 * AgentId taking RefProductRNo and ProjectId taking SchemeType.Id, so whatever reads this XML must
 * use the same mapping.
 */
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;


namespace PrivoLia
{
    /// <summary>
    /// Common ViewModel for All Accounting - POS Window
    /// </summary>
    public partial class AccountingPOSViewModel
    {
        /// <summary>
        /// Builds the pick-list XML from every row of _bodyDataSource in list order. It takes unit,
        /// CF and quantity from the row as entered. It fixes FreeCF, FreeQty, the additional
        /// discounts, most excise and service tax fields, WarehouseId and BatchId at zero. For
        /// example, three rows give three ProductsData elements with RNo 1, 2 and 3, and afterwards
        /// the rows' own RNo values are also 1, 2 and 3.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseforPickList()
        {
            // rNo goes into the RNo attribute and rNoIncremental goes into item.RNo; both start at
            // zero and go up together, so they always hold the same value.
            int rNo = 0;
            int rNoIncremental = 0;
            // The root element is created even when nothing is added, so an empty source still
            // returns an empty Products element rather than null.
            XElement productsDataXElement = new XElement("Products");
            foreach (var item in _bodyDataSource)
            {
                // rNo goes up by one per item and starts at zero, so here it is at most Count
                // minus one and the test holds for every item; no row is skipped.
                if (rNo < _bodyDataSource.Count)
                {
                    rNo = rNo + 1; rNoIncremental = rNoIncremental + 1;
                    // The new row number replaces whatever RNo the row held before. The RefRowNo
                    // attribute below reads item.RNo, so in this method it always equals RNo.
                    item.RNo = rNoIncremental;
                    //Query productsData             
                    XElement productsDataElement = new XElement("ProductsData",
                           new XAttribute("MenuItemId", _menuItemId),
                           new XAttribute("TransId", _transId),
                           new XAttribute("RNo", rNo),
                           new XAttribute("PendingId", 0),
                           new XAttribute("ProductId", item.Product.Id),
                           new XAttribute("ContraAccountId", item.SalesAccount.Id),
                           new XAttribute("UnitId", item.Unit.Id),
                           new XAttribute("CF", item.CF),
                           new XAttribute("Qty", item.Qty),
                           new XAttribute("FreeUnitId", item.Currency.Id),
                           new XAttribute("FreeCF", 0),
                           new XAttribute("FreeQty", 0),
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
                           new XAttribute("ServiceTaxRate", 0.00),
                           new XAttribute("ServiceTax", 0.00),
                           new XAttribute("BEDRate", item.ExchangeRate),
                           new XAttribute("BED", 0.00),
                           new XAttribute("EdCessRate", 0.00),
                           new XAttribute("EdCess", 0.00),
                           new XAttribute("SHEdCessRate", 0.00),
                           new XAttribute("SHEdCess", 0.00),
                           new XAttribute("CSTRate", item.CSTRate),
                           new XAttribute("CST", item.CST),
                           new XAttribute("VATRate", item.VATRate),
                           new XAttribute("VAT", item.VAT),
                           new XAttribute("Net", item.Net),
                           new XAttribute("LocationId", _headerData.Location.Id),
                           new XAttribute("WarehouseId", 0),
                           new XAttribute("AgentId", item.RefProductRNo),
                           new XAttribute("TransporterId", item.Scheme.Id),
                           new XAttribute("ExecutiveId", item.Executive.Id),
                           new XAttribute("DepartmentId", 0),
                           new XAttribute("DivisionId", 0),
                           new XAttribute("ProjectId", item.SchemeType.Id),
                           new XAttribute("ProfitCentreId", 0),
                           new XAttribute("CostCentreId", 0),
                           new XAttribute("BinId", _headerData.StorageBin.Id),
                           new XAttribute("AreaId", item.Brand.Id),
                           new XAttribute("BeatId", item.Category.Id),
                           new XAttribute("RouteId", item.SubCategory.Id),
                           new XAttribute("LineInfo", item.Barcode),
                           new XAttribute("Barcode", item.Barcode),
                           new XAttribute("BatchId", 0),
                           new XAttribute("SizeId", item.Size.Id),
                           new XAttribute("ColorId", item.Color.Id),
                           new XAttribute("BrandId", item.Brand.Id),
                           new XAttribute("CategoryId", item.Category.Id),
                           new XAttribute("SubCategoryId", item.SubCategory.Id),
                           new XAttribute("RefRowNo", item.RNo),
                           new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                           new XAttribute("Narration1", item.Narration1),
                           new XAttribute("Narration2", item.PartNo2),
                           new XAttribute("Narration3", item.ConsignmentNo),
                           new XAttribute("Narration4", item.Narration4),
                           new XAttribute("Narration5", item.Narration5),
                           new XAttribute("Date1", item.ExpiryDateAsyyyyMMdd),
                           new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                           new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                           new XAttribute("CustomsDutyRate", item.RatioWithVAT),
                           new XAttribute("CustomsDuty", item.PRate),
                           new XAttribute("AddlDutyRate", item.RatioWithoutVAT),
                           new XAttribute("AddlDuty", item.SalesRate),
                           new XAttribute("PartNo2", string.Empty),
                           new XAttribute("TypeId", item.Type.Id),
                           new XAttribute("SubTypeId", item.SubType.Id),
                           new XAttribute("StyleId", item.Style.Id),
                           new XAttribute("VariantId", item.Variant.Id),
                           new XAttribute("MarginRate", item.MarginPercentage),
                           new XAttribute("SDiscRate", item.SaleDiscPercentage),
                           new XAttribute("RackId", 0),
                           new XAttribute("StyleNo", string.Empty),
                           new XAttribute("UPLUG", 0));
                    // Elements are appended in the order of the source list, which is the order
                    // the row numbers were given in.
                    productsDataXElement.Add(productsDataElement);
                }
            }
            // The same row objects whose RNo was just rewritten stay in _bodyDataSource, so later
            // code that reads item.RNo sees these numbers.
            return productsDataXElement;
        }

        /// <summary>
        /// Builds the import XML from the rows of filterList instead of _bodyDataSource. Each row's
        /// unit is replaced by the product's base unit looked up by product id, with CF fixed at 1
        /// and FreeUnitId at 0. Tax and commission fields are filled from the row's service tax,
        /// cess and related values where the pick-list version writes zeros. Date1 uses
        /// ExpiryDateAsString rather than ExpiryDateAsyyyyMMdd.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImporting(List<AccountingPOSBodyData> filterList)
        {
            // The numbering follows the same scheme as the pick-list method: both counters rise
            // together from 1.
            int rNo = 0;
            int rNoIncremental = 0;
            XElement productsDataXElement = new XElement("Products");
            foreach (var item in filterList)
            {
                // As in the pick-list method, this test holds for every item, so all rows of
                // filterList are emitted.
                if (rNo < filterList.Count)
                {
                    rNo = rNo + 1; rNoIncremental = rNoIncremental + 1;
                    // This writes into the items of filterList, so the caller's row objects end up
                    // numbered 1 to n in list order.
                    item.RNo = rNoIncremental;
                    //Query productsData
                    MasterPropertiesHelper _masterPropHelper = new MasterPropertiesHelper();
                    // A new helper is made and the base unit is looked up once per row. UnitId
                    // then comes from baseUnitData.BaseUnit.Id, while Qty is written as item.Qty
                    // unchanged and is not multiplied by the row's own CF.
                    MstBaseUnitData baseUnitData = _masterPropHelper.GetMstBaseUnitDataByGivenId(item.Product.Id);
                    // DueDate, Date2 and Date3 use the current local date in yyyy-MM-dd form, read
                    // separately for each row. RackId, StyleNo and UPLUG come from the row here,
                    // while the pick-list version writes zero or an empty string.
                    XElement productsDataElement = new XElement("ProductsData",
                           new XAttribute("MenuItemId", _menuItemId),
                           new XAttribute("TransId", _transId),
                           new XAttribute("RNo", rNo),
                           new XAttribute("PendingId", 0),
                           new XAttribute("ProductId", item.Product.Id),
                           new XAttribute("ContraAccountId", item.SalesAccount.Id),
                           new XAttribute("UnitId", baseUnitData.BaseUnit.Id),
                           new XAttribute("CF", 1),
                           new XAttribute("Qty", item.Qty),
                           new XAttribute("FreeUnitId", 0),
                           new XAttribute("FreeCF", 0),
                           new XAttribute("FreeQty", 0),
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
                           new XAttribute("BEDRate", item.MinRate),
                           new XAttribute("BED", 0.00),
                           new XAttribute("EdCessRate", item.CessRate),
                           new XAttribute("EdCess", item.Cess),
                           new XAttribute("SHEdCessRate", 0.00),
                           new XAttribute("SHEdCess", item.AddlComm),
                           new XAttribute("CSTRate", item.CSTRate),
                           new XAttribute("CST", item.CST),
                           new XAttribute("VATRate", item.VATRate),
                           new XAttribute("VAT", item.VAT),
                           new XAttribute("Net", item.Net),
                           new XAttribute("LocationId", _headerData.Location.Id),
                           new XAttribute("WarehouseId", 0),
                           new XAttribute("AgentId", item.RefProductRNo),
                           new XAttribute("TransporterId", item.Scheme.Id),
                           new XAttribute("ExecutiveId", item.Executive.Id),
                           new XAttribute("DepartmentId", 0),
                           new XAttribute("DivisionId", 0),
                           new XAttribute("ProjectId", item.SchemeType.Id),
                           new XAttribute("ProfitCentreId", 0),
                           new XAttribute("CostCentreId", 0),
                           new XAttribute("BinId", _headerData.StorageBin.Id),
                           new XAttribute("AreaId", item.Brand.Id),
                           new XAttribute("BeatId", item.Category.Id),
                           new XAttribute("RouteId", item.SubCategory.Id),
                           new XAttribute("LineInfo", item.Barcode),
                           new XAttribute("Barcode", item.Barcode),
                           new XAttribute("BatchId", 0),
                           new XAttribute("SizeId", item.Size.Id),
                           new XAttribute("ColorId", item.Color.Id),
                           new XAttribute("BrandId", item.Brand.Id),
                           new XAttribute("CategoryId", item.Category.Id),
                           new XAttribute("SubCategoryId", item.SubCategory.Id),
                           new XAttribute("RefRowNo", item.RNo),
                           new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                           new XAttribute("Narration1", item.Narration1),
                           new XAttribute("Narration2", item.PartNo2),
                           new XAttribute("Narration3", item.ConsignmentNo),
                           new XAttribute("Narration4", item.Narration4),
                           new XAttribute("Narration5", item.Narration5),
                           new XAttribute("Date1", item.ExpiryDateAsString),
                           new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                           new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                           new XAttribute("CustomsDutyRate", item.MaxRate),
                           new XAttribute("CustomsDuty", item.NLC),
                           new XAttribute("AddlDutyRate", item.AddlCommissionRate),
                           new XAttribute("AddlDuty", item.BillDiscAfterNet),
                           new XAttribute("PartNo2", string.Empty),
                           new XAttribute("TypeId", item.Type.Id),
                           new XAttribute("SubTypeId", item.SubType.Id),
                           new XAttribute("StyleId", item.Style.Id),
                           new XAttribute("VariantId", item.Variant.Id),
                           new XAttribute("MarginRate", item.MarginPercentage),
                           new XAttribute("SDiscRate", item.SaleDiscPercentage),
                           new XAttribute("RackId", item.Rack.Id),
                           new XAttribute("StyleNo", item.StyleNo),
                           new XAttribute("UPLUG", item.UPLUG));
                    // Elements are appended in filterList order, matching the RNo values just
                    // given.
                    productsDataXElement.Add(productsDataElement);
                }
            }
            // An empty filterList gives an empty Products element.
            return productsDataXElement;
        }
        /// <summary>
        /// Builds the POS-returns XML from _bodyDataSource, keeping only rows with a positive
        /// quantity. PendingId carries the row's AgainstRNo, and FreeUnitId carries
        /// FromExcessAdvWindow converted to an integer. The cess pair is chosen by tax type. This
        /// element has no Barcode, BatchId, BrandId, CategoryId, SubCategoryId, RefRowNo or PartNo2
        /// attributes, and LineInfo comes from item.LineInfo rather than the barcode.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPOSReturns()
        {
            // A single counter serves both the RNo attribute and item.RNo, and it only advances
            // for rows that are kept.
            int rNoIncremental = 0;
            XElement productsDataXElement = new XElement("Products");
            foreach (AccountingPOSBodyData item in _bodyDataSource)
            {
                // Rows with zero or negative Qty produce no element and keep their old RNo. For
                // example, rows with Qty 2, 0 and 1 give elements with RNo 1 and 2, the first and
                // third rows get RNo 1 and 2, and the middle row keeps whatever RNo it had.
                if (item.Qty > 0)
                {
                    // Numbering counts only the rows that pass the quantity test, so the emitted
                    // RNo values run 1 to n with no gaps.
                    rNoIncremental = rNoIncremental + 1;
                    item.RNo = rNoIncremental;
                    // These zero starting values are always replaced by one of the two branches
                    // below before they are used.
                    decimal EDCessAmt = 0;
                    decimal EDCessRate = 0;
                    // taxTypeId is an int, so each TaxType value is converted with Convert.ToInt32
                    // before the comparison. Only GSTInter and GSTIntra take the GST cess pair.
                    if (item.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.GSTInter)) || item.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.GSTIntra)))
                    {
                        // For GST rows the EdCessRate and EdCess attributes take the row's cess
                        // rate and amount.
                        EDCessRate = item.CessRate;
                        EDCessAmt = item.Cess;
                    }
                    else
                    {
                        // For every other tax type the row's own EdCessRate and EdCess values are
                        // passed through unchanged.
                        EDCessRate = item.EdCessRate;
                        EDCessAmt = item.EdCess;
                    }

                    //Query productsData             
                    XElement productsDataElement = new XElement("ProductsData",
                           new XAttribute("MenuItemId", _menuItemId),
                           new XAttribute("TransId", _transId),
                           new XAttribute("RNo", rNoIncremental),
                           new XAttribute("PendingId", item.AgainstRNo),
                           new XAttribute("ProductId", item.Product.Id),
                           new XAttribute("ContraAccountId", item.SalesAccount.Id),
                           new XAttribute("UnitId", item.Unit.Id),
                           new XAttribute("Qty", item.Qty),
                           new XAttribute("CF", item.CF),
                           new XAttribute("FreeUnitId", Convert.ToInt32(item.FromExcessAdvWindow)),
                           new XAttribute("FreeCF", 0),
                           new XAttribute("FreeQty", 0),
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
                           new XAttribute("BEDRate", item.MinRate),
                           new XAttribute("BED", 0.00),
                           new XAttribute("EdCessRate", EDCessRate),
                           new XAttribute("EdCess", EDCessAmt),
                           new XAttribute("SHEdCessRate", item.SHEdCessRate),
                           new XAttribute("SHEdCess", item.SHEdCess),
                           new XAttribute("CSTRate", item.CSTRate),
                           new XAttribute("CST", item.CST),
                           new XAttribute("VATRate", item.VATRate),
                           new XAttribute("VAT", item.VAT),
                           new XAttribute("Net", item.Net),
                           new XAttribute("LocationId", _headerData.Location.Id),
                           new XAttribute("WarehouseId", 0),
                           new XAttribute("AgentId", 0),
                           new XAttribute("TransporterId", 0),
                           new XAttribute("ExecutiveId", item.Executive.Id),
                           new XAttribute("DepartmentId", 0),
                           new XAttribute("DivisionId", 0),
                           new XAttribute("ProjectId", 0),
                           new XAttribute("ProfitCentreId", 0),
                           new XAttribute("CostCentreId", 0),
                           new XAttribute("BinId", _headerData.StorageBin.Id),
                           new XAttribute("AreaId", item.Brand.Id),
                           new XAttribute("BeatId", item.Category.Id),
                           new XAttribute("RouteId", item.SubCategory.Id),
                           new XAttribute("LineInfo", item.LineInfo),
                           new XAttribute("SizeId", item.Size.Id),
                           new XAttribute("ColorId", item.Color.Id),
                           new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                           new XAttribute("Narration1", item.Narration1),
                           new XAttribute("Narration2", item.PartNo2),
                           new XAttribute("Narration3", item.ConsignmentNo),
                           new XAttribute("Narration4", item.Narration4),
                           new XAttribute("Narration5", item.Narration5),
                           new XAttribute("Date1", item.ExpiryDateAsString),
                           new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                           new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                           new XAttribute("CustomsDutyRate", item.MaxRate),
                           new XAttribute("CustomsDuty", item.NLC),
                           new XAttribute("AddlDutyRate", item.AddlCommissionRate),
                           new XAttribute("AddlDuty", item.BillDiscAfterNet),
                           new XAttribute("TypeId", item.Type.Id),
                           new XAttribute("SubTypeId", item.SubType.Id),
                           new XAttribute("StyleId", item.Style.Id),
                           new XAttribute("VariantId", item.Variant.Id),
                           new XAttribute("MarginRate", item.MarginPercentage),
                           new XAttribute("SDiscRate", item.SaleDiscPercentage),
                           new XAttribute("RackId", item.Rack.Id),
                           new XAttribute("StyleNo", item.StyleNo),
                           new XAttribute("UPLUG", item.UPLUG));
                    // Only rows that passed the quantity test are appended, in _bodyDataSource
                    // order.
                    productsDataXElement.Add(productsDataElement);
                }
            }
            // If no row has Qty above zero, the result is an empty Products element, and no row
            // has had its RNo changed.
            return productsDataXElement;
        }
    }
}
