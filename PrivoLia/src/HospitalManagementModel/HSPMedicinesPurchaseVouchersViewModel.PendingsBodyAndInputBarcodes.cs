/*
 * Turns pending voucher lines held in XML into rows of the purchase body grid, and turns those
 * rows back into barcode XML. BodyFillingValuesForPendings first clears `_bodyDataSource` or drops
 * its last row. It then builds one body row per "ProductsData" child, resolving ids through `lh`,
 * `_mph` and the view model's lookup lists, and ends by appending a fresh row through
 * AddNewRowToTheDataGridWithHeaderMstValues. The two barcode methods walk `_bodyDataSource` in
 * order and emit an "AccountingBarcodes" element with one child per row. Everything shares
 * `_bodyDataSource` and `_headerData`, and the barcode methods also read `_menuItemId` and
 * `_transId`.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Linq;
using TalleTor;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using BrivaVio;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesPurchaseVouchersViewModel
    {
        /// <summary>
        /// Fills the body from a pending document; pendingType is stored on every built row as its
        /// integer value, and it decides how PAVPQty is derived further down.
        /// </summary>
        public void BodyFillingValuesForPendings(XElement productsXEle, bool clearingRequired, LandevelEnums.PendingType pendingType)
        {
            if (clearingRequired)
            {
                // A clearing load replaces every existing row, so earlier lines are not kept
                // alongside the pending ones.
                _bodyDataSource.Clear();
            }
            else
            {
                // Otherwise only the last row is removed; the new lines then go before the row
                // this method appends at the end. The data source must hold at least one row here,
                // because on an empty source the index would be -1.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            // Iterates direct children only; each qualifying child becomes exactly one row, in
            // document order.
            foreach (var billItem in productsXEle.Elements())
            {
                // Name.ToString() includes any namespace, so only a plain "ProductsData" element
                // matches; other children are skipped here, though the PreviousQty sums below
                // still scan them.
                if (billItem.Name.ToString() == "ProductsData")
                {
                    MedicinesPurchaseVouchersBodyData billItemData = new MedicinesPurchaseVouchersBodyData(this);

                    // ProductId is required; without it the attribute is null and reading Value
                    // throws before the row is added.
                    billItemData.Product = lh.GetMasterDataFromDataBaseUsingMstId(billItem.Attribute("ProductId").Value);

                    // When the new row has no group type yet, one is built from the product's
                    // ParentId and group name.
                    if (billItemData.ProductsGroupMstType == null)
                    {
                        MstType mstTypeData = new MstType();
                        mstTypeData.Id = billItemData.Product.ParentId;
                        mstTypeData.Name = billItemData.Product.Group.Name;
                        List<MstType> filteredList = new List<MstType>();
                        // ToList never returns null, so the null check that follows always passes
                        // and only the count matters.
                        filteredList = ProductGroupList.Where(x => x.Id.Equals(mstTypeData.Id)).ToList();
                        // The group is added to ProductGroupList only when no entry with the same
                        // Id exists, which keeps that list free of duplicates across lines and
                        // across repeated loads.
                        if (filteredList != null && filteredList.Count == 0) { ProductGroupList.Add(mstTypeData); }
                        billItemData.ProductsGroupMstType = mstTypeData;
                    }

                    // RNo is required and must parse as an int.
                    billItemData.RNo = Convert.ToInt32(billItem.Attribute(XName.Get("RNo")).Value);
                    // Product attributes come from `_mph` by product id; only their Category is
                    // used, copied into ProCategory.
                    ItemAttributesData itemAttrsData = _mph.GetMstAttributesDataByGivenId(billItemData.Product.Id);

                    billItemData.ProCategory = itemAttrsData.Category;

                    // The optional attributes below are copied only when present, so a missing one
                    // leaves the row's default in place. AreaId, BeatId and RouteId resolve
                    // against the brand, category and subcategory lists respectively.
                    if (billItem.Attribute(XName.Get("Narration3")) != null)
                        billItemData.ConsignmentNo = billItem.Attribute(XName.Get("Narration3")).Value;

                    if (billItem.Attribute(XName.Get("Narration2")) != null)
                        billItemData.PartNo2 = billItem.Attribute(XName.Get("Narration2")).Value;

                    if (billItem.Attribute(XName.Get("AreaId")) != null)
                        billItemData.Brand = lh.GetCommonMstDataByGivenList(billItem.Attribute(XName.Get("AreaId")).Value, BrandList);

                    if (billItem.Attribute(XName.Get("BeatId")) != null)
                        billItemData.Category = lh.GetCommonMstDataByGivenList(billItem.Attribute(XName.Get("BeatId")).Value, CategoryList);

                    if (billItem.Attribute(XName.Get("RouteId")) != null)
                        billItemData.SubCategory = lh.GetCommonMstDataByGivenList(billItem.Attribute(XName.Get("RouteId")).Value, SubCategoryList);

                    if (billItem.Attribute(XName.Get("ColorId")) != null)
                        billItemData.Color = lh.GetCommonMstDataByGivenList(billItem.Attribute(XName.Get("ColorId")).Value, ColorList);

                    if (billItem.Attribute(XName.Get("SizeId")) != null)
                        billItemData.Size = lh.GetCommonMstDataByGivenList(billItem.Attribute(XName.Get("SizeId")).Value, SizeList);

                    // ContraAccountId is required. It is fetched from the database and then
                    // checked against ContraAccountList; an Id of 0 afterwards triggers the header
                    // fallback further down.
                    CommonMstData contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(billItem.Attribute("ContraAccountId").Value);
                    billItemData.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccount, ContraAccountList);

                    // The RMA options gate margin, sale discount, the type/style fields, the
                    // barcode flags, rack, style number and UPLUG.
                    if (LoginUserOptions.EnableRMA)
                    {
                        // Margin is read here only when per-sales-rate margin is on, ratio-wise
                        // calculation is off, and neither garments nor footwear is enabled.
                        if (LoginUserOptions.AdditionalMarginCalculationPerSalesRate && !LoginUserOptions.EnableRatioWiseCalculations)
                        {
                            if (!LoginUserOptions.EnableGarments && !LoginUserOptions.EnableFootwear)
                            {
                                if (billItem.Attribute(XName.Get("MarginRate")) != null)
                                    billItemData.MarginPercentage = Convert.ToDecimal(billItem.Attribute("MarginRate").Value);
                            }
                        }

                        // With garments or footwear enabled, margin and sale discount are read
                        // whatever the margin options say, so the two margin branches never both
                        // apply.
                        if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                        {
                            if (billItem.Attribute(XName.Get("MarginRate")) != null)
                                billItemData.MarginPercentage = Convert.ToDecimal(billItem.Attribute("MarginRate").Value);

                            if (billItem.Attribute(XName.Get("SDiscRate")) != null)
                                billItemData.SaleDiscPercentage = Convert.ToDecimal(billItem.Attribute("SDiscRate").Value);
                        }

                        // Type, SubType, Style and Variant come from the first child element of
                        // the line, whatever that child is named; a line without children leaves
                        // them unset.
                        if (billItem.Elements().ToList() != null && billItem.Elements().ToList().Count > 0 &&
                          billItem.Elements().ToList()[0].Attribute(XName.Get("TypeId")) != null)
                            billItemData.Type = lh.GetCommonMstData(billItem.Elements().ToList()[0].Attribute(XName.Get("TypeId")).Value);

                        if (billItem.Elements().ToList() != null && billItem.Elements().ToList().Count > 0 &&
                           billItem.Elements().ToList()[0].Attribute(XName.Get("SubTypeId")) != null)
                            billItemData.SubType = lh.GetCommonMstData(billItem.Elements().ToList()[0].Attribute(XName.Get("SubTypeId")).Value);

                        if (billItem.Elements().ToList() != null && billItem.Elements().ToList().Count > 0 &&
                           billItem.Elements().ToList()[0].Attribute(XName.Get("StyleId")) != null)
                            billItemData.Style = lh.GetCommonMstData(billItem.Elements().ToList()[0].Attribute(XName.Get("StyleId")).Value);

                        if (billItem.Elements().ToList() != null && billItem.Elements().ToList().Count > 0 &&
                          billItem.Elements().ToList()[0].Attribute(XName.Get("VariantId")) != null)
                            billItemData.Variant = lh.GetCommonMstData(billItem.Elements().ToList()[0].Attribute(XName.Get("VariantId")).Value);

                        // In RMA mode both ProfitCentreId and CostCentreId are required and must
                        // parse as ints.
                        billItemData.ManualBarcode = Convert.ToInt32(billItem.Attribute("ProfitCentreId").Value);//Manual Barcode Store in profitcenter column
                        billItemData.IsUnique = Convert.ToInt32(billItem.Attribute("CostCentreId").Value);//Unique Store in costcenter column

                        if (billItem.Attribute(XName.Get("RackId")) != null)
                            billItemData.Rack = lh.GetCommonMstDataByGivenList(billItem.Attribute(XName.Get("RackId")).Value, RacksLIst);

                        if (billItem.Attribute(XName.Get("StyleNo")) != null)
                            billItemData.StyleNo = billItem.Attribute(XName.Get("StyleNo")).Value;

                        if (billItem.Attribute(XName.Get("UPLUG")) != null)
                            billItemData.UPLUG = Convert.ToInt32(billItem.Attribute("UPLUG").Value);

                    }

                    // The same RouteId that set SubCategory is resolved a second time as Reason,
                    // here through GetCommonMstData rather than the subcategory list.
                    if (billItem.Attribute(XName.Get("RouteId")) != null)
                    {
                        billItemData.Reason = lh.GetCommonMstData(billItem.Attribute("RouteId").Value);
                    }

                    // A contra account that resolved to Id 0 falls back to the header's contra
                    // account, reloaded by its id.
                    if (billItemData.ContraAccount.Id == 0)
                    {
                        billItemData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.ContraAccount.Id.ToString());
                    }

                    // UnitId is required.
                    billItemData.Unit = lh.GetCommonMstData(billItem.Attribute("UnitId").Value);

                    billItemData.PendingTypeId = Convert.ToInt32(pendingType);

                    // DueDate is required; it is assigned again further down from the same
                    // attribute.
                    billItemData.DueDate = Convert.ToDateTime(billItem.Attribute("DueDate").Value);

                    if (billItem.Attribute(XName.Get("PendingVNo")) != null)
                    {
                        billItemData.PendingVNo = billItem.Attribute(XName.Get("PendingVNo")).Value;
                    }

                    // PendingVNoDate is kept twice: parsed as a DateTime in PendingVDate and as
                    // the raw string in PendingDate.
                    if (billItem.Attribute(XName.Get("PendingVNoDate")) != null)
                    {
                        billItemData.PendingVDate = Convert.ToDateTime(billItem.Attribute(XName.Get("PendingVNoDate")).Value);
                        billItemData.PendingDate = billItem.Attribute(XName.Get("PendingVNoDate")).Value;
                    }

                    if (billItem.Attribute(XName.Get("RefBillNo")) != null)
                    {
                        billItemData.PendingRefBillNo = billItem.Attribute(XName.Get("RefBillNo")).Value;
                    }

                    if (billItem.Attribute(XName.Get("RefBillDate")) != null)
                    {
                        billItemData.PendingRefBillDate = billItem.Attribute(XName.Get("RefBillDate")).Value;
                    }

                    // CF is required, and the pending quantities below are divided by it; a CF of
                    // 0 makes those decimal divisions throw. Example: PendingQty 24 with CF 12
                    // gives 2.
                    billItemData.CF = Convert.ToDecimal(billItem.Attribute(XName.Get("CF")).Value);

                    if (billItem.Attribute(XName.Get("PendingQty")) != null)
                    {
                        billItemData.PendingQty = Convert.ToDecimal(billItem.Attribute("PendingQty").Value) / billItemData.CF;
                    }

                    if (billItem.Attribute(XName.Get("PendingBalanceQty")) != null)
                    {
                        billItemData.PendingBalanceQty = Convert.ToDecimal(billItem.Attribute("PendingBalanceQty").Value) / billItemData.CF;
                    }

                    if (billItem.Attribute(XName.Get("PendingId")) != null)
                    {
                        // PendingId also becomes AgainstRNo, linking the row to the pending line
                        // it comes from.
                        billItemData.PendingId = Convert.ToInt64(billItem.Attribute("PendingId").Value);
                        billItemData.AgainstRNo = Convert.ToInt64(billItem.Attribute("PendingId").Value);
                    }

                    // For pending purchase orders, PAVPQty is the assessable value per pending
                    // quantity, after CF division. Example: AssVal 500 and PendingQty 2 give 250.
                    if (billItemData.PendingTypeId.Equals(Convert.ToInt32(LandevelEnums.PendingType.PENDINGPO)))
                    {
                        if (billItem.Attribute(XName.Get("AssVal")) != null)
                        {
                            decimal assessableValue = Convert.ToDecimal(billItem.Attribute("AssVal").Value);
                            // A PendingQty that is zero or below leaves PAVPQty unset, which
                            // avoids dividing by zero.
                            if (billItemData.PendingQty > 0)
                                billItemData.PAVPQty = assessableValue / billItemData.PendingQty;
                        }
                    }
                    else
                    {
                        if (billItem.Attribute(XName.Get("AddlDutyRate")) != null)
                        {
                            // For every other pending type, PAVPQty takes AddlDutyRate as it
                            // stands, with no division.
                            billItemData.PAVPQty = Convert.ToDecimal(billItem.Attribute("AddlDutyRate").Value);
                        }
                    }
                    // A positive pending balance wins over the XML Qty/QtyInBase, so a partly
                    // received line opens with only what is still outstanding. Qty gets the
                    // divided value and QtyInBase that value times CF.
                    if (billItemData.PendingBalanceQty > 0)
                    {
                        billItemData.Qty = billItemData.PendingBalanceQty;
                        billItemData.QtyInBase = billItemData.PendingBalanceQty * billItemData.CF;
                    }
                    else
                    {
                        // With no positive balance, Qty and QtyInBase must both be present in the
                        // XML and are taken unchanged, not derived from each other through CF.
                        billItemData.Qty = Convert.ToDecimal(billItem.Attribute(XName.Get("Qty")).Value);
                        billItemData.QtyInBase = Convert.ToDecimal(billItem.Attribute(XName.Get("QtyInBase")).Value);
                    }
                    // PendingRaisedQty records the quantity the row opens with, whichever branch
                    // set it.
                    billItemData.PendingRaisedQty = billItemData.Qty;

                    // The free unit, free CF and free quantity are optional and independent of one
                    // another.
                    if (billItem.Attribute(XName.Get("FreeUnitId")) != null)
                    {
                        billItemData.FreeUnit = lh.GetCommonMstData(billItem.Attribute("FreeUnitId").Value);
                    }

                    if (billItem.Attribute(XName.Get("FreeCF")) != null)
                    {
                        billItemData.FreeCF = Convert.ToDecimal(billItem.Attribute("FreeCF").Value);
                    }

                    if (billItem.Attribute(XName.Get("FreeQty")) != null)
                    {
                        billItemData.FreeQty = Convert.ToDecimal(billItem.Attribute("FreeQty").Value);
                    }

                    // PreviousQty is the total Qty plus the total FreeQty over every child of
                    // productsXEle with the same ProductId, ColorId and SizeId as this row, the
                    // row itself included. Ids are compared as strings. Each sum only counts
                    // children that carry all three ids and its own quantity attribute. Example:
                    // matching lines with Qty 5 and FreeQty 1, and with Qty 3, give 9. The sums
                    // use the raw XML Qty, not any balance-adjusted Qty.
                    billItemData.PreviousQty = productsXEle.Elements().Where(x =>
                                                     (x.Attribute(XName.Get("ProductId")) != null && x.Attribute(XName.Get("ColorId")) != null &&
                                                     x.Attribute(XName.Get("SizeId")) != null && x.Attribute(XName.Get("Qty")) != null &&
                                                     x.Attribute("ProductId").Value.Equals(billItemData.Product.Id.ToString()) &&
                                                     x.Attribute("ColorId").Value.Equals(billItemData.Color.Id.ToString()) &&
                                                     x.Attribute("SizeId").Value.Equals(billItemData.Size.Id.ToString())))
                                                     .Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value)) +
                                                     productsXEle.Elements().Where(x =>
                                                     (x.Attribute(XName.Get("ProductId")) != null && x.Attribute(XName.Get("ColorId")) != null &&
                                                     x.Attribute(XName.Get("SizeId")) != null && x.Attribute(XName.Get("FreeQty")) != null
                                                     && x.Attribute("ProductId").Value.Equals(billItemData.Product.Id.ToString()) &&
                                                     x.Attribute("ColorId").Value.Equals(billItemData.Color.Id.ToString()) &&
                                                     x.Attribute("SizeId").Value.Equals(billItemData.Size.Id.ToString())))
                                                     .Sum(x => Convert.ToDecimal(x.Attribute("FreeQty").Value));

                    // ProjectId, when present, is parsed as an int into IsFQ.
                    if (billItem.Attribute(XName.Get("ProjectId")) != null)
                    {
                        billItemData.IsFQ = Convert.ToInt32(billItem.Attribute("ProjectId").Value);
                    }
                    // MRP and Rate are required.
                    billItemData.MRP = Convert.ToDecimal(billItem.Attribute("MRP").Value);
                    billItemData.Rate = Convert.ToDecimal(billItem.Attribute("Rate").Value);
                    // LTIContent holds Rate rounded to two places. Math.Round defaults to banker's
                    // rounding, so 10.125 becomes "10.12".
                    if (LoginUserOptions.ShowLastFivePurchaseRatesForProducts) billItemData.LTIContent = Math.Round(billItemData.Rate, 2).ToString();

                    // PRate, RatioWithVAT, RatioWithoutVAT and SalesRate also come from the first
                    // child element when they are present there.
                    if (billItem.Elements().ToList() != null && billItem.Elements().ToList().Count > 0 &&
                 billItem.Elements().ToList()[0].Attribute(XName.Get("PRate")) != null)
                        billItemData.PRate = Convert.ToDecimal(billItem.Elements().ToList()[0].Attribute("PRate").Value);

                    if (billItem.Elements().ToList() != null && billItem.Elements().ToList().Count > 0 &&
                 billItem.Elements().ToList()[0].Attribute(XName.Get("RatioWithVAT")) != null)
                        billItemData.RatioWithVAT = Convert.ToDecimal(billItem.Elements().ToList()[0].Attribute("RatioWithVAT").Value);

                    if (billItem.Elements().ToList() != null && billItem.Elements().ToList().Count > 0 &&
                 billItem.Elements().ToList()[0].Attribute(XName.Get("RatioWithoutVAT")) != null)
                        billItemData.RatioWithoutVAT = Convert.ToDecimal(billItem.Elements().ToList()[0].Attribute("RatioWithoutVAT").Value);

                    if (billItem.Elements().ToList() != null && billItem.Elements().ToList().Count > 0 &&
                 billItem.Elements().ToList()[0].Attribute(XName.Get("SalesRate")) != null)
                        billItemData.SalesRate = Convert.ToDecimal(billItem.Elements().ToList()[0].Attribute("SalesRate").Value);

                    // DiscRate, AddlDiscRate and AddlDisc are required.
                    billItemData.DiscRate = Convert.ToDecimal(billItem.Attribute("DiscRate").Value);
                    billItemData.AddlDiscRate = Convert.ToDecimal(billItem.Attribute("AddlDiscRate").Value);
                    billItemData.AddlDisc = Convert.ToDecimal(billItem.Attribute("AddlDisc").Value);
                    // DiscInCC is the row's Disc as it stands at this point, multiplied by the
                    // header exchange rate.
                    billItemData.DiscInCC = billItemData.Disc * _headerData.ExchangeRate;
                    billItemData.DueDate = Convert.ToDateTime(billItem.Attribute("DueDate").Value);

                    if (billItem.Attribute(XName.Get("BEDRate")) != null)
                    {
                        billItemData.BEDRate = Convert.ToDecimal(billItem.Attribute("BEDRate").Value);
                    }

                    // ExecutiveId is required; an executive that resolves to Id 0 is replaced by
                    // the header's executive.
                    billItemData.Executive = lh.GetCommonMstData(billItem.Attribute("ExecutiveId").Value);
                    if (billItemData.Executive.Id == 0)
                    {
                        billItemData.Executive = _headerData.Executive;
                    }

                    // LineInfo is required; it is passed on to the barcode XML for this row.
                    billItemData.LineInfo = billItem.Attribute(XName.Get("LineInfo")).Value;

                    if (billItem.Attribute(XName.Get("Narration1")) != null)
                        billItemData.Narration1 = billItem.Attribute(XName.Get("Narration1")).Value;
                    // Date1, when present, becomes the row's ExpiryDate and must parse as a date.
                    if (billItem.Attribute(XName.Get("Date1")) != null)
                        billItemData.ExpiryDate = Convert.ToDateTime(billItem.Attribute(XName.Get("Date1")).Value);
                    if (billItem.Attribute(XName.Get("Narration4")) != null)
                        billItemData.Narration4 = billItem.Attribute(XName.Get("Narration4")).Value;
                    if (billItem.Attribute(XName.Get("Narration5")) != null)
                        billItemData.Narration5 = billItem.Attribute(XName.Get("Narration5")).Value;

                    // RMA rows are read only under the RMA option, from children named "RMAData".
                    if (LoginUserOptions.EnableRMA)
                    {
                        //********************************RMA Data*****************************************************

                        if (billItem.HasElements)
                        {
                            foreach (XElement rmaItem in billItem.Elements())
                            {
                                if (rmaItem.Name.ToString() == "RMAData")
                                {
                                    RMAData rmaItemData = new RMAData();

                                    // Barcode is required on each RMA child and becomes its
                                    // SerialNo.
                                    rmaItemData.SerialNo = rmaItem.Attribute("Barcode").Value;

                                    if (rmaItem.Attribute(XName.Get("VoucherNo")) != null)
                                        rmaItemData.VoucherNo = rmaItem.Attribute("VoucherNo").Value;

                                    if (rmaItem.Attribute(XName.Get("Date")) != null)
                                        rmaItemData.Date = rmaItem.Attribute("Date").Value;

                                    if (rmaItem.Attribute(XName.Get("Details")) != null)
                                        rmaItemData.Details = rmaItem.Attribute("Details").Value;

                                    if (rmaItem.Attribute(XName.Get("AgainstTransId")) != null)
                                        rmaItemData.AgainstTransId = Convert.ToInt64(rmaItem.Attribute("AgainstTransId").Value);

                                    if (rmaItem.Attribute(XName.Get("AvailableQty")) != null)
                                        rmaItemData.ValidAvailableQty = Convert.ToDecimal(rmaItem.Attribute("AvailableQty").Value);

                                    // Every RMA entry of one line gets the same PreviousQty,
                                    // computed from IsUnique, the product, and Qty plus FreeQty.
                                    // Those quantities are already final at this point.
                                    rmaItemData.PreviousQty = GetRMAQty(billItemData.IsUnique, billItemData.Qty + billItemData.FreeQty, billItemData.Product);

                                    billItemData.RMADataSource.Add(rmaItemData);
                                }
                            }
                        }

                    }

                    //*******************available qty**************************************
                    if (billItem.Attribute(XName.Get("AvailableQty")) != null)
                    {
                        if (billItemData.CF > 0)
                            billItemData.ValidAvailableQty = Convert.ToDecimal(billItem.Attribute("AvailableQty").Value) / billItemData.CF;
                    }

                    // The row is added only after all its fields are set.
                    _bodyDataSource.Add(billItemData);
                }
            }
            // Runs once after the loop, even when no ProductsData child was found, so the grid
            // always ends with a freshly appended row.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }


        /// <summary>
        /// Builds one barcode element per body row, taking every row in the data source in order
        /// with no filtering. lineCount starts at 1 and fills both sequence arguments, so the third
        /// row sends 3 and 3. Quantity is Qty plus FreeQty, and branch, location, storage bin,
        /// currency and exchange rate come from the header. Several positions are passed as literal
        /// 0, and Color, Size, Brand, Category, SubCategory, Type, SubType, Style, Variant and Rack
        /// must be set on every row, because their Id is read.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInput()
        {
            VoucherDataHelper _vdh = new VoucherDataHelper();
            XElement accBarcodesXEle = new XElement("AccountingBarcodes");
            int lineCount = 0;
            foreach (MedicinesPurchaseVouchersBodyData item in _bodyDataSource)
            {
                lineCount++;

                XElement accBarcodeXElement = _vdh.GetAccountingBarcodesXelementData
                      (_menuItemId, _transId, lineCount, lineCount, _headerData.Branch.Id, _headerData.Location.Id,
                        _headerData.StorageBin.Id, item.LineInfo,
                         item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id,
                                 item.SubCategory.Id, 0, item.Qty+item.FreeQty, 0, item.Rate,
                                 item.ConsignmentNo,
                                 item.PartNo2,
                                   item.PRate,
                                   item.RatioWithVAT, item.RatioWithoutVAT,
                                  item.SalesRate, _headerData.Currency.Id, _headerData.ExchangeRate, item.ExpiryDateAsyyyyMMdd, item.MRP
                                  , item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, item.MarginPercentage,
                                  item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, 0, item.SchemeQty, item.SchemeDiscRate
                                  );
                accBarcodesXEle.Add(accBarcodeXElement);
            }
            return accBarcodesXEle;
        }

        /// <summary>
        /// Produces the same "AccountingBarcodes" element as
        /// GetProductsBarcodeDataXElementRowWiseForInput, with an identical argument list for every
        /// row, so both return the same XML for the same body data.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInputEditMode()
        {
            VoucherDataHelper _vdh = new VoucherDataHelper();
            XElement accBarcodesXEle = new XElement("AccountingBarcodes");
            int lineCount = 0;
            foreach (MedicinesPurchaseVouchersBodyData item in _bodyDataSource)
            {
                // Numbering restarts at 1 on every call, so it always follows the current row
                // order of the data source.
                lineCount++;

                XElement accBarcodeXElement = _vdh.GetAccountingBarcodesXelementData
                        (_menuItemId, _transId, lineCount, lineCount, _headerData.Branch.Id, _headerData.Location.Id,
                            _headerData.StorageBin.Id, item.LineInfo,
                            item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id,
                              item.SubCategory.Id, 0, item.Qty+item.FreeQty, 0, item.Rate,
                                 item.ConsignmentNo,
                                 item.PartNo2,
                                  item.PRate,
                                  item.RatioWithVAT, item.RatioWithoutVAT,
                                  item.SalesRate, _headerData.Currency.Id, _headerData.ExchangeRate, item.ExpiryDateAsyyyyMMdd, item.MRP
                                  , item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, item.MarginPercentage,
                                  item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, 0, item.SchemeQty, item.SchemeDiscRate
                                  );
                accBarcodesXEle.Add(accBarcodeXElement);
            }
            return accBarcodesXEle;
        }

    }
}
