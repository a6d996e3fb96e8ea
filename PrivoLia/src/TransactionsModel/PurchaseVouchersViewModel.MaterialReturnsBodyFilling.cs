/*
 * Turns a material-return XML document into grid rows for the purchase voucher. Each
 * "ProductsData" element under productsXEle becomes one PurchaseVouchersBodyData, filled from its
 * attributes, from master-data lookups, and from _headerData values used as fallbacks. An optional
 * accepted/rejected document supplies quantities and bins that are matched to rows by RNo.
 * LoginUserOptions flags and the current menu item decide which optional attributes are read.
 * Several fields are assigned more than once, so the last assignment that runs decides the value.
 * IsSameProductColorSize picks the elements whose Qty and FreeQty are totalled for each row's
 * PreviousQty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;

namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel
    {
        /// <summary>
        /// Rows are appended to _bodyDataSource in document order, and
        /// AddNewRowToTheDataGridWithHeaderMstValues runs once after the loop. pendingType is
        /// stamped on every row. Attributes read without a null check (ProductId, BinId, RNo,
        /// LocationId, ContraAccountId, UnitId, DueDate, CF, Qty, QtyInBase, MRP, Rate, the
        /// discount fields, ExecutiveId, LineInfo) must be present, or reading Value fails.
        /// </summary>
        public void BodyFillingValuesForMaterialReturns(XElement productsXEle, XElement acceptedRejectedXele, bool clearingRequired, PendingType pendingType)
        {
            // When clearingRequired is false, only the last existing row is removed and the new
            // rows go after the others, so the list must hold at least one row at this point.
            if (clearingRequired)
                _bodyDataSource.Clear();
            else
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);

            foreach (XElement i in productsXEle.Elements())
            {
                // Sibling elements with other names are skipped here, but they still count toward
                // PreviousQty below.
                if (i.Name.ToString() != "ProductsData")
                    continue;

                PurchaseVouchersBodyData data = new PurchaseVouchersBodyData(this);
                data.Product = lh.GetMasterDataFromDataBaseUsingMstId(i.Attribute("ProductId").Value);

                // The cast to object forces a reference null check that does not call any
                // overloaded == on the type.
                if ((object)data.ProductsGroupMstType == null)
                {
                    MstType mstTypeData = new MstType();
                    mstTypeData.Id = data.Product.ParentId;
                    mstTypeData.Name = data.Product.Group.Name;
                    // The list gets at most one group per Id, but this row always receives its own
                    // new MstType instance, even when an equal group is already listed.
                    List<MstType> existingGroups = ProductGroupList.Where(x => x.Id.Equals(mstTypeData.Id)).ToList();
                    if (existingGroups.Count == 0)
                        ProductGroupList.Add(mstTypeData);
                    data.ProductsGroupMstType = mstTypeData;
                }

                // Both bins start from BinId. The accepted/rejected rows,
                // TransitBinId/StorageBinId, and then AcceptedBinId/RejectedBinId may each
                // override them later in that order.
                data.TransitBin = lh.GetCommonMstData(i.Attribute("BinId").Value);
                data.StorageBin = lh.GetCommonMstData(i.Attribute("BinId").Value);
                data.RNo = Convert.ToInt32(i.Attribute("RNo").Value);
                data.TransferedLocation = lh.GetCommonMstData(i.Attribute("LocationId").Value);
                data.Location = lh.GetCommonMstData(i.Attribute("LocationId").Value);
                // A location Id of 0 means none was resolved, so the header location is used
                // instead.
                if (data.Location.Id == 0L)
                    data.Location = _headerData.Location;

                ItemAttributesData attributes = _mph.GetMstAttributesDataByGivenId(data.Product.Id);
                data.ProCategory = attributes.Category;

                if (i.Attribute("Narration3") != null) data.ConsignmentNo = i.Attribute("Narration3").Value;
                if (i.Attribute("Narration2") != null) data.PartNo2 = i.Attribute("Narration2").Value;
                // AreaId, BeatId and RouteId are resolved against the Brand, Category and
                // SubCategory lists. RouteId is read again further down for Reason.
                if (i.Attribute("AreaId") != null) data.Brand = lh.GetCommonMstDataByGivenList(i.Attribute("AreaId").Value, BrandList);
                if (i.Attribute("BeatId") != null) data.Category = lh.GetCommonMstDataByGivenList(i.Attribute("BeatId").Value, CategoryList);
                if (i.Attribute("RouteId") != null) data.SubCategory = lh.GetCommonMstDataByGivenList(i.Attribute("RouteId").Value, SubCategoryList);
                if (i.Attribute("ColorId") != null) data.Color = lh.GetCommonMstDataByGivenList(i.Attribute("ColorId").Value, ColorList);
                if (i.Attribute("SizeId") != null) data.Size = lh.GetCommonMstDataByGivenList(i.Attribute("SizeId").Value, SizeList);

                CommonMstData contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(i.Attribute("ContraAccountId").Value);
                // The account is checked against ContraAccountList here. If the result still has
                // Id 0 further down, the header's contra account is used.
                data.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccount, ContraAccountList);

                if (LoginUserOptions.EnableRMA)
                {
                    // A plain MarginRate is read only with per-sales-rate margins and none of the
                    // ratio-wise, garments or footwear modes. The garments/footwear branch below
                    // reads it on its own.
                    if (LoginUserOptions.AdditionalMarginCalculationPerSalesRate && !LoginUserOptions.EnableRatioWiseCalculations
                        && !LoginUserOptions.EnableGarments && !LoginUserOptions.EnableFootwear)
                    {
                        if (i.Attribute("MarginRate") != null) data.MarginPercentage = Convert.ToDecimal(i.Attribute("MarginRate").Value);
                    }

                    if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                    {
                        if (i.Attribute("TypeId") != null) data.Type = lh.GetCommonMstData(i.Attribute("TypeId").Value);
                        if (i.Attribute("SubTypeId") != null) data.SubType = lh.GetCommonMstData(i.Attribute("SubTypeId").Value);
                        if (i.Attribute("StyleId") != null) data.Style = lh.GetCommonMstData(i.Attribute("StyleId").Value);
                        if (i.Attribute("VariantId") != null) data.Variant = lh.GetCommonMstData(i.Attribute("VariantId").Value);
                        if (i.Attribute("MarginRate") != null) data.MarginPercentage = Convert.ToDecimal(i.Attribute("MarginRate").Value);
                        if (i.Attribute("SDiscRate") != null) data.SaleDiscPercentage = Convert.ToDecimal(i.Attribute("SDiscRate").Value);
                    }
                    else if (LoginUserOptions.EnableTransactionLevelProductAttributes)
                    {
                        if (i.Attribute("TypeId") != null) data.Type = lh.GetCommonMstData(i.Attribute("TypeId").Value);
                    }

                    // In RMA mode, ProfitCentreId and CostCentreId are required. IsUnique is later
                    // passed to GetRMAQty for each serial row.
                    data.ManualBarcode = Convert.ToInt32(i.Attribute("ProfitCentreId").Value);
                    data.IsUnique = Convert.ToInt32(i.Attribute("CostCentreId").Value);
                    if (i.Attribute("RackId") != null) data.Rack = lh.GetCommonMstDataByGivenList(i.Attribute("RackId").Value, RacksLIst);
                    if (i.Attribute("StyleNo") != null) data.StyleNo = i.Attribute("StyleNo").Value;
                    if (i.Attribute("UPLUG") != null) data.UPLUG = Convert.ToInt32(i.Attribute("UPLUG").Value);
                }

                if (i.Attribute("RouteId") != null)
                    data.Reason = lh.GetCommonMstData(i.Attribute("RouteId").Value);

                if (data.ContraAccount.Id == 0L)
                    data.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.ContraAccount.Id.ToString());

                data.Unit = lh.GetCommonMstData(i.Attribute("UnitId").Value);
                // The row's pending type comes from the caller and decides the PAVPQty branch and
                // the serial handling below.
                data.PendingTypeId = Convert.ToInt32(pendingType);
                data.DueDate = Convert.ToDateTime(i.Attribute("DueDate").Value);

                if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                {
                    // When several accepted/rejected elements share this RNo, each one overwrites
                    // the previous one, so the last match wins. Every element in that document
                    // must carry RNo.
                    List<XElement> acceptedRejectedRows = acceptedRejectedXele.Elements()
                        .Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(data.RNo))
                        .ToList();
                    foreach (XElement vd in acceptedRejectedRows)
                    {
                        data.AcceptedQty = Convert.ToDecimal(vd.Attribute("AcceptedQty").Value);
                        data.RejectedQty = Convert.ToDecimal(vd.Attribute("RejectedQty").Value);
                        data.StorageBin = lh.GetCommonMstData(vd.Attribute("AcceptedBinId").Value);
                        data.TransitBin = lh.GetCommonMstData(vd.Attribute("RejectedBinId").Value);
                    }
                }

                if (i.Attribute("PendingVNo") != null)
                    data.PendingVNo = i.Attribute("PendingVNo").Value;
                if (i.Attribute("PendingVNoDate") != null)
                {
                    data.PendingVDate = Convert.ToDateTime(i.Attribute("PendingVNoDate").Value);
                    data.PendingDate = i.Attribute("PendingVNoDate").Value;
                }
                if (i.Attribute("RefBillNo") != null)
                    data.PendingRefBillNo = i.Attribute("RefBillNo").Value;
                if (i.Attribute("RefBillDate") != null)
                    data.PendingRefBillDate = i.Attribute("RefBillDate").Value;

                // CF converts between the row unit and the base unit, since QtyInBase = Qty * CF.
                // For example, PendingBalanceQty 24 with CF 12 gives Qty 2. A CF of 0 makes these
                // divisions throw when the pending attributes are present.
                data.CF = Convert.ToDecimal(i.Attribute("CF").Value);
                if (i.Attribute("PendingQty") != null)
                    data.PendingQty = Convert.ToDecimal(i.Attribute("PendingQty").Value) / data.CF;
                if (i.Attribute("PendingBalanceQty") != null)
                    data.PendingBalanceQty = Convert.ToDecimal(i.Attribute("PendingBalanceQty").Value) / data.CF;
                if (i.Attribute("PendingId") != null)
                {
                    // The same PendingId value is kept both as the pending link and as AgainstRNo.
                    data.PendingId = Convert.ToInt64(i.Attribute("PendingId").Value);
                    data.AgainstRNo = Convert.ToInt64(i.Attribute("PendingId").Value);
                }

                // For purchase-order pending rows, PAVPQty is a per-unit assessable value. For
                // example, AssVal 500 with PendingQty 2 gives 250. It stays unset when PendingQty
                // is zero.
                if (data.PendingTypeId.Equals(Convert.ToInt32(LandevelEnums.PendingType.PurchaseOrder)))
                {
                    if (i.Attribute("AssVal") != null)
                    {
                        decimal assessableValue = Convert.ToDecimal(i.Attribute("AssVal").Value);
                        if (data.PendingQty > decimal.Zero) data.PAVPQty = assessableValue / data.PendingQty;
                    }
                }
                else if (i.Attribute("AddlDutyRate") != null)
                {
                    // For any other pending type, AddlDutyRate is taken as PAVPQty directly.
                    data.PAVPQty = Convert.ToDecimal(i.Attribute("AddlDutyRate").Value);
                }

                // Stock verification reuses the duty attributes as ratios and a sales rate. The
                // SalesRate set here is replaced if the first child element carries SalesRate.
                if (fmdata.MenuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.StockVerification)
                    || fmdata.BaseMenuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.StockVerification))
                {
                    if (i.Attribute("CustomsDutyRate") != null)
                        data.RatioWithVAT = Convert.ToDecimal(i.Attribute("CustomsDutyRate").Value);
                    if (i.Attribute("AddlDutyRate") != null)
                        data.RatioWithoutVAT = Convert.ToDecimal(i.Attribute("AddlDutyRate").Value);
                    if (i.Attribute("AddlDuty") != null)
                        data.SalesRate = Convert.ToDecimal(i.Attribute("AddlDuty").Value);
                }

                // An open pending balance takes priority over the stored Qty. QtyInBase is rebuilt
                // from it, for example 2 * 12 = 24.
                if (data.PendingBalanceQty > decimal.Zero)
                {
                    data.Qty = data.PendingBalanceQty;
                    data.QtyInBase = data.PendingBalanceQty * data.CF;
                }
                else
                {
                    data.Qty = Convert.ToDecimal(i.Attribute("Qty").Value);
                    data.QtyInBase = Convert.ToDecimal(i.Attribute("QtyInBase").Value);
                }
                // The quantity raised against the pending document is whatever Qty was chosen
                // above.
                data.PendingRaisedQty = data.Qty;

                if (i.Attribute("FreeUnitId") != null)
                    data.FreeUnit = lh.GetCommonMstData(i.Attribute("FreeUnitId").Value);
                if (i.Attribute("FreeCF") != null)
                    data.FreeCF = Convert.ToDecimal(i.Attribute("FreeCF").Value);
                if (i.Attribute("FreeQty") != null)
                    data.FreeQty = Convert.ToDecimal(i.Attribute("FreeQty").Value);

                // The total covers every element in productsXEle with the same product, colour and
                // size, including this one. For example, two matching elements with Qty 3 and 5
                // and FreeQty 1 give 9.
                data.PreviousQty =
                    productsXEle.Elements()
                        .Where(x => IsSameProductColorSize(x, data, "Qty"))
                        .Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value))
                    + productsXEle.Elements()
                        .Where(x => IsSameProductColorSize(x, data, "FreeQty"))
                        .Sum(x => Convert.ToDecimal(x.Attribute("FreeQty").Value));

                if (i.Attribute("ProjectId") != null)
                    data.IsFQ = Convert.ToInt32(i.Attribute("ProjectId").Value);

                data.MRP = Convert.ToDecimal(i.Attribute("MRP").Value);
                data.Rate = Convert.ToDecimal(i.Attribute("Rate").Value);
                // Math.Round uses banker's rounding by default, so 2.345 shows as "2.34" while
                // 2.355 shows as "2.36".
                if (LoginUserOptions.ShowLastFivePurchaseRatesForProducts)
                    data.LTIContent = Math.Round(data.Rate, 2).ToString();

                // Only the first child element supplies PRate and SalesRate. The same children are
                // scanned again below for serial rows.
                List<XElement> childElements = i.Elements().ToList();
                if (childElements.Count > 0 && childElements[0].Attribute("PRate") != null)
                    data.PRate = Convert.ToDecimal(childElements[0].Attribute("PRate").Value);
                if (childElements.Count > 0 && childElements[0].Attribute("SalesRate") != null)
                    data.SalesRate = Convert.ToDecimal(childElements[0].Attribute("SalesRate").Value);

                // Gross and the company-currency values use the header exchange rate. For example,
                // Qty 3 at Rate 10 with rate 1.5 gives Gross 30 and GrossInCC 45.
                data.Gross = data.Qty * data.Rate;
                data.GrossInCC = data.Gross * _headerData.ExchangeRate;
                data.DiscRate = Convert.ToDecimal(i.Attribute("DiscRate").Value);
                data.Disc = Convert.ToDecimal(i.Attribute("Disc").Value);
                data.AddlDiscRate = Convert.ToDecimal(i.Attribute("AddlDiscRate").Value);
                data.AddlDisc = Convert.ToDecimal(i.Attribute("AddlDisc").Value);
                data.DiscInCC = data.Disc * _headerData.ExchangeRate;
                data.DueDate = Convert.ToDateTime(i.Attribute("DueDate").Value);

                if (i.Attribute("BEDRate") != null)
                    data.BEDRate = Convert.ToDecimal(i.Attribute("BEDRate").Value);
                if (i.Attribute("ServiceTaxRate") != null)
                    data.STRate = Convert.ToDecimal(i.Attribute("ServiceTaxRate").Value);
                // Under VAT or CST tax types, the EdCessRate attribute fills CessRate. Under any
                // other type, it fills EdCessRate.
                if (i.Attribute("EdCessRate") != null)
                {
                    if (data.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.Value_Added_Tax)) || data.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.Central_Sales_Tax)))
                        data.CessRate = Convert.ToDecimal(i.Attribute("EdCessRate").Value);
                    else
                        data.EdCessRate = Convert.ToDecimal(i.Attribute("EdCessRate").Value);
                }
                if (i.Attribute("SHEdCessRate") != null)
                    data.SHEdCessRate = Convert.ToDecimal(i.Attribute("SHEdCessRate").Value);
                if (i.Attribute("VATRate") != null)
                {
                    data.VATRate = Convert.ToDecimal(i.Attribute("VATRate").Value);
                }
                // VATInCC and NetInCC use the row's current VAT and Net. This method never assigns
                // VAT or Net directly.
                data.VATInCC = data.VAT * _headerData.ExchangeRate;
                if (i.Attribute("CSTRate") != null)
                    data.CSTRate = Convert.ToDecimal(i.Attribute("CSTRate").Value);
                data.NetInCC = data.Net * _headerData.ExchangeRate;

                // An executive Id of 0 falls back to the header executive, like Location above.
                data.Executive = lh.GetCommonMstData(i.Attribute("ExecutiveId").Value);
                if (data.Executive.Id == 0L)
                    data.Executive = _headerData.Executive;

                data.LineInfo = i.Attribute("LineInfo").Value;
                if (i.Attribute("Narration1") != null) data.Narration1 = i.Attribute("Narration1").Value;

                // Attributes on the product element itself override the bins and quantities taken
                // from the accepted/rejected document.
                if (i.Attribute("TransitBinId") != null)
                    data.TransitBin = lh.GetCommonMstData(i.Attribute("TransitBinId").Value);
                if (i.Attribute("StorageBinId") != null)
                    data.StorageBin = lh.GetCommonMstData(i.Attribute("StorageBinId").Value);
                if (i.Attribute("TransferedLocationId") != null)
                    data.TransferedLocation = lh.GetCommonMstData(i.Attribute("TransferedLocationId").Value);
                if (i.Attribute("AcceptedBinId") != null)
                    data.StorageBin = lh.GetCommonMstData(i.Attribute("AcceptedBinId").Value);
                if (i.Attribute("RejectedBinId") != null)
                    data.TransitBin = lh.GetCommonMstData(i.Attribute("RejectedBinId").Value);
                if (i.Attribute("AcceptedQty") != null)
                    data.AcceptedQty = Convert.ToDecimal(i.Attribute("AcceptedQty").Value);
                if (i.Attribute("RejectedQty") != null)
                    data.RejectedQty = Convert.ToDecimal(i.Attribute("RejectedQty").Value);

                if (i.Attribute("Date1") != null) data.ExpiryDate = Convert.ToDateTime(i.Attribute("Date1").Value);
                if (i.Attribute("Narration4") != null) data.Narration4 = i.Attribute("Narration4").Value;
                if (i.Attribute("Narration5") != null) data.Narration5 = i.Attribute("Narration5").Value;

                // Serial rows are collected only outside purchase-order pending, with RMA enabled.
                if (!data.PendingTypeId.Equals(Convert.ToInt32(LandevelEnums.PendingType.PurchaseOrder))
                    && LoginUserOptions.EnableRMA && i.HasElements)
                {
                    foreach (XElement serialElement in i.Elements())
                    {
                        // Child elements without MenuItemId, or tagged for another menu, are
                        // skipped. Each kept child must carry Barcode.
                        if (serialElement.Attribute("MenuItemId") == null || Convert.ToInt32(serialElement.Attribute("MenuItemId").Value) != _menuItemId)
                            continue;

                        RMAData rmaData = new RMAData();
                        rmaData.SerialNo = serialElement.Attribute("Barcode").Value;
                        if (serialElement.Attribute("VoucherNo") != null) rmaData.VoucherNo = serialElement.Attribute("VoucherNo").Value;
                        if (serialElement.Attribute("Date") != null) rmaData.Date = serialElement.Attribute("Date").Value;
                        if (serialElement.Attribute("Details") != null) rmaData.Details = serialElement.Attribute("Details").Value;
                        if (serialElement.Attribute("AgainstTransId") != null) rmaData.AgainstTransId = Convert.ToInt64(serialElement.Attribute("AgainstTransId").Value);
                        if (serialElement.Attribute("AvailableQty") != null) rmaData.ValidAvailableQty = Convert.ToDecimal(serialElement.Attribute("AvailableQty").Value);
                        // Each serial gets the same PreviousQty, computed from the whole row's Qty
                        // plus FreeQty.
                        rmaData.PreviousQty = GetRMAQty(data.IsUnique, data.Qty + data.FreeQty, data.Product);
                        data.RMADataSource.Add(rmaData);
                    }
                }

                if (i.Attribute("DivisionId") != null)
                    data.NewProduct = Convert.ToInt32(i.Attribute("DivisionId").Value);
                // Unlike the pending quantities, this division is guarded, so a CF of 0 leaves
                // ValidAvailableQty unchanged.
                if (i.Attribute("AvailableQty") != null && data.CF > decimal.Zero)
                    data.ValidAvailableQty = Convert.ToDecimal(i.Attribute("AvailableQty").Value) / data.CF;

                // The stock balance at the header's branch, location and storage bin is increased
                // by this row's own Qty.
                data.ReturnBalance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product) + data.Qty;
                _bodyDataSource.Add(data);
            }

            // This runs once after all rows are added, whether the list was cleared or trimmed.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// The comparison is by exact string, so ProductId "012" does not match Id 12. Elements
        /// missing any of the four attributes never match. Color and Size are dereferenced only
        /// once ProductId matches.
        /// </summary>
        private static bool IsSameProductColorSize(XElement x, PurchaseVouchersBodyData data, string qtyAttributeName)
        {
            return x.Attribute("ProductId") != null
                && x.Attribute("ColorId") != null
                && x.Attribute("SizeId") != null
                && x.Attribute(qtyAttributeName) != null
                && x.Attribute("ProductId").Value.Equals(data.Product.Id.ToString())
                && x.Attribute("ColorId").Value.Equals(data.Color.Id.ToString())
                && x.Attribute("SizeId").Value.Equals(data.Size.Id.ToString());
        }
    }
}
