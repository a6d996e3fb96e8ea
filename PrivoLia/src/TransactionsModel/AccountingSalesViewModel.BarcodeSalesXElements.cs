/*
 * Builds the XML fragments that a sales voucher save sends along: barcode rows, copied-voucher
 * references, product rows for a barcode-driven entry mode, and a header for imported rows. Each
 * method walks a row collection and reads the shared _headerData, _menuItemId and _transId fields
 * for branch, location, bin and voucher identity. The row collection is either the view model's
 * _bodyDataSource or _copyVNoDataSource, or a list passed in by the caller. Barcode rows are built
 * by VoucherDataHelper.GetAccountingBarcodesXelementData from a long positional argument list, so
 * the order of the arguments carries their meaning. Apart from one method that renumbers row RNo
 * values in place, the methods only build and return an XElement root, which stays empty when no
 * row qualifies.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.TransactionsModel
{
    public partial class AccountingSalesViewModel
    {

       

        /// <summary>
        /// Emits one AccountingBarcodes child per body row that passes both the pending-type and
        /// barcode-type checks. The first row-number argument counts emitted barcodes only, while
        /// the second is the row's 1-based position in the grid. Example: row 1 is FSC and rows 2
        /// and 3 pass, which gives barcode numbers 1 and 2 paired with row positions 2 and 3.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWise()
        {

            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement elements = new XElement("AccountingBarcodes");

            // i is raised for every row, including skipped ones, so it keeps the grid position;
            // barcodeRowNo is raised only when an element is actually produced.
            int i = 0;
            int barcodeRowNo = 0;
            foreach (AccountingSalesBodyData item in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count)
                {
                    i++;
                    // Rows whose PendingTypeId equals the FSC pending type are left out entirely,
                    // but they have already advanced i.
                    if (item.PendingTypeId != Convert.ToInt32(PendingType.FSC))
                    {
                        // The serial-number flag comes from the product's base-unit master record,
                        // fetched once per row through a new MasterPropertiesHelper. It feeds
                        // bvh.ValidationForAllBarcodeTypes, and only rows for which that call
                        // returns true are emitted.
                        var mstBaseUnitFormDB = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                          if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitFormDB.IsSerialNoProduct))
                        {
                            barcodeRowNo++;
                            // LineInfo fills the barcode position, and quantity is paid plus free
                            // quantity combined, e.g. Qty 10 and FreeQty 2 send 12. The two
                            // literal zeros fill argument slots this caller does not supply.
                            XElement element = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, barcodeRowNo, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, item.LineInfo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id,
                                item.SubCategory.Id, 0, 0, (item.Qty + item.FreeQty), item.Rate, item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate,
                                item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage,item.Rack.Id,
                                item.StyleNo,item.UPLUG,item.SchemeQty,item.BSchemeDiscRate);
                            elements.Add(element);
                        }

                    }
                }
            }

            // When no row qualifies, the caller gets an AccountingBarcodes element with no
            // children rather than null.
            return elements;
        }

        /// <summary>
        /// Turns each copied-voucher reference into a CopyVNoData element with a 1-based RNo in
        /// list order. Most attributes are fixed zeros or empty strings; only the date, the
        /// CopyVoucher text (as ChitName) and the referenced TransId (as ChitNameId) vary per row.
        /// An empty list yields an empty CopyVNo element.
        /// </summary>
        public XElement GetCopyVNoDataXElement()
        {

            XElement elements = new XElement("CopyVNo");
            int i = 0;

            foreach (MultipleCopyVNoBodyData item in _copyVNoDataSource)
            {
                i++;
                // MenuItemId and TransId are the current voucher's and repeat on every row, while
                // ChitNameId carries the copied voucher's own TransId.
                XElement element = new XElement("CopyVNoData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Date", item.VoucherDateAsString),
                    new XAttribute("BranchId", 0),
                    new XAttribute("ChitName", item.CopyVoucher),
                    new XAttribute("ChitNo", 0),
                    new XAttribute("Raised", 0),
                    new XAttribute("RNo", i),
                    new XAttribute("MemberName", string.Empty),
                    new XAttribute("MemberRec", 0),
                    new XAttribute("Remarks", string.Empty),
                    new XAttribute("ProcessingFee", 0),
                    new XAttribute("ChitNameId", item.TransId),
                    new XAttribute("MstId", 0)
                    );


                elements.Add(element);
            }

            return elements;

        }

        /// <summary>
        /// Applies the same filters and numbering as GetProductsBarcodeSalesDataXElementRowWise,
        /// but over the caller's filterList instead of _bodyDataSource, so row positions are
        /// relative to that list. Header values still come from _headerData. A null list makes the
        /// foreach throw.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseImportSave(List<AccountingSalesBodyData> filterList)
        {

            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement elements = new XElement("AccountingBarcodes");

            int i = 0;
            int barcodeRowNo = 0;
            // Positions restart at 1 for this list, so a filtered subset is numbered 1, 2, 3 even
            // when its rows sat further down the grid.
            foreach (AccountingSalesBodyData item in filterList)
            {
                if (i < filterList.Count)
                {
                    i++;
                    if (item.PendingTypeId != Convert.ToInt32(PendingType.FSC))
                    {
                        var mstBaseUnitFormDB = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                        if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitFormDB.IsSerialNoProduct))
                        {
                            barcodeRowNo++;
                            XElement element = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, barcodeRowNo, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, item.LineInfo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id,
                                item.SubCategory.Id, 0, 0, (item.Qty + item.FreeQty), item.Rate, item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate,
                                item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id,
                                item.StyleNo,item.UPLUG,item.SchemeQty,item.BSchemeDiscRate);
                            elements.Add(element);
                        }

                    }
                }
            }

            return elements;
        }

        /// <summary>
        /// Produces one barcode element per serial entry in each qualifying row's RMADataSource
        /// rather than one element per row.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodes()
        {

            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement elements = new XElement("AccountingBarcodes");

            int i = 0;
            int barcodeRowNo = 0;
            foreach (AccountingSalesBodyData item in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count)
                {
                    i++;
                    if (item.PendingTypeId != Convert.ToInt32(PendingType.FSC))
                    {
                        var mstBaseUnitFormDB = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                        if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitFormDB.IsSerialNoProduct))
                        {
                            // A row with a null or empty RMADataSource emits nothing, even when it
                            // passes the FSC and barcode-type checks.
                            if (item.RMADataSource != null && item.RMADataSource.Count > 0)
                            {
                                decimal qty;
                                qty = 0;
                                // A unique-item row (IsUnique equal to 1) gives each serial a
                                // quantity of 1; any other row gives every serial its full Qty
                                // plus FreeQty. Example: a non-unique row with Qty 5, FreeQty 1
                                // and two serials sends 6 on both elements.
                                if (item.IsUnique.Equals(1))
                                {
                                    qty = 1;
                                }
                                else
                                    qty = item.Qty + item.FreeQty;
                                // barcodeRowNo advances once per serial while i stays fixed, so
                                // several barcode numbers can point at one grid row. For example,
                                // three serials on row 2 give numbers 1, 2 and 3, all with row
                                // position 2.
                                foreach (RMAData rData in item.RMADataSource)
                                {
                                    barcodeRowNo++;
                                    // The serial number takes the barcode position that LineInfo
                                    // fills in the single-barcode methods.
                                    XElement element = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, barcodeRowNo, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, rData.SerialNo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id,
                                        item.SubCategory.Id, 0, 0, (qty), item.Rate, item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate,
                                        item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id,
                                        item.StyleNo, item.UPLUG, item.SchemeQty, item.BSchemeDiscRate);
                                    elements.Add(element);
                                }
                            }
                        }

                    }
                }
            }

            return elements;
        }

        /// <summary>
        /// Serial-per-element variant over the caller's filterList, following the same rules as
        /// GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodes. Numbering restarts at 1 for
        /// this list, and header fields still come from _headerData.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodesImportSave(List<AccountingSalesBodyData> filterList)
        {

            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement elements = new XElement("AccountingBarcodes");

            int i = 0;
            int barcodeRowNo = 0;
            foreach (AccountingSalesBodyData item in filterList)
            {
                if (i < filterList.Count)
                {
                    i++;
                    if (item.PendingTypeId != Convert.ToInt32(PendingType.FSC))
                    {
                        var mstBaseUnitFormDB = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                        if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitFormDB.IsSerialNoProduct))
                        {
                            if (item.RMADataSource != null && item.RMADataSource.Count > 0)
                            {
                                decimal qty;
                                qty = 0;
                                // Quantity is decided once per row and shared by all of that row's
                                // serial elements.
                                if (item.IsUnique.Equals(1))
                                {
                                    qty = 1;
                                }
                                else
                                    qty = item.Qty + item.FreeQty;
                                foreach (RMAData rData in item.RMADataSource)
                                {
                                    barcodeRowNo++;
                                    XElement element = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, barcodeRowNo, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, rData.SerialNo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id,
                                        item.SubCategory.Id, 0, 0, (qty), item.Rate, item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate,
                                        item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id,
                                        item.StyleNo, item.UPLUG, item.SchemeQty, item.BSchemeDiscRate);
                                    elements.Add(element);
                                }
                            }
                        }

                    }
                }
            }

            return elements;
        }

        /// <summary>
        /// Builds barcode elements from EAN codes for the barcode-driven entry mode, with no FSC or
        /// barcode-type filter. The row position serves as both row-number arguments, and brand,
        /// category, rate and style slots get zero or empty values. Currency and exchange rate come
        /// from _headerData instead of the row, and the expiry date uses its yyyyMMdd form.
        /// </summary>
        public XElement GetSMProductsBarcodeDataXElementRowWise()
        {

            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement elements = new XElement("AccountingBarcodes");
            int i = 0;

            foreach (AccountingSalesBodyData item in _bodyDataSource)
            {
                // i is incremented before the comparison, so the last row of _bodyDataSource,
                // where i equals Count, is never emitted. For example, four rows produce elements
                // for rows 1 to 3 only.
                i++;
                if (i < _bodyDataSource.Count)
                {
                    // PLUCode fills the slot that carries PartNo2 in the other barcode methods.
                    XElement element = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, item.EANCode, item.Product.Id, 0, 0, 0, 0,
                        0, 0, 0, (item.Qty + item.FreeQty), 0, string.Empty, item.PLUCode, 0, 0, 0, item.SalesRate, _headerData.Currency.Id, _headerData.ExchangeRate, item.ExpiryDateAsyyyyMMdd, item.MRP, 0, 0, 0, 0,
                        0, item.SaleDiscPercentage,0,string.Empty,0,0,0);
                    elements.Add(element);
                }
            }

            return elements;
        }

        /// <summary>
        /// Writes a ProductsData element per body row for the barcode-driven mode. It also
        /// renumbers each included row's RNo in place, so the grid rows change as a side effect and
        /// RefRowNo always equals the emitted RNo.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForSMBarcodes()
        {

            XElement elements = new XElement("Products");

            int i = 0;

            foreach (AccountingSalesBodyData item in _bodyDataSource)
            {
                // The check runs before the increment, so the loop stops after Count - 1 rows and
                // the last row is left out; e.g. five rows give RNo 1 to 4. An empty source never
                // enters the body.
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;
                    item.RNo = i;

                    decimal cessadedcess;
                    cessadedcess = 0;
                    decimal cessrate;
                    cessrate = 0;
                    // GST and IGST rows report their cess rate and amount, and any other tax type
                    // reports education cess instead. Both cases land in the EdCessRate and EdCess
                    // attributes; e.g. a GST row with CessRate 1 sends EdCessRate 1.
                    if (item.taxTypeId.Equals(Convert.ToInt32(TaxType.GST)) || item.taxTypeId.Equals(Convert.ToInt32(TaxType.IGST)))
                    {
                        cessrate = item.CessRate;
                        cessadedcess = item.Cess;
                    }
                    else
                    {
                        cessrate = item.EdCessRate;
                        cessadedcess = item.EdCess;
                    }

                    // Several attributes carry values from differently named row properties:
                    // BEDRate from MinRate, BED from BillDisc, SHEdCess fields from WHT, ProjectId
                    // from IsFQ and CostCentreId from IsUnique. Area, Beat and Route ids carry the
                    // brand, category and subcategory ids while BrandId, CategoryId and
                    // SubCategoryId are sent as 0. Narration2 and Narration3 carry the EAN and PLU
                    // codes, and the CustomsDuty fields carry SalesRate, NLC and
                    // AddlCommissionRate. Anything reading this XML has to use the same mapping.
                    XElement element = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", i),
                        new XAttribute("PendingId", item.PendingId),
                        new XAttribute("ProductId", item.Product.Id),
                        new XAttribute("ContraAccountId", item.ContraAccount.Id),                      
                        new XAttribute("UnitId", item.Unit.Id),
                        new XAttribute("CF", item.CF),
                        new XAttribute("Qty", item.Qty),
                        new XAttribute("FreeUnitId", item.FreeUnit.Id),
                        new XAttribute("FreeCF", item.FreeCF),
                        new XAttribute("FreeQty", item.FreeQty),
                        new XAttribute("MRP", item.MRP),
                        new XAttribute("MRPAmount", item.MRPAmount),
                        new XAttribute("Rate", item.Rate),
                        new XAttribute("Gross", item.Gross),
                        new XAttribute("DiscRate", item.DiscRate),
                        new XAttribute("Disc", item.Disc),
                        new XAttribute("AddlDiscRate", item.AddlDiscRate),
                        new XAttribute("AddlDisc", item.AddlDisc),
                        new XAttribute("GrossMinusDisc", item.GrossMinusDisc),
                        new XAttribute("AssVal", item.AssVal),
                        new XAttribute("ServiceTaxRate", item.STRate),
                        new XAttribute("ServiceTax", item.ST),
                        new XAttribute("BEDRate", item.MinRate),
                        new XAttribute("BED", item.BillDisc),
                        new XAttribute("EdCessRate",cessrate),
                        new XAttribute("EdCess", cessadedcess),
                        new XAttribute("SHEdCessRate", item.WHTRate),
                        new XAttribute("SHEdCess", item.WHT),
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
                        new XAttribute("DivisionId", _headerData.Division.Id),
                        new XAttribute("ProjectId", item.IsFQ),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", item.IsUnique),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", item.Brand.Id),
                        new XAttribute("BeatId", item.Category.Id),
                        new XAttribute("RouteId", item.SubCategory.Id),
                        new XAttribute("LineInfo", item.SKUCode),
                        new XAttribute("Barcode", item.SKUCode),
                        new XAttribute("BatchId", 0),
                        new XAttribute("SizeId", item.Size.Id),
                        new XAttribute("ColorId", item.Color.Id),
                        new XAttribute("BrandId", 0),
                        new XAttribute("CategoryId", 0),
                        new XAttribute("SubCategoryId", 0),
                        new XAttribute("TypeId", item.Type.Id),
                        new XAttribute("SubTypeId", item.SubType.Id),
                        new XAttribute("StyleId", item.Style.Id),
                        new XAttribute("VariantId", item.Variant.Id),
                        new XAttribute("RefRowNo", item.RNo),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Narration1", item.Narration1),
                        new XAttribute("Narration2", item.EANCode),
                        new XAttribute("Narration3", item.PLUCode),
                        new XAttribute("Narration4", item.Narration4),
                        new XAttribute("Narration5", item.Narration5),
                        new XAttribute("Date1", item.ExpiryDateAsString),
                        new XAttribute("Date2", item.DeliveryDateAsyyyyMMdd),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", item.SalesRate),
                        new XAttribute("CustomsDuty", item.NLC),
                        new XAttribute("AddlDutyRate", item.AddlCommissionRate),
                        new XAttribute("AddlDuty", 0),
                        new XAttribute("PartNo2", string.Empty),
                        new XAttribute("MarginRate", item.MarginPercentage),
                        new XAttribute("SDiscRate", item.SaleDiscPercentage),
                         new XAttribute("RackId", 0),
                         new XAttribute("StyleNo", string.Empty),
                         new XAttribute("UPLUG",0)
                       );

                    // DueDate and Date3 above use the machine's current local date, taken when
                    // each element is built.
                    elements.Add(element);
                }
            }
            return elements;
        }


        /// <summary>
        /// Builds a single HeaderData element for an imported voucher. Party, dates, agent,
        /// transporter, voucher type and reference fields come from the supplied row, while branch,
        /// location, price list, tax class, currency and bin come from _headerData. Account,
        /// tax-type and cost-allocation ids are fixed at 0.
        /// </summary>
        public XElement GetHeaderDataXElementForImport(AccountingSalesBodyData data)
        {
            XElement elements = new XElement("Header");

            // WarehouseId carries _headerData.COTQ and OrderVNoId carries _headerData.Inclusive
            // converted to an integer, so readers of this header must interpret those two
            // attributes that way. BRSClearDate takes LoginUserSession._defaultDate.
            XElement headerElement = new XElement("HeaderData",
                   new XAttribute("MenuItemId", _menuItemId),
                   new XAttribute("TransId", _transId),
                   new XAttribute("Date", data.DateAsyyyyMMdd),
                   new XAttribute("DueDate", data.DueDateAsyyyyMMdd),
                   new XAttribute("BranchId", _headerData.Branch.Id),
                   new XAttribute("LocationId", _headerData.Location.Id),
                   new XAttribute("WarehouseId", _headerData.COTQ),
                   new XAttribute("AccountId", data.Party.Id),
                   new XAttribute("ContraAccountId", data.ContraAccount.Id),
                   new XAttribute("VATAccountId", 0),
                   new XAttribute("RoundoffAccountId", 0),
                   new XAttribute("TaxTypeId", 0),
                   new XAttribute("PriceListId", _headerData.PriceList.Id),
                   new XAttribute("AgentId", data.Agent.Id),
                   new XAttribute("TransporterId", data.Transporter.Id),
                   new XAttribute("VoucherTypeId", data.VoucherType.Id),
                   new XAttribute("ExecutiveId", data.Executive.Id),
                   new XAttribute("DepartmentId", 0),
                   new XAttribute("DivisionId", data.Division.Id),
                   new XAttribute("ProjectId", 0),
                   new XAttribute("ProfitCentreId", 0),
                   new XAttribute("CostCentreId", 0),
                   new XAttribute("AreaId", 0),
                   new XAttribute("BeatId", 0),
                   new XAttribute("RouteId", 0),
                   new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                   new XAttribute("MRVNoId", 0),
                   new XAttribute("RefBillNo", data.RefBillNo),
                   new XAttribute("RefBillDate", data.RefBillDateAsString),
                   new XAttribute("LRNo", data.LRNo),
                   new XAttribute("LRDate", data.LRDateAsString),
                   new XAttribute("Remarks", data.Remarks),
                   new XAttribute("CSTAccountId", 0),
                   new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                   new XAttribute("ServiceTaxAccountId", 0),
                   new XAttribute("BEDAccountId", 0),
                   new XAttribute("EdCessAccountId", 0),
                   new XAttribute("SHEdCessAccountId", 0),
                   new XAttribute("Broker", data.Broker),
                   new XAttribute("Waybill", data.Waybill),
                   new XAttribute("Vehicle", data.Vehicle),
                   new XAttribute("Driver", data.Driver),
                   new XAttribute("CurrencyId", _headerData.Currency.Id),
                   new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                   new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                   new XAttribute("BinId", _headerData.StorageBin.Id),
                   new XAttribute("BRSStatus", string.Empty),
                   new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                  );
            // The header is wrapped in a Header root so it has the same root-plus-child-rows shape
            // as the other fragments built here.
            elements.Add(headerElement);

            return elements;
        }
    }


}
