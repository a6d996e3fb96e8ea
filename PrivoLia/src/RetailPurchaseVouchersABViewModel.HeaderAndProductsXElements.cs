/*
 * Builds the XML payloads for a voucher save. One method returns a Header element holding a single
 * HeaderData element, whose attributes come from _menuItemId, _transId and _headerData. The other
 * two return a Products element holding one ProductsData element per body row. One product builder
 * walks _debodyDataSource and drops rows whose Qty is not positive. The other walks
 * _retailPurchaseVouchersProductsBodyDataSource, keeps every row and can add a relative image
 * path. Both product builders write a running row number back into each source row's RNo, so they
 * change the bound data. No call order is needed, but _headerData must already be filled in.
 */
using TalleTor;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class RetailPurchaseVouchersABViewModel
    {
        /// <summary>
        /// Returns a new Header element on every call and changes nothing in the class. Each
        /// navigated member of _headerData used below must be non-null, or the member access throws
        /// NullReferenceException before any XML exists. That covers Branch, Location, Party,
        /// ContraAccount, VATAccount, RoundoffAccount, FromBranch, PriceList, VoucherType,
        /// Executive, TaxClass, BarcodePolicyData, StorageBin and SalesPriceList. XAttribute throws
        /// ArgumentNullException for a null value, so a null RefBillNo, Remarks or other
        /// reference-typed source also makes this method throw.
        /// </summary>
        public XElement GetHeaderDataXElementForStockReceives()
        {
            // Callers receive this outer element; the attribute data sits on its only child,
            // mirroring the Products/ProductsData nesting built by the product methods.
            XElement xElementHeader = new XElement("Header");
            // Some attribute names differ from the values they carry: TaxTypeId holds the
            // FromBranch id, and MRVNoId holds the SalesPriceList id. BEDAccountId holds the
            // BarcodePolicyData id, and Waybill holds BillMargin as text. OrderVNoId holds
            // Inclusive through Convert.ToInt32, where true gives 1 and false gives 0. Any reader
            // of this XML must apply the same mapping. Slots with no source here are written as 0,
            // as empty strings, or as ExchangeRate 1. LRDate is always today's date as yyyy-MM-dd,
            // and BRSClearDate takes the session's default date.
            XElement xElementDetailedHeader = new XElement("HeaderData", new XAttribute("MenuItemId", _menuItemId),
                                                                   new XAttribute("TransId", _transId),
                                                                   new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                                                                   new XAttribute("DueDate", _headerData.DueDateAsString),
                                                                   new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                                                                   new XAttribute("LocationId", _headerData.Location.Id),
                                                                   new XAttribute("WarehouseId", 0),
                                                                   new XAttribute("AccountId", _headerData.Party.BaseData.Id),
                                                                   new XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
                                                                   new XAttribute("VATAccountId", _headerData.VATAccount.BaseData.Id),
                                                                   new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.BaseData.Id),
                                                                   new XAttribute("TaxTypeId", _headerData.FromBranch.BaseData.Id),
                                                                   new XAttribute("PriceListId", _headerData.PriceList.Id),
                                                                   new XAttribute("AgentId", 0),
                                                                   new XAttribute("TransporterId", 0),
                                                                   new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                                                                   new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                                                   new XAttribute("DepartmentId", 0),
                                                                   new XAttribute("DivisionId", 0),
                                                                   new XAttribute("ProjectId", 0),
                                                                   new XAttribute("ProfitCentreId", 0),
                                                                   new XAttribute("CostCentreId", 0),
                                                                   new XAttribute("AreaId", 0),
                                                                   new XAttribute("BeatId", 0),
                                                                   new XAttribute("RouteId", 0),
                                                                   new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                                                                   new XAttribute("MRVNoId", _headerData.SalesPriceList.Id),
                                                                   new XAttribute("RefBillNo", _headerData.RefBillNo),
                                                                   new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                                                                   new XAttribute("LRNo", string.Empty),
                                                                   new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                                   new XAttribute("Remarks", _headerData.Remarks),
                                                                   new XAttribute("CSTAccountId", 0),
                                                                   new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                                                                   new XAttribute("ServiceTaxAccountId", 0),
                                                                   new XAttribute("BEDAccountId", _headerData.BarcodePolicyData.BaseData.Id),
                                                                   new XAttribute("EdCessAccountId", 0),
                                                                   new XAttribute("Broker", string.Empty),
                                                                   new XAttribute("Waybill", Convert.ToString(_headerData.BillMargin)), 
                                                                   new XAttribute("Vehicle", string.Empty),
                                                                   new XAttribute("Driver", string.Empty),
                                                                   new XAttribute("SHEdCessAccountId", 0),
                                                                   new XAttribute("CurrencyId", 0),
                                                                   new XAttribute("ExchangeRateTypeId", 0),
                                                                   new XAttribute("ExchangeRate", 1),
                                                                   new XAttribute("BinId", _headerData.StorageBin.Id),
                                                                   new XAttribute("BRSStatus", string.Empty),
                                                                   new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate)
                                                      );
            // The header holds exactly one HeaderData child, however often the method is called,
            // because a new Header is built each time.
            xElementHeader.Add(xElementDetailedHeader);

            return xElementHeader;
        }

        /// <summary>
        /// Builds a Products element from _debodyDataSource, with one ProductsData child for each
        /// row whose Qty is above zero. Rows with other quantities are still numbered but are left
        /// out of the XML. For each emitted row, Product, ContraAccount, Executive, Size and Color
        /// must be non-null, as must _headerData.PriceList and StorageBin, or the attribute list
        /// throws NullReferenceException.
        /// </summary>
        public XElement GetProductsDataXElement()
        {
            // s is the 1-based position of the row in the source and is counted before the Qty
            // filter, so emitted RNo values can have gaps. For rows with Qty 2, 0 and 3, the
            // elements carry RNo 1 and 3, while the middle row still gets RNo 2 on its source
            // object.
            int s = 0;
            XElement xElementProduct = new XElement("Products");
            // A null _debodyDataSource throws NullReferenceException here; an empty one goes
            // straight to the return with an empty Products element.
            foreach (var rvpBody in _debodyDataSource)
            {
                s = s + 1;
                rvpBody.RNo = s;

                // These four locals feed the ServiceTax and EdCess attribute pairs; the row's tax
                // type decides which source properties fill them.
                decimal _cessAmount = 0;
                decimal _cessRate = 0;
                decimal _stRate = 0;
                decimal _stAmount = 0;
                // taxTypeId is compared with the enum values converted to int, so it must hold the
                // same numeric codes. Example: a Composition row with CessRate 1, Cess 5, STRate 2
                // and ST 10 gives EdCessRate 1, EdCess 5, ServiceTaxRate 2 and ServiceTax 10.
                if (rvpBody.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.CentralisedSalesTax)) || rvpBody.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.Composition)))
                {
                    _cessRate = rvpBody.CessRate;
                    _cessAmount = rvpBody.Cess;
                    _stRate = rvpBody.STRate;
                    _stAmount = rvpBody.ST;
                }
                else
                {
                    // Every other tax type, including any code not matched above, sends EdCess and
                    // LBT values into the same four slots, so the attribute names alone do not
                    // show which source was used.
                    _cessRate = rvpBody.EdCessRate;
                    _cessAmount = rvpBody.EdCess;
                    _stRate = rvpBody.LBTRate;
                    _stAmount = rvpBody.LBT;
                }
                // The test is strict: a Qty of exactly zero is skipped, as is any negative
                // quantity.
                if (rvpBody.Qty > 0)
                {
                    // The unit is always the product's base unit with CF 1, free quantity fields
                    // are zeroed, and MRPAmount repeats MRP. AddlDiscRate carries Margin and
                    // AddlDisc carries SalesRate. BeatId carries SizeOrderNo, RouteId carries
                    // ReferenceRNo and LineInfo carries the barcode number. DueDate gets a
                    // DateTime, which LINQ to XML writes in XML Schema form with time and offset.
                    // Date1 to Date3 are today's date as yyyy-MM-dd strings. Decimals go through
                    // XmlConvert, so they use a dot and no grouping whatever the culture.
                    XElement xElementProducts = new XElement("ProductsData", new XAttribute("MenuItemId", _menuItemId),
                                                                            new XAttribute("TransId", _transId),
                                                                            new XAttribute("RNo", s),
                                                                            new XAttribute("PendingId", 0),
                                                                            new XAttribute("PriceListId", _headerData.PriceList.Id),
                                                                            new XAttribute("ProductId", rvpBody.Product.BaseData.Id),
                                                                            new XAttribute("ContraAccountId", rvpBody.ContraAccount.BaseData.Id),
                                                                            new XAttribute("UnitId", rvpBody.Product.BaseUnit.Id),
                                                                            new XAttribute("Qty", rvpBody.Qty),
                                                                            new XAttribute("CF", 1),
                                                                            new XAttribute("FreeUnitId", 0),
                                                                            new XAttribute("FreeQty", 0),
                                                                            new XAttribute("FreeCF", 0),
                                                                            new XAttribute("MRP", rvpBody.MRP),
                                                                            new XAttribute("MRPAmount", rvpBody.MRP),
                                                                            new XAttribute("Rate", rvpBody.Rate),
                                                                            new XAttribute("Gross", rvpBody.Gross),
                                                                            new XAttribute("DiscRate", rvpBody.DiscRate),
                                                                            new XAttribute("Disc", rvpBody.Disc),
                                                                            new XAttribute("AddlDiscRate", rvpBody.Margin),
                                                                            new XAttribute("AddlDisc", rvpBody.SalesRate),
                                                                            new XAttribute("GrossMinusDisc", rvpBody.GrossMinusDisc),
                                                                            new XAttribute("AssVal", rvpBody.AssVal),
                                                                            new XAttribute("ServiceTaxRate", _stRate),
                                                                            new XAttribute("ServiceTax", _stAmount),
                                                                            new XAttribute("BEDRate", 0),
                                                                            new XAttribute("BED", 0),
                                                                            new XAttribute("EdCessRate", _cessRate),
                                                                            new XAttribute("EdCess", _cessAmount),
                                                                            new XAttribute("SHEdCessRate", rvpBody.SHEdCessRate),
                                                                            new XAttribute("SHEdCess", rvpBody.SHEdCess),
                                                                            new XAttribute("CSTRate", rvpBody.CSTRate),
                                                                            new XAttribute("CST", rvpBody.CST),
                                                                            new XAttribute("VATRate", rvpBody.VATRate),
                                                                            new XAttribute("VAT", rvpBody.VAT),
                                                                            new XAttribute("Net", rvpBody.Net),
                                                                            new XAttribute("LocationId", 0),
                                                                            new XAttribute("WarehouseId", 0),
                                                                            new XAttribute("AgentId", 0),
                                                                            new XAttribute("TransporterId", 0),
                                                                            new XAttribute("ExecutiveId", rvpBody.Executive.Id),
                                                                            new XAttribute("DepartmentId", 0),
                                                                            new XAttribute("DivisionId", 0),
                                                                            new XAttribute("ProjectId", 0),
                                                                            new XAttribute("ProfitCentreId", 0),
                                                                            new XAttribute("CostCentreId", 0),
                                                                            new XAttribute("BinId", _headerData.StorageBin.Id),
                                                                            new XAttribute("AreaId", 0),
                                                                            new XAttribute("BeatId", rvpBody.SizeOrderNo),
                                                                            new XAttribute("RouteId", rvpBody.ReferenceRNo),
                                                                            new XAttribute("LineInfo", rvpBody.BarcodeNumber),
                                                                            new XAttribute("SizeId", rvpBody.Size.BaseData.Id),
                                                                            new XAttribute("DueDate", DateTime.Now),
                                                                            new XAttribute("ColorId", rvpBody.Color.Id),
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
                    // Elements are appended in source order, so document order follows rising RNo.
                    xElementProduct.Add(xElementProducts);
                }
            }
            // RNo values on the source rows have already been updated at this point, whether or
            // not the caller uses the returned XML.
            return xElementProduct;
        }

        /// <summary>
        /// Produces the same element shape as GetProductsDataXElement, but from
        /// _retailPurchaseVouchersProductsBodyDataSource and without the Qty filter. Rows with zero
        /// or negative Qty are emitted too, and RNo runs 1, 2, 3 without gaps. SizeId comes from
        /// SizeCommonmstData rather than Size, so SizeCommonmstData, Color, Executive, Product and
        /// ContraAccount must be non-null for every row.
        /// </summary>
        public XElement GetProductsDataXElementForRetailPurchaseVouchers()
        {
            // s numbers every row, and each element's RNo equals the value written back to its
            // source row.
            int s = 0;
            XElement xElementProduct = new XElement("Products");
            // A null source collection throws NullReferenceException here; an empty one yields an
            // empty Products element.
            foreach (var rvpBody in _retailPurchaseVouchersProductsBodyDataSource)
            {
                s = s + 1;
                rvpBody.RNo = s;

                // This stays empty, and Narration4 is then written as an empty string, when the
                // barcode image option is off or the row has no ImagePath.
                string _barcodeImagePath = string.Empty;
                if (TalleTor.Constants.LoginUserOptions.EnableBarcodeImage)
                {
                    if (!string.IsNullOrEmpty(rvpBody.ImagePath))
                    {
                        // BaseDirectory is the folder the application was loaded from and normally
                        // ends with a directory separator.
                        string _baseApplicationDirectory = AppDomain.CurrentDomain.BaseDirectory;
                        // Remove drops as many leading characters as the base directory has, by
                        // count alone, so ImagePath must start with that directory. Example: base
                        // C:\App\ (7 characters) and ImagePath C:\App\Images\a.png give
                        // Images\a.png. An ImagePath shorter than the base directory makes Remove
                        // throw ArgumentOutOfRangeException.
                        _barcodeImagePath = rvpBody.ImagePath.Remove(0, _baseApplicationDirectory.Length);
                    }
                }
                // Tax selection follows GetProductsDataXElement: CentralisedSalesTax and
                // Composition rows send Cess and ST, and all other rows send EdCess and LBT, both
                // into the EdCess and ServiceTax attribute pairs.
                decimal _cessAmount = 0;
                decimal _cessRate = 0;
                decimal _stRate = 0;
                decimal _stAmount = 0;
                if (rvpBody.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.CentralisedSalesTax)) || rvpBody.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.Composition)))
                {
                    _cessRate = rvpBody.CessRate;
                    _cessAmount = rvpBody.Cess;
                    _stRate = rvpBody.STRate;
                    _stAmount = rvpBody.ST;
                }
                else
                {
                    _cessRate = rvpBody.EdCessRate;
                    _cessAmount = rvpBody.EdCess;
                    _stRate = rvpBody.LBTRate;
                    _stAmount = rvpBody.LBT;
                }
                // Apart from SizeId and Narration4, this attribute list and its fixed values are
                // the same as in GetProductsDataXElement. The two lists are separate code, so both
                // must be edited to keep the outputs alike.
                XElement xElementProducts = new XElement("ProductsData", new XAttribute("MenuItemId", _menuItemId),
                                                                            new XAttribute("TransId", _transId),
                                                                            new XAttribute("RNo", s),
                                                                            new XAttribute("PendingId", 0),
                                                                            new XAttribute("PriceListId", _headerData.PriceList.Id),
                                                                            new XAttribute("ProductId", rvpBody.Product.BaseData.Id),
                                                                            new XAttribute("ContraAccountId", rvpBody.ContraAccount.BaseData.Id),
                                                                            new XAttribute("UnitId", rvpBody.Product.BaseUnit.Id),
                                                                            new XAttribute("Qty", rvpBody.Qty),
                                                                            new XAttribute("CF", 1),
                                                                            new XAttribute("FreeUnitId", 0),
                                                                            new XAttribute("FreeQty", 0),
                                                                            new XAttribute("FreeCF", 0),
                                                                            new XAttribute("MRP", rvpBody.MRP),
                                                                            new XAttribute("MRPAmount", rvpBody.MRP),
                                                                            new XAttribute("Rate", rvpBody.Rate),
                                                                            new XAttribute("Gross", rvpBody.Gross),
                                                                            new XAttribute("DiscRate", rvpBody.DiscRate),
                                                                            new XAttribute("Disc", rvpBody.Disc),
                                                                            new XAttribute("AddlDiscRate", rvpBody.Margin),
                                                                            new XAttribute("AddlDisc", rvpBody.SalesRate),
                                                                            new XAttribute("GrossMinusDisc", rvpBody.GrossMinusDisc),
                                                                            new XAttribute("AssVal", rvpBody.AssVal),
                                                                            new XAttribute("ServiceTaxRate", _stRate),
                                                                            new XAttribute("ServiceTax", _stAmount),
                                                                            new XAttribute("BEDRate", 0),
                                                                            new XAttribute("BED", 0),
                                                                            new XAttribute("EdCessRate", _cessRate),
                                                                            new XAttribute("EdCess", _cessAmount),
                                                                            new XAttribute("SHEdCessRate", rvpBody.SHEdCessRate),
                                                                            new XAttribute("SHEdCess", rvpBody.SHEdCess),
                                                                            new XAttribute("CSTRate", rvpBody.CSTRate),
                                                                            new XAttribute("CST", rvpBody.CST),
                                                                            new XAttribute("VATRate", rvpBody.VATRate),
                                                                            new XAttribute("VAT", rvpBody.VAT),
                                                                            new XAttribute("Net", rvpBody.Net),
                                                                            new XAttribute("LocationId", 0),
                                                                            new XAttribute("WarehouseId", 0),
                                                                            new XAttribute("AgentId", 0),
                                                                            new XAttribute("TransporterId", 0),
                                                                            new XAttribute("ExecutiveId", rvpBody.Executive.Id),
                                                                            new XAttribute("DepartmentId", 0),
                                                                            new XAttribute("DivisionId", 0),
                                                                            new XAttribute("ProjectId", 0),
                                                                            new XAttribute("ProfitCentreId", 0),
                                                                            new XAttribute("CostCentreId", 0),
                                                                            new XAttribute("BinId", _headerData.StorageBin.Id),
                                                                            new XAttribute("AreaId", 0),
                                                                            new XAttribute("BeatId", rvpBody.SizeOrderNo),
                                                                            new XAttribute("RouteId", rvpBody.ReferenceRNo),
                                                                            new XAttribute("LineInfo", rvpBody.BarcodeNumber),
                                                                            new XAttribute("SizeId", rvpBody.SizeCommonmstData.Id),
                                                                            new XAttribute("DueDate", DateTime.Now),
                                                                            new XAttribute("ColorId", rvpBody.Color.Id),
                                                                            new XAttribute("Narration1", string.Empty),
                                                                            new XAttribute("Narration2", string.Empty),
                                                                            new XAttribute("Narration3", string.Empty),
                                                                            new XAttribute("Narration4", _barcodeImagePath),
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
                // No filter guards this Add, so the number of ProductsData elements equals the
                // number of source rows.
                xElementProduct.Add(xElementProducts);
            }
            // Like the other builder, this returns a fresh element, and every source row's RNo has
            // been rewritten by the time it is returned.
            return xElementProduct;
        }
    }
}
