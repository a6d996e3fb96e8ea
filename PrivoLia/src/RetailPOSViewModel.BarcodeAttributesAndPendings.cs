/*
 * Turns pending-document XML into point-of-sale data: one method builds sale body lines from
 * pending product rows, and the other copies header fields from the first pending element. Body
 * filling walks two levels below xele to reach Products elements. For each row it reads the
 * product's base-unit record to choose between barcode-level and row-level data, matches rows in
 * productsXEle, and appends one RetailPOSBodyData per match to _bodyDataSource. Header filling
 * runs only when exactly one pending list is selected, and it writes into _headerData. Both
 * methods resolve ids through the shared helper lh and the view model's own master lists.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

using System.ComponentModel;
using System.Runtime.CompilerServices;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;

using PrivoLia;
using System.Windows.Threading;
using TalleTor.LandevelEnums;


namespace PrivoLia
{
    public partial class RetailPOSViewModel
    {
        /// <summary>
        /// Builds sale lines from every Products element found two levels below xele, pairing each
        /// pending row with barcode rows in productsXEle by LineInfo and ProductId. Any exception
        /// is passed on to the caller, and the lines already added stay in the list.
        /// </summary>
        public void BodyFillingValuesForBarcodeAttributes(XElement productsXEle, XElement xele)
        {
            try
            {
                // Only grandchildren of xele are inspected, so a Products element sitting directly
                // under xele, or more than two levels down, is never visited.
                foreach (XElement ele1 in xele.Elements())
                {
                    foreach (XElement ele2 in ele1.Elements())
                    {
                        // XName.ToString includes any XML namespace in braces, so a Products
                        // element in a namespace would not equal this plain string and would be
                        // skipped.
                        if (ele2.Name.ToString() == "Products")
                        {
                            foreach (XElement rowXElement in ele2.Elements())
                            {
                                // A row without LineInfo or ProductId is skipped without a line
                                // being built, because both values are needed for barcode matching
                                // and for the line's Barcode.
                                if (rowXElement.Attribute("LineInfo") != null && rowXElement.Attribute("ProductId") != null)
                                {
                                    bool isSerialNoProduct = false;
                                     
                                    // ProductId must parse as Int64, or Convert.ToInt64 throws and
                                    // the whole fill ends. The base-unit record is looked up once
                                    // per row, and its IsSerialNoProduct value is passed to
                                    // bvh.ValidationForAllBarcodeTypes. When that returns true,
                                    // the row is treated as barcode-level and later steps read
                                    // quantity, rates and attributes from the matched barcode
                                    // element instead of the row.
                                    MstBaseUnitData mstBaseUntObj = (new MasterPropertiesHelper()).GetMstBaseUnitDataByGivenId(Convert.ToInt64(rowXElement.Attribute("ProductId").Value));
                                    if (bvh.ValidationForAllBarcodeTypes(mstBaseUntObj.IsSerialNoProduct))
                                    {
                                        isSerialNoProduct = true;
                                    }
                                    // This filter reads Barcode and ProductId on every element of
                                    // productsXEle without a null check, so an element missing
                                    // either attribute throws here and ends the whole fill; the
                                    // catch below passes the error on.
                                    List<XElement> eleListWithBarcode = productsXEle.Elements().Where(x => x.Attribute("Barcode").Value.Equals(rowXElement.Attribute("LineInfo").Value) 
                                         && x.Attribute("ProductId").Value.Equals(rowXElement.Attribute("ProductId").Value) ).ToList();

                                    // For a row that is not barcode-level, zero matches are
                                    // replaced by one empty Voucher element, so the loop below
                                    // still runs once and builds the line from the row alone. With
                                    // three matches, only the first is kept, giving one line per
                                    // row. A barcode-level row keeps every match and yields one
                                    // line each, or no line when nothing matches.
                                    if (eleListWithBarcode != null && eleListWithBarcode.Count()== 0 && !isSerialNoProduct)
                                        eleListWithBarcode.Add(new XElement("Voucher"));
                                    else if (eleListWithBarcode != null && eleListWithBarcode.Count > 1 && !isSerialNoProduct)
                                        eleListWithBarcode = eleListWithBarcode.Take(1).ToList();

                                    foreach (XElement eleWithBarcode in eleListWithBarcode)
                                    {
                                        // A row that is not barcode-level passes at once, which
                                        // lets the attribute-less placeholder through. A
                                        // barcode-level row passes only when the element's Barcode
                                        // equals the row's LineInfo and both ProductIds agree.
                                        if (!isSerialNoProduct || 
                                            (eleWithBarcode.Attribute("Barcode") != null && rowXElement.Attribute("LineInfo") != null
                                            && eleWithBarcode.Attribute("ProductId") != null && rowXElement.Attribute("ProductId") != null && eleWithBarcode.Attribute("Barcode").Value.Equals(rowXElement.Attribute("LineInfo").Value) && eleWithBarcode.Attribute("ProductId").Value.Equals(rowXElement.Attribute("ProductId").Value)))
                                        {
                                            // isSchemeApply stays false while the fields below are
                                            // assigned and is set true only just before the line
                                            // is added to the list.
                                            RetailPOSBodyData rXSK = new RetailPOSBodyData(this);
                                            rXSK.isSchemeApply = false;
                                            // The product is loaded by its ProductId string, and
                                            // its Description is copied onto the line further
                                            // down.
                                            rXSK.Product = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ProductId").Value);

                                            // Three branches are chosen by RMA settings and
                                            // MenuItemId. RMA received needs EnableRMA,
                                            // transaction-level attributes and a passing
                                            // IsValidMenu check against RMAReceived. RMA issue
                                            // needs only EnableRMA and an exact match to RMAIssue.
                                            // Every other row maps CustomsDutyRate to MaxRate and
                                            // CustomsDuty to NLC. Attribute names are reused
                                            // columns here; in this branch FreeQty feeds
                                            // ExchangeRate and BED feeds PRate.
                                            if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableTransactionLevelProductAttributes && rowXElement.Attribute("MenuItemId") != null && (new VoucherDataHelper()).IsValidMenu((int)(MenuItemId.RMAReceived), Convert.ToInt32(rowXElement.Attribute("MenuItemId").Value)))
                                            {
                                                if (rowXElement.Attribute("FreeQty") != null)
                                                {
                                                    rXSK.ExchangeRate = Convert.ToDecimal(rowXElement.Attribute("FreeQty").Value);
                                                }

                                                if (rowXElement.Attribute("ProjectId") != null)
                                                {
                                                    // This changes the Id on whatever Currency object
                                                    // the new line already holds, whereas the issue
                                                    // branch replaces Currency with a looked-up record
                                                    // from FreeUnitId.
                                                    rXSK.Currency.Id = Convert.ToInt64(rowXElement.Attribute("ProjectId").Value);
                                                }
                                                
                                                if (rowXElement.Attribute("BED") != null)
                                                {
                                                    rXSK.PRate = Convert.ToDecimal(rowXElement.Attribute("BED").Value);
                                                }
                                                // A barcode-level line takes SalesRate from the
                                                // barcode element. Any other line takes it from
                                                // CustomsDuty on the row, while the issue branch
                                                // below uses AddlDuty instead.
                                                if (isSerialNoProduct)
                                                {
                                                    if (eleWithBarcode.Attribute("SalesRate") != null)
                                                    {
                                                        rXSK.SalesRate = Convert.ToDecimal(eleWithBarcode.Attribute("SalesRate").Value);
                                                    }

                                                }
                                                else
                                                {
                                                    if (rowXElement.Attribute("CustomsDuty") != null)
                                                    {
                                                        rXSK.SalesRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                                                    }
                                                }

                                                // In this branch CustomsDutyRate feeds RatioWithVAT
                                                // and AddlDuty feeds RatioWithoutVAT. The issue
                                                // branch uses AddlDutyRate for RatioWithoutVAT.
                                                if (rowXElement.Attribute("CustomsDutyRate") != null)
                                                {
                                                    rXSK.RatioWithVAT = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                                                }
                                                if (rowXElement.Attribute("AddlDuty") != null)
                                                {
                                                    rXSK.RatioWithoutVAT = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value);
                                                }
                                            }
                                            else if (LoginUserOptions.EnableRMA && rowXElement.Attribute("MenuItemId") != null && Convert.ToInt32(rowXElement.Attribute("MenuItemId").Value) == Convert.ToInt32(MenuItemId.RMAIssue))
                                            {
                                                // Issue mapping: CustomsDuty feeds PRate,
                                                // CustomsDutyRate feeds RatioWithVAT and
                                                // AddlDutyRate feeds RatioWithoutVAT.
                                                if (rowXElement.Attribute("CustomsDuty") != null)
                                                {
                                                    rXSK.PRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                                                }
                                                if (rowXElement.Attribute("CustomsDutyRate") != null)
                                                {
                                                    rXSK.RatioWithVAT = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                                                }
                                                if (rowXElement.Attribute("AddlDutyRate") != null)
                                                {
                                                    rXSK.RatioWithoutVAT = Convert.ToDecimal(rowXElement.Attribute("AddlDutyRate").Value);
                                                }
                                                if (isSerialNoProduct)
                                                {
                                                    if (eleWithBarcode.Attribute("SalesRate") != null)
                                                    {
                                                        rXSK.SalesRate = Convert.ToDecimal(eleWithBarcode.Attribute("SalesRate").Value);
                                                    }

                                                }
                                                else
                                                {
                                                    if (rowXElement.Attribute("AddlDuty") != null)
                                                    {
                                                        rXSK.SalesRate = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value);
                                                    }
                                                }
                                                // Currency and ExchangeRate set here can still be
                                                // replaced further down by CurrencyId and
                                                // ExchangeRate from the barcode element when the
                                                // line is barcode-level.
                                                if (rowXElement.Attribute("FreeUnitId") != null)
                                                {
                                                    rXSK.Currency = lh.GetCommonMstData(rowXElement.Attribute("FreeUnitId").Value);
                                                }
                                                if (rowXElement.Attribute("BEDRate") != null)
                                                {
                                                    rXSK.ExchangeRate = Convert.ToDecimal(rowXElement.Attribute("BEDRate").Value);
                                                }
                                            }
                                            else
                                            {
                                                // Neither RMA branch matched, so the row is an
                                                // ordinary pending line and only MaxRate and NLC
                                                // come from the duty columns.
                                                if (rowXElement.Attribute("CustomsDutyRate") != null)
                                                {
                                                    rXSK.MaxRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                                                }
                                                if (rowXElement.Attribute("CustomsDuty") != null)
                                                {
                                                    rXSK.NLC = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                                                }
                                            }
                                            // Unit is optional; when UnitId is absent, the line
                                            // keeps the Unit it was created with.
                                            if (rowXElement.Attribute("UnitId") != null)
                                            {
                                                rXSK.Unit = lh.GetCommonMstData(rowXElement.Attribute("UnitId").Value);
                                            }

                                            // TransId, VoucherNo and RNo are read without checks,
                                            // as are ContraAccountId, Rate, DiscRate and Disc
                                            // further down. A row lacking any of them throws,
                                            // which ends the fill and leaves earlier lines in
                                            // _bodyDataSource.
                                            rXSK.TransId = Convert.ToInt64(rowXElement.Attribute("TransId").Value);
                                            rXSK.VoucherNo = rowXElement.Attribute("VoucherNo").Value;
                                            rXSK.RNo = Convert.ToInt32(rowXElement.Attribute("RNo").Value);
                                            rXSK.Description = rXSK.Product.Description;
                                            // Only a positive ExecutiveId is looked up. The first
                                            // entry in ExecutiveList with that Id is used, and
                                            // when none matches, Executive keeps its default.
                                            if (rowXElement.Attribute("ExecutiveId") != null && Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value) > 0)
                                            {
                                                var lst = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value))).ToList();
                                                if (lst != null && lst.Count > 0)
                                                {
                                                    rXSK.Executive = lst[0];
                                                }
                                            }
                                            // SalesAccount is loaded from the database by
                                            // ContraAccountId.
                                            rXSK.SalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ContraAccountId").Value);
                                            // Quantity comes from the barcode element for a
                                            // barcode-level line and from the row otherwise.
                                            // QtyInBase is Qty times whatever CF the line holds at
                                            // this moment; for example, Qty 2 with CF 12 gives 24.
                                            // If Qty is absent, neither field is set.
                                            if (isSerialNoProduct)
                                            {
                                                if (eleWithBarcode.Attribute("Qty") != null)
                                                {
                                                    rXSK.Qty = Convert.ToDecimal(eleWithBarcode.Attribute("Qty").Value);
                                                    rXSK.QtyInBase = rXSK.Qty * rXSK.CF;
                                                }
                                            }
                                            else
                                            {
                                                if (rowXElement.Attribute("Qty") != null)
                                                {
                                                    rXSK.Qty = Convert.ToDecimal(rowXElement.Attribute("Qty").Value);
                                                    rXSK.QtyInBase = rXSK.Qty * rXSK.CF;
                                                }
                                            }
                                            // BEDRate feeds MinRate here on every line. On issue
                                            // lines it also fed ExchangeRate, so one attribute
                                            // sets two fields.
                                            if (rowXElement.Attribute("MRP") != null)
                                            {
                                                rXSK.MRP = Convert.ToDecimal(rowXElement.Attribute("MRP").Value);
                                            }
                                            if (rowXElement.Attribute("BEDRate") != null)
                                            {
                                                rXSK.MinRate = Convert.ToDecimal(rowXElement.Attribute("BEDRate").Value);
                                            }
                                            // Date1 is parsed by Convert.ToDateTime using the
                                            // current culture. ExpiryDateString is copied only
                                            // after ExpiryDate is set, so that the formatted value
                                            // reflects the new date.
                                            if (rowXElement.Attribute("Date1") != null)
                                            {
                                                rXSK.ExpiryDate = Convert.ToDateTime(rowXElement.Attribute("Date1").Value);
                                                rXSK.ExpiryDateString = rXSK.ExpiryDateAsddMMyyyy;
                                            }
                                            rXSK.Rate = Convert.ToDecimal(rowXElement.Attribute("Rate").Value);
                                            rXSK.DiscRate = Convert.ToDecimal(rowXElement.Attribute("DiscRate").Value);
                                            rXSK.Disc = Convert.ToDecimal(rowXElement.Attribute("Disc").Value);
                                            // LineInfo is already known to be present from the row
                                            // check above, so this always copies it.
                                            if (rowXElement.Attribute("LineInfo") != null)
                                            {
                                                rXSK.LineInfo = Convert.ToString(rowXElement.Attribute("LineInfo").Value);
                                            }
                                          
                                            if (rowXElement.Attribute("Narration1") != null)
                                            {
                                                rXSK.Narration1 = Convert.ToString(rowXElement.Attribute("Narration1").Value);
                                            }

                                           

                                            // A barcode-level line takes its descriptive
                                            // attributes, consignment number, part number,
                                            // exchange rate and currency from the matched barcode
                                            // element. Each is optional, and a present
                                            // ExchangeRate or CurrencyId overrides what an RMA
                                            // branch set.
                                            if (isSerialNoProduct)
                                            {
                                                if (eleWithBarcode.Attribute("ColorId") != null) rXSK.Color = lh.GetCommonMstData(eleWithBarcode.Attribute("ColorId").Value);
                                                if (eleWithBarcode.Attribute("SizeId") != null) rXSK.Size = lh.GetCommonMstData(eleWithBarcode.Attribute("SizeId").Value);
                                                if (eleWithBarcode.Attribute("BrandId") != null) rXSK.Brand = lh.GetCommonMstData(eleWithBarcode.Attribute("BrandId").Value);
                                                if (eleWithBarcode.Attribute("CategoryId") != null) rXSK.Category = lh.GetCommonMstData(eleWithBarcode.Attribute("CategoryId").Value);
                                                if (eleWithBarcode.Attribute("SubCategoryId") != null) rXSK.SubCategory = lh.GetCommonMstData(eleWithBarcode.Attribute("SubCategoryId").Value);

                                                if (eleWithBarcode.Attribute("ConsignmentNo") != null) rXSK.ConsignmentNo = eleWithBarcode.Attribute("ConsignmentNo").Value;
                                                if (eleWithBarcode.Attribute("PartNo2") != null) rXSK.PartNo2 = eleWithBarcode.Attribute("PartNo2").Value;

                                                if (eleWithBarcode.Attribute("ExchangeRate") != null)
                                                {
                                                    rXSK.ExchangeRate = Convert.ToDecimal(eleWithBarcode.Attribute("ExchangeRate").Value);
                                                }
                                                if (eleWithBarcode.Attribute("CurrencyId") != null)
                                                {
                                                    rXSK.Currency = lh.GetCommonMstData(eleWithBarcode.Attribute("CurrencyId").Value);
                                                }
                                            }
                                            else
                                            {
                                                // A line that is not barcode-level maps Narration3
                                                // to ConsignmentNo and Narration2 to PartNo2. It
                                                // requires ColorId, AreaId for Brand, SizeId, BeatId
                                                // for Category and RouteId for SubCategory on the
                                                // row.
                                                if (rowXElement.Attribute("Narration3") != null)
                                                {
                                                    rXSK.ConsignmentNo = Convert.ToString(rowXElement.Attribute("Narration3").Value);
                                                }
                                                if (rowXElement.Attribute("Narration2") != null)
                                                {
                                                    rXSK.PartNo2 = Convert.ToString(rowXElement.Attribute("Narration2").Value);
                                                }
                                                rXSK.Color = lh.GetCommonMstData(rowXElement.Attribute("ColorId").Value);
                                                rXSK.Brand = lh.GetCommonMstData(rowXElement.Attribute("AreaId").Value);
                                                rXSK.Size = lh.GetCommonMstData(rowXElement.Attribute("SizeId").Value);
                                                rXSK.Category = lh.GetCommonMstData(rowXElement.Attribute("BeatId").Value);
                                                rXSK.SubCategory = lh.GetCommonMstData(rowXElement.Attribute("RouteId").Value);
                                            }
                                                
                                            // Type, SubType, Style and Variant always come from
                                            // the pending row, whether or not the line is
                                            // barcode-level.
                                            if (rowXElement.Attribute("TypeId") != null) rXSK.Type = lh.GetCommonMstData(rowXElement.Attribute("TypeId").Value);
                                            if (rowXElement.Attribute("SubTypeId") != null) rXSK.SubType = lh.GetCommonMstData(rowXElement.Attribute("SubTypeId").Value);
                                            if (rowXElement.Attribute("StyleId") != null) rXSK.Style = lh.GetCommonMstData(rowXElement.Attribute("StyleId").Value);
                                            if (rowXElement.Attribute("VariantId") != null) rXSK.Variant = lh.GetCommonMstData(rowXElement.Attribute("VariantId").Value);

                                            // MarginRate feeds MarginPercentage and SDiscRate
                                            // feeds SaleDiscPercentage, each only when present.
                                            if (rowXElement.Attribute("MarginRate") != null) rXSK.MarginPercentage = Convert.ToDecimal(rowXElement.Attribute("MarginRate").Value);
                                            if (rowXElement.Attribute("SDiscRate") != null) rXSK.SaleDiscPercentage = Convert.ToDecimal(rowXElement.Attribute("SDiscRate").Value);
                                            
                                            if (rowXElement.Attribute("StyleNo") != null)
                                            {
                                                rXSK.StyleNo = rowXElement.Attribute("StyleNo").Value;
                                            }
                                            // PendingId and AgainstRNo both receive the same
                                            // PendingId value.
                                            if (rowXElement.Attribute("PendingId") != null)
                                            {
                                                rXSK.PendingId = Convert.ToInt64(rowXElement.Attribute("PendingId").Value);
                                                rXSK.AgainstRNo = Convert.ToInt64(rowXElement.Attribute("PendingId").Value);
                                            }

                                            // Barcode is set from the row's LineInfo. For a
                                            // barcode-level line this equals the matched element's
                                            // Barcode, because the filter required it.
                                            rXSK.Barcode = rowXElement.Attribute("LineInfo").Value;
                                            rXSK.isSchemeApply = true;
                                            // Lines are appended in document order, and the list
                                            // is not cleared here, so calling the method again
                                            // adds the lines a second time.
                                            _bodyDataSource.Add(rXSK);
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Copies header values from only the first child of dataXElement, and only when exactly
        /// one pending list is selected. With zero or several lists, or no children, _headerData is
        /// left untouched.
        /// </summary>
        public void HeaderFillingProcessForPendings(XElement dataXElement, int selectedPendingListsCount)
        {
            if (selectedPendingListsCount == 1)
            {
                List<XElement> xelementList = dataXElement.Elements().ToList();
                if (xelementList != null && xelementList.Count > 0)
                {
                    // Each id attribute is applied only when present and greater than zero, so 0
                    // leaves the current header value in place, while a non-numeric value throws.
                    // Location and StorageBin are resolved by GetCommonMstData, and most other ids
                    // are matched against the view model's own lists.
                    if (xelementList[0].Attribute("LocationId") != null && Convert.ToInt64(xelementList[0].Attribute("LocationId").Value) > 0)
                        _headerData.Location = lh.GetCommonMstData(xelementList[0].Attribute("LocationId").Value);
                    if (xelementList[0].Attribute("BinId") != null && Convert.ToInt64(xelementList[0].Attribute("BinId").Value) > 0)
                        _headerData.StorageBin = lh.GetCommonMstData(xelementList[0].Attribute("BinId").Value);
                    if (xelementList[0].Attribute("ExchangeRateTypeId") != null && Convert.ToInt64(xelementList[0].Attribute("ExchangeRateTypeId").Value) > 0)
                        _headerData.ExchangeRateType = lh.GetCommonMstDataByGivenList(xelementList[0].Attribute("ExchangeRateTypeId").Value, ExchangeRateTypeList);
                    if (xelementList[0].Attribute("ContraAccountId") != null && Convert.ToInt64(xelementList[0].Attribute("ContraAccountId").Value) > 0)
                    {
                        // The contra account is loaded from the database first and then checked
                        // with ValidateWithGivenIdAndList against SalesAccountList, and the result
                        // becomes the header's SalesAccount.
                        CommonMstData mstObj = lh.GetMasterDataFromDataBaseUsingMstId(xelementList[0].Attribute("ContraAccountId").Value);
                        _headerData.SalesAccount = lh.ValidateWithGivenIdAndList(mstObj, SalesAccountList);
                    }
                    if (xelementList[0].Attribute("TaxClassId") != null && Convert.ToInt64(xelementList[0].Attribute("TaxClassId").Value) > 0)
                        _headerData.TaxClass = lh.GetCommonMstDataByGivenList(xelementList[0].Attribute("TaxClassId").Value, TaxClassList);
                    if (xelementList[0].Attribute("PriceListId") != null && Convert.ToInt64(xelementList[0].Attribute("PriceListId").Value) > 0)
                        _headerData.PriceList = lh.GetCommonMstDataByGivenList(xelementList[0].Attribute("PriceListId").Value, PriceListList);
                    if (xelementList[0].Attribute("VoucherTypeId") != null && Convert.ToInt64(xelementList[0].Attribute("VoucherTypeId").Value) > 0)
                        _headerData.VoucherType = lh.GetCommonMstDataByGivenList(xelementList[0].Attribute("VoucherTypeId").Value, VoucherTypeList);
                    if (xelementList[0].Attribute("AgentId") != null && Convert.ToInt64(xelementList[0].Attribute("AgentId").Value) > 0)
                        _headerData.Agent = lh.GetCommonMstDataByGivenList(xelementList[0].Attribute("AgentId").Value, AgentList);
                    if (xelementList[0].Attribute("TransporterId") != null && Convert.ToInt64(xelementList[0].Attribute("TransporterId").Value) > 0)
                        _headerData.Transporter = lh.GetCommonMstDataByGivenList(xelementList[0].Attribute("TransporterId").Value, TransporterList);
                    if (xelementList[0].Attribute("ExecutiveId") != null && Convert.ToInt64(xelementList[0].Attribute("ExecutiveId").Value) > 0)
                        _headerData.Executive = lh.GetCommonMstDataByGivenList(xelementList[0].Attribute("ExecutiveId").Value, ExecutiveList);
                    // Text fields are copied as-is, including empty strings. RefBillDate and
                    // LRDate are parsed by Convert.ToDateTime and throw on unparsable text.
                    if (xelementList[0].Attribute("RefBillNo") != null)
                        _headerData.RefBillNo = xelementList[0].Attribute("RefBillNo").Value;

                    if (xelementList[0].Attribute("RefBillDate") != null)
                        _headerData.RefBillDate = Convert.ToDateTime(xelementList[0].Attribute("RefBillDate").Value);
                    if (xelementList[0].Attribute("LRNo") != null)
                        _headerData.LRNo = xelementList[0].Attribute("LRNo").Value;

                    if (xelementList[0].Attribute("LRDate") != null)
                        _headerData.LRDate = Convert.ToDateTime(xelementList[0].Attribute("LRDate").Value);
                    // Header fields are reused for transport data: Broker goes to Address1,
                    // WayBill to Address2, Vehicle to Address3 and Driver to Email.
                    if (xelementList[0].Attribute("Broker") != null)
                    {   
                        _headerData.Address1 = xelementList[0].Attribute("Broker").Value;
                    }                    
                    if (xelementList[0].Attribute("WayBill") != null)
                    {
                        _headerData.Address2 = xelementList[0].Attribute("WayBill").Value;
                    }
                    if (xelementList[0].Attribute("Vehicle") != null)
                    {
                        _headerData.Address3 = xelementList[0].Attribute("Vehicle").Value;
                    }
                    if (xelementList[0].Attribute("Driver") != null)
                    {
                        _headerData.Email = xelementList[0].Attribute("Driver").Value;
                    }
                    // Remarks is copied last, and only when the attribute exists, so a missing
                    // Remarks keeps the header's existing text.
                    if (xelementList[0].Attribute("Remarks") != null)
                        _headerData.Remarks = xelementList[0].Attribute("Remarks").Value;
                }
            }
        }
   }
}
