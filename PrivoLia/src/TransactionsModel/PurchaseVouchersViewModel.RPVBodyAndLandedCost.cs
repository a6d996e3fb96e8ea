/*
 * Turns received purchase voucher rows from XML into rows of _bodyDataSource, and spreads the
 * footer's charges and ICValue over those rows. BodyFillingValuesForRPV builds each row from a
 * ProductsData element. It resolves ids through lh and _mph, falls back to _headerData where an id
 * resolves to 0, converts pending quantities by CF, and then appends the row.
 * FillingValuesOfLandedCost reads _footerData totals, stores ratios on _headerData, and writes the
 * landed-cost fields of every body row before calling UpdateLandedCostSummary. The remaining
 * overloads take TalleTor's PendingType and pass its numeric value on to the matching overloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.DataModel;
using System.Xml.Linq;

namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel
    {
        /// <summary>
        /// Fills the voucher body from productsXEle: one PurchaseVouchersBodyData per ProductsData
        /// child, with later attributes overriding earlier ones. Any attribute read without a null
        /// check (ProductId, BinId, RNo, LocationId, ContraAccountId, UnitId, DueDate, CF, MRP,
        /// Rate, the discount fields, ExecutiveId, LineInfo) must be present, or reading .Value
        /// throws. acceptedRejectedXele may be null or empty; it is then skipped.
        /// </summary>
        public void BodyFillingValuesForRPV(XElement productsXEle, XElement acceptedRejectedXele, Boolean clearingRequired, PendingType pendingType)
        {
            // When clearingRequired is false, the existing rows are kept and only the last one is
            // removed, so the list must hold at least one row or RemoveAt(-1) throws.
            if(clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            #region Setting features values
            // Only children named ProductsData become rows; other children are skipped here but
            // still count in the PreviousQty sums further down.
            foreach (XElement xe in productsXEle.Elements())
            {
                if(xe.Name.ToString() == "ProductsData")
                {
                    PurchaseVouchersBodyData pvpbdata = new PurchaseVouchersBodyData(this);

                    // Product must resolve before the group lookup, because the group's id and
                    // name are copied from Product.ParentId and Product.Group.
                    pvpbdata.Product = lh.GetMasterDataFromDataBaseUsingMstId(xe.Attribute("ProductId").Value);
                    if (pvpbdata.ProductsGroupMstType == null)
                    {
                        MstType mstTypeData = new MstType();
                        mstTypeData.Id = pvpbdata.Product.ParentId;
                        mstTypeData.Name = pvpbdata.Product.Group.Name;
                        List<MstType> mstTypeList = new List<MstType>();
                        mstTypeList = ProductGroupList.Where(x => x.Id.Equals(mstTypeData.Id)).ToList();
                        // The group is added to ProductGroupList only when no entry with the same
                        // Id exists, so loading many rows of one group adds it once.
                        if(mstTypeList != null && mstTypeList.Count == 0)
                        {
                            ProductGroupList.Add(mstTypeData);
                        }
                        pvpbdata.ProductsGroupMstType = mstTypeData;
                    }
                    // BinId seeds both bins here; accepted/rejected data,
                    // TransitBinId/StorageBinId and AcceptedBinId/RejectedBinId later overwrite
                    // them in that order, so the last one present wins.
                    pvpbdata.TransitBin = lh.GetCommonMstData(xe.Attribute("BinId").Value);
                    pvpbdata.StorageBin = lh.GetCommonMstData(xe.Attribute("BinId").Value);
                    pvpbdata.RNo = Convert.ToInt32(xe.Attribute("RNo").Value);
                    pvpbdata.TransferedLocation = lh.GetCommonMstData(xe.Attribute("LocationId").Value);
                    pvpbdata.Location = lh.GetCommonMstData(xe.Attribute("LocationId").Value);
                    // A LocationId that resolves to Id 0 falls back to the header's location.
                    if(pvpbdata.Location.Id == 0)
                    {
                        pvpbdata.Location = _headerData.Location;
                    }
                    // Attributes are fetched by the resolved product id, so a different ProductId
                    // changes ProCategory.
                    ItemAttributesData mstAttributes = _mph.GetMstAttributesDataByGivenId(pvpbdata.Product.Id);
                    pvpbdata.ProCategory = mstAttributes.Category;
                    if (xe.Attribute("Narration3") != null)
                        pvpbdata.ConsignmentNo = xe.Attribute("Narration3").Value;
                    if (xe.Attribute("Narration2") != null)
                        pvpbdata.PartNo2 = xe.Attribute("Narration2").Value;
                    if (xe.Attribute("AreaId") != null)
                        pvpbdata.Brand = lh.GetCommonMstDataByGivenList(xe.Attribute("AreaId").Value, BrandList);
                    if (xe.Attribute("BeatId") != null)
                        pvpbdata.Category = lh.GetCommonMstDataByGivenList(xe.Attribute("BeatId").Value, CategoryList);
                    if (xe.Attribute("RouteId") != null)
                        pvpbdata.SubCategory = lh.GetCommonMstDataByGivenList(xe.Attribute("RouteId").Value, SubCategoryList);
                    if (xe.Attribute("ColorId") != null)
                        pvpbdata.Color = lh.GetCommonMstDataByGivenList(xe.Attribute("ColorId").Value, ColorList);
                    if (xe.Attribute("SizeId") != null)
                        pvpbdata.Size = lh.GetCommonMstDataByGivenList(xe.Attribute("SizeId").Value, SizeList);
           
                    CommonMstData cmdtemp = lh.GetMasterDataFromDataBaseUsingMstId(xe.Attribute("ContraAccountId").Value);
                    pvpbdata.ContraAccount = lh.ValidateWithGivenIdAndList(cmdtemp, ContraAccountList);
                    // With RMA enabled, ProfitCentreId and CostCentreId become required, and
                    // MarginRate can be set by up to three branches below; the last one that
                    // applies decides the value.
                    if (LoginUserOptions.EnableRMA)
                    {
                        // The first MarginRate branch applies only when sales-rate margin is on,
                        // ratio-wise calculation is off, and neither garments nor footwear is
                        // enabled.
                        if (LoginUserOptions.AdditionalMarginCalculationPerSalesRate && !LoginUserOptions.EnableRatioWiseCalculations)
                        {
                            if (!LoginUserOptions.EnableGarments && !LoginUserOptions.EnableFootwear)
                            {
                                if (xe.Attribute("MarginRate") != null)
                                    pvpbdata.MarginPercentage = Convert.ToDecimal(xe.Attribute("MarginRate").Value);
                            }
                        }
                        if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                        {
                            if (xe.Attribute("TypeId") != null)
                                pvpbdata.Type = lh.GetCommonMstData(xe.Attribute("TypeId").Value);
                            if (xe.Attribute("SubTypeId") != null)
                                pvpbdata.SubType = lh.GetCommonMstData(xe.Attribute("SubTypeId").Value);
                            if (xe.Attribute("StyleId") != null)
                                pvpbdata.Style = lh.GetCommonMstData(xe.Attribute("StyleId").Value);
                            if (xe.Attribute("VariantId") != null)
                                pvpbdata.Variant = lh.GetCommonMstData(xe.Attribute("VariantId").Value);

                            if (xe.Attribute("MarginRate") != null)
                                pvpbdata.MarginPercentage = Convert.ToDecimal(xe.Attribute("MarginRate").Value);
                            if (xe.Attribute("SDiscRate") != null)
                                pvpbdata.SaleDiscPercentage = Convert.ToDecimal(xe.Attribute("SDiscRate").Value);
                        }
                        else if (LoginUserOptions.EnableTransactionLevelProductAttributes)
                        {
                            if (xe.Attribute("TypeId") != null)
                                pvpbdata.Type = lh.GetCommonMstData(xe.Attribute("TypeId").Value);
                        }
                        // With SMarkUp on in the header, MarginRate is taken again, whichever
                        // option branch ran above.
                        if(xe.Attribute("MarginRate") != null && _headerData.SMarkUp)
                            pvpbdata.MarginPercentage = Convert.ToDecimal(xe.Attribute("MarginRate").Value);
                        pvpbdata.ManualBarcode = Convert.ToInt32(xe.Attribute("ProfitCentreId").Value);
                        pvpbdata.IsUnique = Convert.ToInt32(xe.Attribute("CostCentreId").Value);
                        if (xe.Attribute("RackId") != null)
                            pvpbdata.Rack = lh.GetCommonMstDataByGivenList(xe.Attribute("RackId").Value, RacksLIst);
                        if (xe.Attribute("StyleNo") != null)
                            pvpbdata.StyleNo = xe.Attribute("StyleNo").Value;
                        if (xe.Attribute("UPLUG") != null)
                            pvpbdata.UPLUG = Convert.ToInt32(xe.Attribute("UPLUG").Value);
                    }
                    // RouteId is read a second time, outside the RMA block, through
                    // GetCommonMstData into Reason, apart from the list-based SubCategory lookup
                    // above.
                    if(xe.Attribute("RouteId") != null)
                    {
                        pvpbdata.Reason = lh.GetCommonMstData(xe.Attribute("RouteId").Value);
                    }

                    // A contra account that resolved to Id 0 is reloaded from the database using
                    // the header's contra account id.
                    if (pvpbdata.ContraAccount.Id == 0)
                    {
                        pvpbdata.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.ContraAccount.Id.ToString());
                    }

                    pvpbdata.Unit = lh.GetCommonMstData(xe.Attribute("UnitId").Value);
                    pvpbdata.PendingTypeId = Convert.ToInt32(pendingType);
                    pvpbdata.DueDate = Convert.ToDateTime(xe.Attribute("DueDate").Value);

                    // Accepted/rejected entries are matched to this row by RNo; if several match,
                    // the last one in document order sets the quantities and bins.
                    if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                    {
                        List<XElement> acceptedRejectedXeleList = acceptedRejectedXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(pvpbdata.RNo)).ToList();

                        foreach (XElement xxe in acceptedRejectedXeleList)
                        {
                            pvpbdata.AcceptedQty = Convert.ToDecimal(xxe.Attribute("AcceptedQty").Value);
                            pvpbdata.RejectedQty = Convert.ToDecimal(xxe.Attribute("RejectedQty").Value);
                            pvpbdata.StorageBin = lh.GetCommonMstData(xxe.Attribute("AcceptedBinId").Value);
                            pvpbdata.TransitBin = lh.GetCommonMstData(xxe.Attribute("RejectedBinId").Value);
                        }
                    }

                    if (xe.Attribute("PendingVNo") != null)
                    {
                        pvpbdata.PendingVNo = xe.Attribute("PendingVNo").Value;
                    }
                    if(xe.Attribute("PendingVNoDate") != null)
                    {
                        pvpbdata.PendingVDate = Convert.ToDateTime(xe.Attribute("PendingVNoDate").Value);
                        pvpbdata.PendingDate = xe.Attribute("PendingVNoDate").Value;
                    }
                    if(xe.Attribute("RefBillNo") != null)
                    {
                        pvpbdata.PendingRefBillNo = xe.Attribute("RefBillNo").Value;
                    }
                    if (xe.Attribute("RefBillDate") != null)
                    {
                        pvpbdata.PendingRefBillDate = xe.Attribute("RefBillDate").Value;
                    }

                    // CF is read before the pending quantities because they are stored in base
                    // units and divided by CF. For example, PendingQty 24 with CF 12 gives 2. CF
                    // of 0 with either attribute present throws DivideByZeroException.
                    pvpbdata.CF = Convert.ToDecimal(xe.Attribute("CF").Value);
                    if (xe.Attribute("PendingQty") != null)
                    {
                        pvpbdata.PendingQty = Convert.ToDecimal(xe.Attribute("PendingQty").Value) / pvpbdata.CF;
                    }
                    if (xe.Attribute("PendingBalanceQty") != null)
                    {
                        pvpbdata.PendingBalanceQty = Convert.ToDecimal(xe.Attribute("PendingBalanceQty").Value) / pvpbdata.CF;
                    }
                    // The same PendingId value is stored both as PendingId and as AgainstRNo.
                    if (xe.Attribute("PendingId") != null)
                    {
                        pvpbdata.PendingId = Convert.ToInt64(xe.Attribute("PendingId").Value);

                        pvpbdata.AgainstRNo = Convert.ToInt64(xe.Attribute("PendingId").Value);
                    }

                    // For export pending rows, PAVPQty is AssVal per pending unit. For example,
                    // AssVal 500 over PendingQty 2 gives 250, and a PendingQty of 0 or less leaves
                    // it unset. Other pending types take AddlDutyRate as it stands.
                    if (pvpbdata.PendingTypeId.Equals(Convert.ToInt32(PendingType.ExportOrgPending)))
                    {
                        if (xe.Attribute("AssVal") != null)
                        {
                            decimal aval = Convert.ToDecimal(xe.Attribute("AssVal").Value);
                            if (pvpbdata.PendingQty > 0)
                                pvpbdata.PAVPQty = aval / pvpbdata.PendingQty;
                        }
                    }
                    else
                    {
                        if (xe.Attribute("AddlDutyRate") != null)
                        {
                            pvpbdata.PAVPQty = Convert.ToDecimal(xe.Attribute("AddlDutyRate").Value);
                        }
                    }

                    // Debit notes, by menu or base menu, reuse the duty attributes as ratios and
                    // sales rate; the SalesRate set here can be overwritten by the first child
                    // element's SalesRate further down.
                    if (fmdata.MenuItemId == Convert.ToInt32(MenuItemId.DebitNote) || fmdata.BaseMenuItemId == Convert.ToInt32(MenuItemId.DebitNote))
                    {
                        if (xe.Attribute("CustomsDutyRate") != null)
                        {
                            pvpbdata.RatioWithVAT = Convert.ToDecimal(xe.Attribute("CustomsDutyRate").Value);
                        }
                        if (xe.Attribute("AddlDutyRate") != null)
                        {
                            pvpbdata.RatioWithoutVAT = Convert.ToDecimal(xe.Attribute("AddlDutyRate").Value);
                        }
                        if (xe.Attribute("AddlDuty") != null)
                        {
                            pvpbdata.SalesRate = Convert.ToDecimal(xe.Attribute("AddlDuty").Value);
                        }
                    }

                    // A positive pending balance decides the quantity and rebuilds the base
                    // quantity from CF. For example, balance 2 and CF 12 give Qty 2 and QtyInBase
                    // 24. Otherwise Qty and QtyInBase come straight from the XML.
                    if (pvpbdata.PendingBalanceQty > 0)
                    {
                        pvpbdata.Qty = pvpbdata.PendingBalanceQty;
                        pvpbdata.QtyInBase = pvpbdata.PendingBalanceQty * pvpbdata.CF;
                    }
                    else
                    {
                        pvpbdata.Qty = Convert.ToDecimal(xe.Attribute("Qty").Value);
                        pvpbdata.QtyInBase = Convert.ToDecimal(xe.Attribute("QtyInBase").Value);
                    }
                   
                    pvpbdata.PendingRaisedQty = pvpbdata.Qty;
                    if (xe.Attribute("FreeUnitId") != null)
                    {
                        pvpbdata.FreeUnit = lh.GetCommonMstData(xe.Attribute("FreeUnitId").Value);
                    }
                    if (xe.Attribute("FreeCF") != null)
                    {
                        pvpbdata.FreeCF = Convert.ToDecimal(xe.Attribute("FreeCF").Value);
                    }
                    if (xe.Attribute("FreeQty") != null)
                    {
                        pvpbdata.FreeQty = Convert.ToDecimal(xe.Attribute("FreeQty").Value);
                    }

                    // Sums Qty plus FreeQty over every element of productsXEle with the same
                    // product, color and size ids, this element included. For example, rows with
                    // Qty 5 and Qty 3, one with FreeQty 1, give 9. Color and Size must be set on
                    // the row for their Id to be read.
                    pvpbdata.PreviousQty = productsXEle.Elements().Where(x => x.Attribute("ProductId") != null && x.Attribute("ColorId") != null && x.Attribute("SizeId") != null && x.Attribute("Qty") != null && x.Attribute("ProductId").Value.Equals(pvpbdata.Product.Id.ToString()) && x.Attribute("ColorId").Value.Equals(pvpbdata.Color.Id.ToString()) && x.Attribute("SizeId").Value.Equals(pvpbdata.Size.Id.ToString())).Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value)) + productsXEle.Elements().Where(x => x.Attribute("ProductId") != null && x.Attribute("ColorId") != null && x.Attribute("SizeId") != null && x.Attribute("FreeQty") != null && x.Attribute("ProductId").Value.Equals(pvpbdata.Product.Id.ToString()) && x.Attribute("ColorId").Value.Equals(pvpbdata.Color.Id.ToString()) && x.Attribute("SizeId").Value.Equals(pvpbdata.Size.Id.ToString())).Sum(x => Convert.ToDecimal(x.Attribute("FreeQty").Value));

                    if (xe.Attribute("ProjectId") != null)
                    {
                        pvpbdata.IsFQ = Convert.ToInt32(xe.Attribute("ProjectId").Value);
                    }
                    pvpbdata.MRP = Convert.ToDecimal(xe.Attribute("MRP").Value);
                    pvpbdata.Rate = Convert.ToDecimal(xe.Attribute("Rate").Value);
                    // Math.Round on a decimal rounds half to even by default, so a Rate of 2.345
                    // shows as 2.34.
                    if (LoginUserOptions.ShowLastFivePurchaseRatesForProducts)
                        pvpbdata.LTIContent = Math.Round(pvpbdata.Rate, 2).ToString();
                    // Only the first child element is read for PRate, SalesRate, SchemeQty and
                    // SchemeDiscRate; these are the same children that become RMA serial entries
                    // below.
                    if (xe.Elements().ToList() != null && xe.Elements().ToList().Count > 0 && xe.Elements().ToList()[0].Attribute("PRate") != null)
                        pvpbdata.PRate = Convert.ToDecimal(xe.Elements().ToList()[0].Attribute("PRate").Value);
                    if (xe.Elements().ToList() != null && xe.Elements().ToList().Count > 0 && xe.Elements().ToList()[0].Attribute("SalesRate") != null)
                        pvpbdata.SalesRate = Convert.ToDecimal(xe.Elements().ToList()[0].Attribute("SalesRate").Value);
                    if (xe.Elements().ToList() != null && xe.Elements().ToList().Count > 0 && xe.Elements().ToList()[0].Attribute("SchemeQty") != null)
                        pvpbdata.SchemeQty = Convert.ToDecimal(xe.Elements().ToList()[0].Attribute("SchemeQty").Value);
                    if (xe.Elements().ToList() != null && xe.Elements().ToList().Count > 0 && xe.Elements().ToList()[0].Attribute("SchemeDiscRate") != null)
                        pvpbdata.SchemeDiscRate = Convert.ToDecimal(xe.Elements().ToList()[0].Attribute("SchemeDiscRate").Value);
                    // Gross uses the Qty chosen above, so a pending balance changes it. For
                    // example, Qty 2 at Rate 150 gives 300, and exchange rate 1.5 makes GrossInCC
                    // 450.
                    pvpbdata.Gross = pvpbdata.Qty * pvpbdata.Rate;
                    pvpbdata.GrossInCC = pvpbdata.Gross * _headerData.ExchangeRate;

                    pvpbdata.DiscRate = Convert.ToDecimal(xe.Attribute("DiscRate").Value);
                    pvpbdata.Disc = Convert.ToDecimal(xe.Attribute("Disc").Value);
                    pvpbdata.AddlDiscRate = Convert.ToDecimal(xe.Attribute("AddlDiscRate").Value);
                    pvpbdata.AddlDisc = Convert.ToDecimal(xe.Attribute("AddlDisc").Value);
                    pvpbdata.DiscInCC = pvpbdata.Disc * _headerData.ExchangeRate;
                    pvpbdata.DueDate = Convert.ToDateTime(xe.Attribute("DueDate").Value);
                    if (xe.Attribute("BEDRate") != null)
                    {
                        pvpbdata.BEDRate = Convert.ToDecimal(xe.Attribute("BEDRate").Value);
                    }
                    if (xe.Attribute("ServiceTaxRate") != null)
                    {
                        pvpbdata.STRate = Convert.ToDecimal(xe.Attribute("ServiceTaxRate").Value);
                    }
                    if (xe.Attribute("EdCessRate") != null)
                    {
                        // For TaxCum and TaxCumCST tax types the EdCessRate attribute is stored as
                        // CessRate; for every other tax type it goes to EdCessRate.
                        if(pvpbdata.taxTypeId.Equals(Convert.ToInt32(TaxType.TaxCum)) || pvpbdata.taxTypeId.Equals(Convert.ToInt32(TaxType.TaxCumCST)))
                            pvpbdata.CessRate = Convert.ToDecimal(xe.Attribute("EdCessRate").Value);
                        else
                            pvpbdata.EdCessRate = Convert.ToDecimal(xe.Attribute("EdCessRate").Value);
                    }
                    if (xe.Attribute("SHEdCessRate") != null)
                    {
                        pvpbdata.SHEdCessRate = Convert.ToDecimal(xe.Attribute("SHEdCessRate").Value);
                    }
                    if (xe.Attribute("VATRate") != null)
                    {
                        pvpbdata.VATRate = Convert.ToDecimal(xe.Attribute("VATRate").Value);
                    }
                    // VATInCC and NetInCC are computed from the row's VAT and Net as they stand
                    // once the rates above are set; this method assigns neither VAT nor Net
                    // directly.
                    pvpbdata.VATInCC = pvpbdata.VAT * _headerData.ExchangeRate;
                    if (xe.Attribute("CSTRate") != null)
                    {
                        pvpbdata.CSTRate = Convert.ToDecimal(xe.Attribute("CSTRate").Value);
                    }
                    pvpbdata.NetInCC = pvpbdata.Net * _headerData.ExchangeRate;

                    pvpbdata.Executive = lh.GetCommonMstData(xe.Attribute("ExecutiveId").Value);
                    // An executive that resolves to Id 0 falls back to the header's executive.
                    if (pvpbdata.Executive.Id == 0)
                    {
                        pvpbdata.Executive = _headerData.Executive;
                    }
                    pvpbdata.LineInfo = xe.Attribute("LineInfo").Value;
                    if(xe.Attribute("Narration1") != null)
                        pvpbdata.Narration1 = xe.Attribute("Narration1").Value;

                    // These explicit bin and location ids override the BinId, LocationId and
                    // accepted/rejected values set earlier.
                    if (xe.Attribute("TransitBinId") != null)
                    {
                        pvpbdata.TransitBin = lh.GetCommonMstData(xe.Attribute("TransitBinId").Value);
                    }
                    if (xe.Attribute("StorageBinId") != null)
                    {
                        pvpbdata.StorageBin = lh.GetCommonMstData(xe.Attribute("StorageBinId").Value);
                    }
                    if (xe.Attribute("TransferedLocationId") != null)
                    {
                        pvpbdata.TransferedLocation = lh.GetCommonMstData(xe.Attribute("TransferedLocationId").Value);
                    }

                    if (xe.Attribute("AcceptedBinId") != null)
                    {
                        pvpbdata.StorageBin = lh.GetCommonMstData(xe.Attribute("AcceptedBinId").Value);
                    }
                    if (xe.Attribute("RejectedBinId") != null)
                    {
                        pvpbdata.TransitBin = lh.GetCommonMstData(xe.Attribute("RejectedBinId").Value);
                    }
                    // AcceptedQty and RejectedQty on the element itself take precedence over
                    // values from acceptedRejectedXele.
                    if (xe.Attribute("AcceptedQty") != null)
                    {
                        pvpbdata.AcceptedQty = Convert.ToDecimal(xe.Attribute("AcceptedQty").Value);
                    }
                    if (xe.Attribute("RejectedQty") != null)
                    {
                        pvpbdata.RejectedQty = Convert.ToDecimal(xe.Attribute("RejectedQty").Value);
                    }
                    if(xe.Attribute("Date1") != null)
                        pvpbdata.ExpiryDate = Convert.ToDateTime(xe.Attribute("Date1").Value);
                    if (xe.Attribute("Narration4") != null)
                        pvpbdata.Narration4 = xe.Attribute("Narration4").Value;
                    if (xe.Attribute("Narration5") != null)
                        pvpbdata.Narration5 = xe.Attribute("Narration5").Value;
                    if (LoginUserOptions.EnableRMA)
                    {
                        // Each child element becomes one RMAData entry, and its Barcode attribute
                        // is required. PreviousQty is computed per child from the row's IsUnique,
                        // Qty plus FreeQty and Product, which are the same for all children of one
                        // row.
                        if (xe.HasElements)
                        {
                            foreach (XElement sxe in xe.Elements())
                            {
                                RMAData rmaData = new RMAData();
                                rmaData.SerialNo = sxe.Attribute("Barcode").Value;
                                if(sxe.Attribute("VoucherNo") != null)
                                    rmaData.VoucherNo = sxe.Attribute("VoucherNo").Value;
                                if(sxe.Attribute("Date") != null)
                                    rmaData.Date = sxe.Attribute("Date").Value;
                                if (sxe.Attribute("Details") != null)
                                    rmaData.Details = sxe.Attribute("Details").Value;
                                if (sxe.Attribute("AgainstTransId") != null)
                                    rmaData.AgainstTransId = Convert.ToInt64(sxe.Attribute("AgainstTransId").Value);
                                if (sxe.Attribute("AvailableQty") != null)
                                    rmaData.ValidAvailableQty = Convert.ToDecimal(sxe.Attribute("AvailableQty").Value);
                                rmaData.PreviousQty = GetRMAQty(pvpbdata.IsUnique, (pvpbdata.Qty + pvpbdata.FreeQty), pvpbdata.Product);
                                pvpbdata.RMADataSource.Add(rmaData);
                            }
                        }
                    }
                    if(xe.Attribute("DivisionId") != null)
                    {
                        pvpbdata.NewProduct = Convert.ToInt32(xe.Attribute("DivisionId").Value);
                    }
                    if (xe.Attribute("AvailableQty") != null)
                    {
                        // AvailableQty is converted from base units by CF only when CF is
                        // positive; otherwise ValidAvailableQty is left as it was.
                        if (pvpbdata.CF > 0)
                            pvpbdata.ValidAvailableQty = Convert.ToDecimal(xe.Attribute("AvailableQty").Value) / pvpbdata.CF;
                    }
                    // Rows are appended in XML order after whatever rows were kept above.
                    _bodyDataSource.Add(pvpbdata);
                }
            }
            #endregion
        }

        /// <summary>
        /// Allocates the footer's charges and ICValue across body rows in proportion to each row's
        /// Net, then fills LC, LCPU and their exchange-rate copies. It must run after row Net
        /// values are final, since every figure here derives from them.
        /// </summary>
        public void FillingValuesOfLandedCost()
        {
            #region First Set
            if (_footerData.Charges > 0)//Landed Cost
            {
                // Stores footer Net divided by Charges, not a percentage of it. For example, Net
                // 1000 and Charges 50 give 20. A zero or negative Charges stores 0, which turns
                // off the allocation below.
                _headerData.LCPercentage = _footerData.Net / _footerData.Charges;
            }
            else
            {
                _headerData.LCPercentage = 0;
            }
            // The same ratio for ICValue: footer Net 1000 over ICValue 40 stores 25, and a
            // non-positive ICValue stores 0.
            if (_footerData.ICValue > 0)
            {
                _headerData.LICPercentage = _footerData.Net/ _footerData.ICValue;
            }//Internal Charges
            else
            {
                _headerData.LICPercentage = 0;
            }
            #endregion
            #region Second set
            foreach (PurchaseVouchersBodyData xe in _bodyDataSource)
            {
                decimal _LCPecentage = 0;
                decimal _LICPecentage = 0;
                // The row's Net cancels out, so the factor is 1 over the header ratio: ratio 20
                // gives 100/20/100 = 0.05. The xe.Net > 0 test keeps the division from hitting
                // zero.
                if (_headerData.LCPercentage > 0 && xe.Net > 0)
                {
                     _LCPecentage = (xe.Net / (xe.Net * (_headerData.LCPercentage / 100)) / 100);

                    xe.LCPercentage = _headerData.LCPercentage;//Landed Cost
                }
                else
                {
                    _LCPecentage = 0;
                    xe.LCPercentage = 0;
                }
                if(_headerData.LICPercentage > 0 && xe.Net > 0)
                {
                     // Same reduction for internal charges: ratio 25 gives a factor of 0.04, so a
                     // row Net of 400 gets LWIC 16.
                     _LICPecentage = (xe.Net / (xe.Net * (_headerData.LICPercentage / 100)) / 100);

                    xe.LICPercentage = _headerData.LICPercentage;//Internal Charges
                }
                else
                {
                    _LICPecentage = 0;
                    xe.LICPercentage = 0;
                }
              
                // With the factors above, row Net 400 gets LWC 400 × 0.05 = 20, which is its share
                // of Charges 50 against footer Net 1000. Rows with a non-positive Net get 0.
                xe.LWC = (xe.Net * _LCPecentage);
                xe.LWIC = (xe.Net * _LICPecentage);

                xe.LWCInCC = xe.LWC * _headerData.ExchangeRate;
                xe.LWICInCC = xe.LWIC * _headerData.ExchangeRate;

                // LC is Net plus both allocated shares. With LWC 20 and LWIC 16 on Net 400, LC is
                // 436, and LCPU over Qty 4 is 109. A Qty of 0 or less gives LCPU 0.
                xe.LC = (xe.Net + xe.LWC + xe.LWIC);
                xe.LCInCC = xe.LC * _headerData.ExchangeRate;
                if (xe.Qty > 0)
                    xe.LCPU = xe.LC / xe.Qty;
                else
                    xe.LCPU = 0;
                xe.LCPUInCC = xe.LCPU * _headerData.ExchangeRate;
            }
            #endregion
            // Called after the loop so the summary sees the updated values on every row.
            UpdateLandedCostSummary();
        }

        /// <summary>
        /// The barcode attributes of the voucher's rows, the blank entry row at the end left out.
        /// </summary>
        public XElement GetBarcodeAttributesDataXElement()
        {
            // Take(Count - 1) returns an empty sequence when the body is empty, so no rows are
            // exported in that case.
            return GetBarcodeAttributesDataXElementForImporting(_bodyDataSource.Take(_bodyDataSource.Count - 1).ToList());
        }

        /// <summary>
        /// BodyFillingValuesForRPV with the pending type as the screens name it (TalleTor's); the
        /// rows keep its id.
        /// </summary>
        public void BodyFillingValuesForRPV(XElement productsXEle, XElement acceptedRejectedXele, bool clearingRequired, TalleTor.LandevelEnums.PendingType pendingType)
        {
            // The cast goes through int, so the enum's numeric value, not its member name, is what
            // reaches the other overload and becomes PendingTypeId.
            BodyFillingValuesForRPV(productsXEle, acceptedRejectedXele, clearingRequired, (PendingType)(int)pendingType);
        }

        /// <summary>The purchase voucher screen names TalleTor's pending types: the same value, as the pending rows store it.</summary>
        public XElement GetPendingDataXElementForSTB(TalleTor.LandevelEnums.PendingType pendingType, List<PurchaseVouchersBodyData> finalList)
        {
            return GetPendingDataXElementForSTB((PendingType)(int)pendingType, finalList);
        }

        /// <summary>
        /// Forwards to the BodyFillingValues overload with the pending type's numeric value, in the
        /// same way as the overloads above.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, XElement acceptedRejectedXele, bool clearingRequired, TalleTor.LandevelEnums.PendingType pendingType)
        {
            BodyFillingValues(productsXEle, acceptedRejectedXele, clearingRequired, (PendingType)(int)pendingType);
        }
    }
}
