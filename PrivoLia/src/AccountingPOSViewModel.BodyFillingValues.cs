/*
 * Turns a product-rows XML element into line items for the accounting POS grid, building one
 * AccountingPOSBodyData per "ProductsData" child and appending it to _bodyDataSource. Values come
 * first from nested "ProductsBarcodesData" elements and then from the row's own attributes. Later
 * assignments overwrite earlier ones, so the order of the blocks decides which source wins for a
 * field. The notCopyVNo argument and the isMultipleCopyVNo field choose between filling pending
 * and tax fields, re-pricing copied lines, and gathering lines from several vouchers. Master
 * records are resolved through lh and the view model's cached lists, and RMA serial records are
 * attached when that option is on.
 */
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Xml.Linq;
namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {
        /// <summary>
        /// Reads product rows in document order. Attributes read without a null check must be
        /// present on every ProductsData row: ProductId, RNo, ContraAccountId, Qty, AddlDiscRate,
        /// AddlDisc, Rate, Gross, DiscRate, Disc, ColorId, AreaId, SizeId, BeatId, RouteId and
        /// LineInfo. If one is missing, the call throws a NullReferenceException part way through,
        /// and rows already added stay in the grid. Numeric text is parsed with Convert, so it
        /// follows the current culture.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, bool notCopyVNo)
        {
            // In multi-copy mode the existing lines are kept, so rows from each copied voucher
            // pile up in the grid; otherwise the grid is rebuilt from scratch on every call.
            if (isMultipleCopyVNo == false) _bodyDataSource.Clear();
            // Only direct children named "ProductsData" become lines; any other child element is
            // skipped.
            foreach (XElement rowXElement in productsXEle.Elements())
            {
                if (rowXElement.Name.ToString() == "ProductsData")
                {
                    // isSchemeApply is held false while the fields below are assigned and is set
                    // true only once the line is complete, just before it is added.
                    AccountingPOSBodyData body = new AccountingPOSBodyData(this);
                    body.isSchemeApply = false;
                    // Scans grandchildren of the row (children of its child elements), so
                    // ProductsBarcodesData sits one level below a wrapper. Each match writes the
                    // same fields, so with several matches the last one wins.
                    foreach (XElement columnXEle in rowXElement.Elements().Elements<XElement>())
                    {
                        if (columnXEle.Name.ToString() == "ProductsBarcodesData")
                        {
                            if (columnXEle.Attribute("PRate") != null) body.PRate = Convert.ToDecimal(columnXEle.Attribute("PRate").Value);
                            if (columnXEle.Attribute("SalesRate") != null)
                            {
                                // SalesRate and SRate start equal here; later blocks may change
                                // SalesRate alone.
                                body.SalesRate = Convert.ToDecimal(columnXEle.Attribute("SalesRate").Value);
                                body.SRate = Convert.ToDecimal(columnXEle.Attribute("SalesRate").Value);
                            }
                            if (columnXEle.Attribute("RatioWithVAT") != null) body.RatioWithVAT = Convert.ToDecimal(columnXEle.Attribute("RatioWithVAT").Value);
                            if (columnXEle.Attribute("RatioWithoutVAT") != null) body.RatioWithoutVAT = Convert.ToDecimal(columnXEle.Attribute("RatioWithoutVAT").Value);
                            if (columnXEle.Attribute("CurrencyId") != null) body.Currency = lh.GetMasterDataFromDataBaseUsingMstId(columnXEle.Attribute("CurrencyId").Value);
                            // Convert.ToBoolean on a string takes "True"/"False" text. The
                            // row-level FreeUnitId below is parsed as an integer instead and
                            // replaces this value when it is numeric.
                            if (columnXEle.Attribute("FreeUnitId") != null) body.FromExcessAdvWindow = Convert.ToBoolean(columnXEle.Attribute("FreeUnitId").Value);
                            if (columnXEle.Attribute("ExchangeRate") != null) body.ExchangeRate = Convert.ToDecimal(columnXEle.Attribute("ExchangeRate").Value);
                            if (columnXEle.Attribute("SchemeQty") != null) body.SchemeQty = Convert.ToDecimal(columnXEle.Attribute("SchemeQty").Value);
                            if (columnXEle.Attribute("SchemeDiscRate") != null) body.BSchemeDiscRate = Convert.ToDecimal(columnXEle.Attribute("SchemeDiscRate").Value);
                        }
                    }
                    if (isMultipleCopyVNo)
                    {
                        // TransId and VoucherNo are kept per line only in multi-copy mode, where
                        // lines from different vouchers share the grid.
                        if (rowXElement.Attribute("TransId") != null) body.TransId = Convert.ToInt64(rowXElement.Attribute("TransId").Value);
                        if (rowXElement.Attribute("VoucherNo") != null) body.VoucherNo = rowXElement.Attribute("VoucherNo").Value;
                    }
                    // Product is resolved before anything that reads body.Product, such as
                    // Description, the copy re-pricing and the RMA serial lookup further down.
                    body.Product = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ProductId").Value);
                    if (rowXElement.Attribute("FreeUnitId") != null)
                    {
                        int valueInt;
                        // Any nonzero integer gives true and zero gives false; non-numeric text
                        // leaves the value taken from the barcode element untouched.
                        if (int.TryParse(rowXElement.Attribute("FreeUnitId").Value, out valueInt)) body.FromExcessAdvWindow = Convert.ToBoolean(valueInt);
                    }
                    // Chooses one of three mappings for the duty and rate attributes. The first
                    // applies when RMA and transaction-level attributes are on and the source menu
                    // item is valid against Delivery Challan. The second applies when RMA is on
                    // and the source is exactly Gate Entry. Otherwise the default scheme and rate
                    // mapping is used.
                    if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableTransactionLevelProductAttributes && rowXElement.Attribute("MenuItemId") != null
                        && new VoucherDataHelper().IsValidMenu(Convert.ToInt32(LandevelEnums.MenuItemId.DeliveryChallan), Convert.ToInt32(rowXElement.Attribute("MenuItemId").Value)))
                    {
                        if (rowXElement.Attribute("FreeQty") != null) body.ExchangeRate = Convert.ToDecimal(rowXElement.Attribute("FreeQty").Value);
                        // Sets the Id on the Currency object the line already holds rather than
                        // replacing it, so this relies on body.Currency being non-null at this
                        // point.
                        if (rowXElement.Attribute("ProjectId") != null) body.Currency.Id = Convert.ToInt64(rowXElement.Attribute("ProjectId").Value);
                        if (rowXElement.Attribute("BED") != null) body.PRate = Convert.ToDecimal(rowXElement.Attribute("BED").Value);
                        // BED also becomes the bill discount only when the current screen is a
                        // Quotation and the summary's ApplyTotalBillDisc is nonzero.
                        if (rowXElement.Attribute("BED") != null && _menuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.Quotation))
                        {
                            if (_summaryData.ApplyTotalBillDisc != 0) body.BillDisc = Convert.ToDecimal(rowXElement.Attribute("BED").Value);
                        }
                        if (rowXElement.Attribute("CustomsDuty") != null) body.SalesRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                        if (rowXElement.Attribute("CustomsDutyRate") != null) body.RatioWithVAT = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                        if (rowXElement.Attribute("AddlDuty") != null) body.RatioWithoutVAT = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value);
                    }
                    else if (LoginUserOptions.EnableRMA && rowXElement.Attribute("MenuItemId") != null
                        && Convert.ToInt32(rowXElement.Attribute("MenuItemId").Value) == Convert.ToInt32(LandevelEnums.MenuItemId.GateEntry))
                    {
                        // Fills the same targets as the branch above but from other attributes.
                        // Here CustomsDuty gives PRate and AddlDuty gives SalesRate, Currency is
                        // looked up as common master data from FreeUnitId, and BEDRate gives
                        // ExchangeRate.
                        if (rowXElement.Attribute("CustomsDuty") != null) body.PRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                        if (rowXElement.Attribute("CustomsDutyRate") != null) body.RatioWithVAT = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                        if (rowXElement.Attribute("AddlDutyRate") != null) body.RatioWithoutVAT = Convert.ToDecimal(rowXElement.Attribute("AddlDutyRate").Value);
                        if (rowXElement.Attribute("AddlDuty") != null) body.SalesRate = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value);
                        if (rowXElement.Attribute("FreeUnitId") != null) body.Currency = lh.GetCommonMstData(rowXElement.Attribute("FreeUnitId").Value);
                        if (rowXElement.Attribute("BEDRate") != null) body.ExchangeRate = Convert.ToDecimal(rowXElement.Attribute("BEDRate").Value);
                    }
                    else
                    {
                        if (rowXElement.Attribute("ProjectId") != null)
                        {
                            // Picks the first scheme type whose Id equals ProjectId; no match
                            // leaves SchemeType as it was.
                            List<MstType> SchemeList = SchemeTypeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ProjectId").Value))).ToList();
                            if (SchemeList != null && SchemeList.Count > 0)
                            {
                                body.SchemeType = SchemeList[0];
                            }
                        }
                        if (rowXElement.Attribute("CustomsDutyRate") != null) body.MaxRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                        if (rowXElement.Attribute("CustomsDuty") != null) body.NLC = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                    }
                    if (rowXElement.Attribute("UnitId") != null) body.Unit = lh.GetCommonMstData(rowXElement.Attribute("UnitId").Value);
                    // RNo is read without a check and must be an integer.
                    body.RNo = Convert.ToInt32(rowXElement.Attribute("RNo").Value);
                    if (rowXElement.Attribute("AgentId") != null)
                    {
                        int value;
                        // On a failed parse TryParse sets value to 0, so non-numeric AgentId text
                        // gives RefProductRNo 0 rather than an exception.
                        int.TryParse(rowXElement.Attribute("AgentId").Value, out value);
                        body.RefProductRNo = value;
                    }

                    body.Description = body.Product.Description;
                    // Only a positive ExecutiveId is used; 0 or a negative id leaves Executive
                    // unset.
                    if (rowXElement.Attribute("ExecutiveId") != null && Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value) > 0)
                    {
                        CommonMstData set = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ExecutiveId").Value);
                        // Adds the loaded record when Contains does not find it, then takes the
                        // first list entry with that Id. That entry may be an earlier instance
                        // already in the list rather than the one just loaded.
                        if (!ExecutiveList.Contains(set)) ExecutiveList.Add(set);
                        List<CommonMstData> ExecutiveData = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value))).ToList();
                        if (ExecutiveData != null && ExecutiveData.Count > 0)
                        {
                            body.Executive = ExecutiveData[0];
                        }
                    }
                    body.SalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ContraAccountId").Value);

                    // A lookup that yields Id 0, for example ContraAccountId "0", falls back to
                    // the header's sales account.
                    if (body.SalesAccount.Id == 0)
                    {
                        body.SalesAccount = _headerData.SalesAccount;
                    }

                    // Color and Size picked here from ColorList and SizeList are replaced by the
                    // unconditional ColorId and SizeId lookups through lh further down.
                    if (rowXElement.Attribute("ColorId") != null && Convert.ToInt64(rowXElement.Attribute("ColorId").Value) > 0)
                    {
                        List<CommonMstData> dataList = ColorList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ColorId").Value))).ToList();

                        if (dataList != null && dataList.Count > 0)
                        {
                            body.Color = dataList[0];
                        }
                    }
                    if (rowXElement.Attribute("SizeId") != null && Convert.ToInt64(rowXElement.Attribute("SizeId").Value) > 0)
                    {
                        List<CommonMstData> dataList = SizeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("SizeId").Value))).ToList();

                        if (dataList != null && dataList.Count > 0)
                        {
                            body.Size = dataList[0];
                        }
                    }

                    body.Qty = Convert.ToDecimal(rowXElement.Attribute("Qty").Value);
                    // Base quantity is Qty times the line's CF as it stands after Product and Unit
                    // are assigned. For example, Qty 3 in a unit with CF 12 gives 36.
                    body.QtyInBase = body.Qty * body.CF;

                    // Pending quantity is set only outside copy mode. With RMA on and the
                    // barcode-type check passing, it stays in entered units (3 in the example
                    // above); otherwise it is in base units (36).
                    if (notCopyVNo)
                    {
                        if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(body.IsSerialNoProduct))
                        {
                            body.PendingRaisedQty = body.Qty;
                        }
                        else
                        {
                            body.PendingRaisedQty = body.QtyInBase;
                        }
                    }

                    if (rowXElement.Attribute("ReturnedQty") != null) body.ReturnQty = Convert.ToDecimal(rowXElement.Attribute("ReturnedQty").Value);
                    if (rowXElement.Attribute("TransporterId") != null) body.Scheme = lh.GetCommonMstData(rowXElement.Attribute("TransporterId").Value);
                    if (rowXElement.Attribute("MRP") != null) body.MRP = Convert.ToDecimal(rowXElement.Attribute("MRP").Value);
                    // BEDRate fills MinRate for every row; in the Gate Entry branch the same
                    // attribute also set ExchangeRate.
                    if (rowXElement.Attribute("BEDRate") != null) body.MinRate = Convert.ToDecimal(rowXElement.Attribute("BEDRate").Value);
                    if (rowXElement.Attribute("Date1") != null)
                    {
                        body.ExpiryDate = Convert.ToDateTime(rowXElement.Attribute("Date1").Value);
                        // The display string is refreshed right after the date because it is
                        // derived from ExpiryDateAsddMMyyyy.
                        body.ExpiryDateString = body.ExpiryDateAsddMMyyyy;
                    }
                    // The returnable balance starts as the full line quantity.
                    body.ReturnBalance = body.Qty;
                    // AddlDiscRate and AddlDisc are read here without a check and feed Margin and
                    // PurchaseRate; the same values go to AddlDiscRate and AddlDisc a few lines
                    // below.
                    body.Margin = Convert.ToDecimal(rowXElement.Attribute("AddlDiscRate").Value);
                    body.PurchaseRate = Convert.ToDecimal(rowXElement.Attribute("AddlDisc").Value);
                    body.Rate = Convert.ToDecimal(rowXElement.Attribute("Rate").Value);
                    body.Gross = Convert.ToDecimal(rowXElement.Attribute("Gross").Value);
                    body.DiscRate = Convert.ToDecimal(rowXElement.Attribute("DiscRate").Value);
                    body.Disc = Convert.ToDecimal(rowXElement.Attribute("Disc").Value);
                    // FreeQty fills DiscPerQty here; in the first RMA branch it also set
                    // ExchangeRate.
                    if (rowXElement.Attribute("FreeQty") != null)
                        body.DiscPerQty = Convert.ToDecimal(rowXElement.Attribute("FreeQty").Value);
                    if (rowXElement.Attribute("AddlDiscRate") != null) body.AddlDiscRate = Convert.ToDecimal(rowXElement.Attribute("AddlDiscRate").Value);
                    if (rowXElement.Attribute("AddlDisc") != null) body.AddlDisc = Convert.ToDecimal(rowXElement.Attribute("AddlDisc").Value);
                    // Tax rates and the per-unit bill discount are taken from the row only outside
                    // copy mode; when copying, the line keeps whatever rates it already holds.
                    if (notCopyVNo)
                    {
                        if (rowXElement.Attribute("SHEdCessRate") != null)
                        {
                            // Only a positive rate replaces the line's rate, so 0 or a negative
                            // value keeps the existing one; the same rule holds for VAT, CST and
                            // service tax below.
                            if (Convert.ToDecimal(rowXElement.Attribute("SHEdCessRate").Value) > 0)
                            {
                                body.LevyRate = Convert.ToDecimal(rowXElement.Attribute("SHEdCessRate").Value);
                            }
                        }
                        if (rowXElement.Attribute("VATRate") != null)
                        {
                            if (Convert.ToDecimal(rowXElement.Attribute("VATRate").Value) > 0)
                            {
                                body.VATRate = Convert.ToDecimal(rowXElement.Attribute("VATRate").Value);
                            }
                        }
                        if (rowXElement.Attribute("CSTRate") != null)
                        {
                            if (Convert.ToDecimal(rowXElement.Attribute("CSTRate").Value) > 0)
                            {
                                body.CSTRate = Convert.ToDecimal(rowXElement.Attribute("CSTRate").Value);
                            }
                        }
                        if (rowXElement.Attribute("ServiceTaxRate") != null)
                        {
                            if (Convert.ToDecimal(rowXElement.Attribute("ServiceTaxRate").Value) > 0)
                            {
                                body.STRate = Convert.ToDecimal(rowXElement.Attribute("ServiceTaxRate").Value);
                            }
                        }
                        // The positive-quantity check avoids dividing by zero. For example,
                        // AddlDuty 50 over Qty 4 gives 12.5 per unit, while Qty 0 leaves the field
                        // unchanged.
                        if (body.Qty > 0)
                        {
                            if (rowXElement.Attribute("AddlDuty") != null) body.BillDiscAfterNetPerQty = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value) / body.Qty;
                        }
                    }
                    if (rowXElement.Attribute("LineInfo") != null) body.LineInfo = Convert.ToString(rowXElement.Attribute("LineInfo").Value);
                    if (rowXElement.Attribute("Narration1") != null) body.Narration1 = Convert.ToString(rowXElement.Attribute("Narration1").Value);
                    if (rowXElement.Attribute("Narration3") != null) body.ConsignmentNo = Convert.ToString(rowXElement.Attribute("Narration3").Value);
                    if (rowXElement.Attribute("Narration2") != null) body.PartNo2 = Convert.ToString(rowXElement.Attribute("Narration2").Value);
                    if (rowXElement.Attribute("Narration4") != null) body.Narration4 = rowXElement.Attribute("Narration4").Value;
                    if (rowXElement.Attribute("Narration5") != null) body.Narration5 = rowXElement.Attribute("Narration5").Value;

                    // These lookups run for every row and need ColorId, AreaId, SizeId, BeatId and
                    // RouteId present. Color and Size set here replace the ones chosen from the
                    // cached lists above.
                    body.Color = lh.GetCommonMstData(rowXElement.Attribute("ColorId").Value);
                    body.Brand = lh.GetCommonMstData(rowXElement.Attribute("AreaId").Value);
                    body.Size = lh.GetCommonMstData(rowXElement.Attribute("SizeId").Value);
                    body.Category = lh.GetCommonMstData(rowXElement.Attribute("BeatId").Value);
                    body.SubCategory = lh.GetCommonMstData(rowXElement.Attribute("RouteId").Value);
                    if (rowXElement.Attribute("TypeId") != null) body.Type = lh.GetCommonMstData(rowXElement.Attribute("TypeId").Value);
                    if (rowXElement.Attribute("SubTypeId") != null) body.SubType = lh.GetCommonMstData(rowXElement.Attribute("SubTypeId").Value);
                    if (rowXElement.Attribute("StyleId") != null) body.Style = lh.GetCommonMstData(rowXElement.Attribute("StyleId").Value);
                    if (rowXElement.Attribute("VariantId") != null) body.Variant = lh.GetCommonMstData(rowXElement.Attribute("VariantId").Value);
                    // HoldPRate and HoldSRate, when present, override the PRate and SalesRate set
                    // from the barcode element or the branches above.
                    if (rowXElement.Attribute("HoldPRate") != null) body.PRate = Convert.ToDecimal(rowXElement.Attribute("HoldPRate").Value);
                    if (rowXElement.Attribute("HoldSRate") != null) body.SalesRate = Convert.ToDecimal(rowXElement.Attribute("HoldSRate").Value);
                    if (rowXElement.Attribute("MarginRate") != null) body.MarginPercentage = Convert.ToDecimal(rowXElement.Attribute("MarginRate").Value);
                    if (rowXElement.Attribute("SDiscRate") != null) body.SaleDiscPercentage = Convert.ToDecimal(rowXElement.Attribute("SDiscRate").Value);
                    if (rowXElement.Attribute("PendingId") != null)
                    {
                        // PendingId fills both PendingId and AgainstRNo with the same number.
                        body.PendingId = Convert.ToInt64(rowXElement.Attribute("PendingId").Value);
                        body.AgainstRNo = Convert.ToInt64(rowXElement.Attribute("PendingId").Value);
                    }
                    if (rowXElement.Attribute("EdCessRate") != null)
                    {
                        // The line's tax type decides where the cess goes: VAT level 2 and level
                        // 2/3 types put it in CessRate, and every other type puts it in
                        // EdCessRate.
                        if (body.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.VAT_LEVEL_2_3_IN)) || body.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.VAT_LEVEL_2_IN)))
                            body.CessRate = Convert.ToDecimal(rowXElement.Attribute("EdCessRate").Value);
                        else
                            body.EdCessRate = Convert.ToDecimal(rowXElement.Attribute("EdCessRate").Value);

                    }
                    if (rowXElement.Attribute("SHEdCess") != null) body.AddlComm = Convert.ToDecimal(rowXElement.Attribute("SHEdCess").Value);
                    // Barcode takes the LineInfo text, read here without a check. The RMA loop
                    // below may replace it with a serial number.
                    body.Barcode = rowXElement.Attribute("LineInfo").Value;
                    if (rowXElement.Attribute("RackId") != null) body.Rack = lh.GetCommonMstData(rowXElement.Attribute("RackId").Value);
                    if (rowXElement.Attribute("StyleNo") != null) body.StyleNo = rowXElement.Attribute("StyleNo").Value;

                    if (rowXElement.Attribute("UPLUG") != null) body.UPLUG = Convert.ToInt32(rowXElement.Attribute("UPLUG").Value);

                    // DepartmentId is parsed as an integer, and any nonzero value marks free
                    // quantity as given; non-numeric text throws a FormatException.
                    if (rowXElement.Attribute("DepartmentId") != null) body.FreeQtyGiven = Convert.ToBoolean(Convert.ToInt32(rowXElement.Attribute("DepartmentId").Value));

                    // ByProduct is loaded only for a positive WarehouseId.
                    if (rowXElement.Attribute("WarehouseId") != null && Convert.ToInt64(rowXElement.Attribute("WarehouseId").Value) > 0)
                        body.ByProduct = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("WarehouseId").Value);

                    // In copy mode with FBRCVNo equal to 1 and a source menu valid against
                    // Delivery Challan, the sales rate is re-fetched. The fetch uses barcode, BED,
                    // MRP, expiry, margin, discount, color, size, rack, style and UPLUG gathered
                    // above, so it must stay after those assignments. BED, Color, Size and Rack
                    // must be non-null here.
                    if (notCopyVNo == false && _summaryData.FBRCVNo == 1 && rowXElement.Attribute("MenuItemId") != null
                       && new VoucherDataHelper().IsValidMenu(Convert.ToInt32(LandevelEnums.MenuItemId.DeliveryChallan), Convert.ToInt32(rowXElement.Attribute("MenuItemId").Value)))
                    {
                        body.SalesRate = _mph.GetLatestBarcodeSalesRateForCopyVNo(body.Product.Id, _headerData.StorageBin.Id,
                            body.Barcode, Convert.ToDecimal(rowXElement.Attribute("BED").Value), body.MRP, body.ExpiryDateAsyyyyMMdd, body.MarginPercentage,
                            body.SaleDiscPercentage, body.Color.Id, body.Size.Id, body.Rack.Id, body.StyleNo, body.UPLUG);

                        body.SRate = body.SalesRate;
                        // Rate takes the fetched rate only when it is positive. If Rate is still
                        // 0, the line recomputes rate, MRP and discount rate. For example, a
                        // fetched 0 with row Rate 25 keeps 25, while a fetched 0 with row Rate 0
                        // triggers the recompute.
                        if (body.SalesRate > 0) body.Rate = body.SalesRate;
                        if (body.Rate == 0) body.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    if (isMultipleCopyVNo)
                    {
                        // In multi-copy mode the stock balance of the line's product is read for
                        // the header's branch, location and storage bin, so those header values
                        // must already be set.
                        body.Balance = body.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, body.Product);
                    }

                    if (LoginUserOptions.EnableRMA)
                    {
                        if (rowXElement.HasElements)
                        {
                            // Serial records are read only when FreeUnitId is exactly the text
                            // "1"; "True" does not match. FreeUnitId is read without a null check
                            // here, so any row with child elements must carry it when RMA is on.
                            if (rowXElement.Attribute("FreeUnitId").Value == "1")
                            {
                                // Scans direct children here, unlike the grandchildren scanned
                                // earlier for ProductsBarcodesData.
                                foreach (XElement columnXEle in rowXElement.Elements())
                                {
                                    if (columnXEle.Name.ToString() == "RMAData")
                                    {
                                        RMAData rmaData = new RMAData();
                                        // Each RMAData element must carry a Barcode attribute; the
                                        // other RMA attributes are optional.
                                        rmaData.SerialNo = columnXEle.Attribute("Barcode").Value;
                                        if (columnXEle.Attribute("VoucherNo") != null) rmaData.VoucherNo = columnXEle.Attribute("VoucherNo").Value;
                                        if (columnXEle.Attribute("Date") != null) rmaData.Date = columnXEle.Attribute("Date").Value;
                                        if (columnXEle.Attribute("Details") != null) rmaData.Details = columnXEle.Attribute("Details").Value;
                                        if (columnXEle.Attribute("AgainstTransId") != null) rmaData.AgainstTransId = Convert.ToInt64(columnXEle.Attribute("AgainstTransId").Value);
                                        body.RMADataSource.Add(rmaData);
                                        // Base-unit data is fetched once per RMAData element. When
                                        // the product's serial type equals BarCode, the line's
                                        // Barcode becomes the serial number, so with several
                                        // RMAData elements the last one wins.
                                        MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(body.Product.Id);
                                        if (mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.BarCode))) body.Barcode = rmaData.SerialNo;
                                    }
                                }
                            }
                        }
                    }

                    body.isSchemeApply = true;
                    _bodyDataSource.Add(body);
                    if (isMultipleCopyVNo)
                    {
                        // Runs only after the line is in _bodyDataSource, so the multi-copy
                        // handling sees it as part of the grid.
                        FillingForMultipleCopyVoucherDetails(body);
                    }
                }
            }
        }


    }
}
