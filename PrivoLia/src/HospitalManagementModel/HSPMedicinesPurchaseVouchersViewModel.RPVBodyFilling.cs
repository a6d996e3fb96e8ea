/*
 * Fills the voucher body grid from XML. Each ProductsData child of the products element becomes
 * one MedicinesPurchaseVouchersBodyData row, which is appended to _bodyDataSource after the grid
 * is either cleared or has its final row dropped. Master records are resolved through lh and _mph,
 * and _headerData supplies fallbacks for location, contra account and executive. LoginUserOptions
 * and fmdata decide which optional attributes are read. A second, optional XML element carries
 * accepted and rejected quantities, matched to rows by RNo. Many fields are assigned more than
 * once in the same pass, so the order of the steps decides which source wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.DataModel;
using System.Xml.Linq;
using TalleTor.Helpers;
using System.Windows.Controls;
using System.Windows.Media;
using TalleTor.Constants;
using TalleTor.LandevelEnums;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesPurchaseVouchersViewModel
    {
        /// <summary>
        /// Required attributes are read through .Value without a null check, so a missing one
        /// throws a NullReferenceException and a non-numeric one throws a FormatException. Rows
        /// parsed before the failure stay in _bodyDataSource, because each row is added as soon as
        /// it is complete. pendingType is stored on every row and later chooses how PAVPQty is
        /// derived.
        /// </summary>
        public void BodyFillingValuesForRPV(XElement productsXEle,XElement acceptedRejectedXele, bool clearingRequired, TalleTor.LandevelEnums.PendingType pendingType)
        {
            if (clearingRequired)
            {
                // With clearingRequired the grid is rebuilt from scratch, and only rows from
                // productsXEle remain.
                _bodyDataSource.Clear();
            }
            else
            {
                // Otherwise the existing rows are kept, the last one is removed, and the new rows
                // are appended after the rest. This needs at least one row, since an empty source
                // yields index -1.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach (XElement xEle in productsXEle.Elements())
            {
                // Only ProductsData children produce rows. Other children are skipped here,
                // although the PreviousQty sum below scans every child of productsXEle.
                if (xEle.Name.ToString() == "ProductsData")
                {
                    MedicinesPurchaseVouchersBodyData bdData = new MedicinesPurchaseVouchersBodyData(this);

                    // ProductId is required. Product must be set first, because the group, the
                    // category and PreviousQty all read it.
                    bdData.Product = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ProductId").Value);

                    // When the new row has no group yet, one is built from the product's ParentId
                    // and group name. It is added to ProductGroupList only if no entry has that
                    // Id, so several products of one group add a single entry.
                    if (bdData.ProductsGroupMstType == null)
                    {
                        MstType mType = new MstType();
                        mType.Id = bdData.Product.ParentId;
                        mType.Name = bdData.Product.Group.Name;

                        List<MstType> productsGroup = new List<MstType>();
                        productsGroup = ProductGroupList.Where(x => x.Id.Equals(mType.Id)).ToList();
                        if (productsGroup != null && productsGroup.Count == 0)
                        {
                            ProductGroupList.Add(mType);
                        }

                        bdData.ProductsGroupMstType = mType;
                    }

                    // BinId seeds both bins. They can be replaced in turn by the accepted/rejected
                    // element, then by TransitBinId/StorageBinId, then by
                    // RejectedBinId/AcceptedBinId, and the last source present wins.
                    bdData.TransitBin = lh.GetCommonMstData(xEle.Attribute("BinId").Value);
                    bdData.StorageBin = lh.GetCommonMstData(xEle.Attribute("BinId").Value);
                    // RNo is required and must be numeric; it is the key used to match entries in
                    // acceptedRejectedXele.
                    bdData.RNo = Convert.ToInt32(xEle.Attribute("RNo").Value);
                    bdData.TransferedLocation = lh.GetCommonMstData(xEle.Attribute("LocationId").Value);
                    bdData.Location = lh.GetCommonMstData(xEle.Attribute("LocationId").Value);
                    // An Id of 0 falls back to the header location. TransferedLocation keeps the
                    // looked-up value even then.
                    if (bdData.Location.Id == 0)
                    {
                        bdData.Location = _headerData.Location;
                    }
                    // Category comes from the product's attribute data, looked up by the resolved
                    // product Id.
                    PrivoLia.ItemAttributesData iad = _mph.GetMstAttributesDataByGivenId(bdData.Product.Id);
                    bdData.ProCategory = iad.Category;

                    // Optional attributes fill row properties whose names differ from the
                    // attribute names, so match each one by the attribute read.
                    if (xEle.Attribute("Narration3") != null)
                        bdData.ConsignmentNo = xEle.Attribute("Narration3").Value;
                    if (xEle.Attribute("Narration2") != null)
                        bdData.PartNo2 = xEle.Attribute("Narration2").Value;
                    if (xEle.Attribute("AreaId") != null)
                        bdData.Brand = lh.GetCommonMstDataByGivenList(xEle.Attribute("AreaId").Value, BrandList);

                    if (xEle.Attribute("BeatId") != null)
                        bdData.Category = lh.GetCommonMstDataByGivenList(xEle.Attribute("BeatId").Value, CategoryList);

                    // RouteId is used twice: here it becomes SubCategory from SubCategoryList, and
                    // further down it becomes Reason through a plain master lookup.
                    if (xEle.Attribute("RouteId") != null)
                        bdData.SubCategory = lh.GetCommonMstDataByGivenList(xEle.Attribute("RouteId").Value, SubCategoryList);

                    if (xEle.Attribute("ColorId") != null)
                        bdData.Color = lh.GetCommonMstDataByGivenList(xEle.Attribute("ColorId").Value, ColorList);

                    if (xEle.Attribute("SizeId") != null)
                        bdData.Size = lh.GetCommonMstDataByGivenList(xEle.Attribute("SizeId").Value, SizeList);

                    // ContraAccountId is required. The loaded account is checked against
                    // ContraAccountList, and an Id of 0 after that check is replaced from the
                    // header further down.
                    CommonMstData cData = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ContraAccountId").Value);
                    bdData.ContraAccount = lh.ValidateWithGivenIdAndList(cData, ContraAccountList);

                    // All attributes in this block, including the required ProfitCentreId and
                    // CostCentreId, are read only when EnableRMA is set.
                    if (LoginUserOptions.EnableRMA)
                    {
                        // First MarginRate source: used only for sales-rate margin without
                        // ratio-wise calculations, and only outside garments and footwear mode.
                        if (LoginUserOptions.AdditionalMarginCalculationPerSalesRate && !LoginUserOptions.EnableRatioWiseCalculations)
                        {
                            if (!LoginUserOptions.EnableGarments && !LoginUserOptions.EnableFootwear)
                            {
                                if (xEle.Attribute("MarginRate") != null)
                                    bdData.MarginPercentage = Convert.ToDecimal(xEle.Attribute("MarginRate").Value);
                            }


                        }

                        #region Garment
                        // Garments or footwear mode reads type, subtype, style, variant, margin
                        // and sale discount. Otherwise, transaction-level attributes read only
                        // TypeId.
                        if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                        {
                            if (xEle.Attribute("TypeId") != null)
                                bdData.Type = lh.GetCommonMstData(xEle.Attribute("TypeId").Value);

                            if (xEle.Attribute("SubTypeId") != null)
                                bdData.SubType = lh.GetCommonMstData(xEle.Attribute("SubTypeId").Value);

                            if (xEle.Attribute("StyleId") != null)
                                bdData.Style = lh.GetCommonMstData(xEle.Attribute("StyleId").Value);

                            if (xEle.Attribute("VariantId") != null)
                                bdData.Variant = lh.GetCommonMstData(xEle.Attribute("VariantId").Value);

                            if (xEle.Attribute("MarginRate") != null)
                                bdData.MarginPercentage = Convert.ToDecimal(xEle.Attribute("MarginRate").Value);

                            if (xEle.Attribute("SDiscRate") != null)
                                bdData.SaleDiscPercentage = Convert.ToDecimal(xEle.Attribute("SDiscRate").Value);
                        }
                        else if (LoginUserOptions.EnableTransactionLevelProductAttributes)
                        {
                            if (xEle.Attribute("TypeId") != null)
                                bdData.Type = lh.GetCommonMstData(xEle.Attribute("TypeId").Value);
                        }
                        #endregion

                        // This runs after both branches above, so with SMarkUp set on the header
                        // this MarginRate wins. It also fills the margin when neither branch read
                        // it.
                        if (xEle.Attribute("MarginRate") != null && _headerData.SMarkUp)
                            bdData.MarginPercentage = Convert.ToDecimal(xEle.Attribute("MarginRate").Value);

                        // Both attributes are required under EnableRMA. IsUnique is later passed
                        // to GetRMAQty for every RMA child of this row.
                        bdData.ManualBarcode = Convert.ToInt32(xEle.Attribute("ProfitCentreId").Value);

                        bdData.IsUnique = Convert.ToInt32(xEle.Attribute("CostCentreId").Value);

                        if (xEle.Attribute("RackId") != null)
                            bdData.Rack = lh.GetCommonMstDataByGivenList(xEle.Attribute("RackId").Value, RacksLIst);

                        if (xEle.Attribute("StyleNo") != null)
                            bdData.StyleNo = xEle.Attribute("StyleNo").Value;
                        if (xEle.Attribute("UPLUG") != null)
                            bdData.UPLUG = Convert.ToInt32(xEle.Attribute("UPLUG").Value);
                    }


                    // Reason is filled from RouteId regardless of EnableRMA.
                    if (xEle.Attribute("RouteId") != null)
                    {
                        bdData.Reason = lh.GetCommonMstData(xEle.Attribute("RouteId").Value);
                    }



                    // The header account is reloaded by its Id rather than assigned directly, so
                    // the row gets its own master record.
                    if (bdData.ContraAccount.Id == 0)
                    {
                        bdData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.ContraAccount.Id.ToString());
                    }




                    // UnitId is required.
                    bdData.Unit = lh.GetCommonMstData(xEle.Attribute("UnitId").Value);

                    // The pending type from the caller is stored as its integer value and compared
                    // against RaisePIV below.
                    bdData.PendingTypeId = Convert.ToInt32(pendingType);
                    // DueDate is required. It is read again further down from the same attribute,
                    // so both reads give the same value.
                    bdData.DueDate = Convert.ToDateTime(xEle.Attribute("DueDate").Value);

                    // Entries are matched by RNo, so every child of acceptedRejectedXele must
                    // carry a numeric RNo. If several entries match, the quantities and bins of
                    // the last one are kept.
                    if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                    {
                        List<XElement> lstXEle = acceptedRejectedXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(bdData.RNo)).ToList();

                        foreach (XElement xl in lstXEle)
                        {
                            bdData.AcceptedQty = Convert.ToDecimal(xl.Attribute("AcceptedQty").Value);
                            bdData.RejectedQty = Convert.ToDecimal(xl.Attribute("RejectedQty").Value);
                            bdData.StorageBin = lh.GetCommonMstData(xl.Attribute("AcceptedBinId").Value);
                            bdData.TransitBin = lh.GetCommonMstData(xl.Attribute("RejectedBinId").Value);
                        }
                    }

                    if (xEle.Attribute("PendingVNo") != null)
                    {
                        bdData.PendingVNo = xEle.Attribute("PendingVNo").Value;
                    }

                    if (xEle.Attribute("PendingVNoDate") != null)
                    {
                        bdData.PendingVDate = Convert.ToDateTime(xEle.Attribute("PendingVNoDate").Value);
                        bdData.PendingDate = xEle.Attribute("PendingVNoDate").Value;
                    }

                    if (xEle.Attribute("RefBillNo") != null)
                    {
                        bdData.PendingRefBillNo = xEle.Attribute("RefBillNo").Value;
                    }

                    if (xEle.Attribute("RefBillDate") != null)
                    {
                        bdData.PendingRefBillDate = xEle.Attribute("RefBillDate").Value;
                    }
                    // CF is required and divides both pending quantities, so a CF of 0 with either
                    // attribute present throws DivideByZeroException. For example, PendingQty 24
                    // with CF 12 gives 2 in row units.
                    bdData.CF = Convert.ToDecimal(xEle.Attribute("CF").Value);
                    if (xEle.Attribute("PendingQty") != null)
                    {
                        bdData.PendingQty = Convert.ToDecimal(xEle.Attribute("PendingQty").Value) / bdData.CF;
                    }
                    if (xEle.Attribute("PendingBalanceQty") != null)
                    {
                        bdData.PendingBalanceQty = Convert.ToDecimal(xEle.Attribute("PendingBalanceQty").Value) / bdData.CF;
                    }
                    if (xEle.Attribute("PendingId") != null)
                    {
                        // The same PendingId value is stored both as PendingId and as AgainstRNo.
                        bdData.PendingId = Convert.ToInt64(xEle.Attribute("PendingId").Value);
                        bdData.AgainstRNo = Convert.ToInt64(xEle.Attribute("PendingId").Value);
                    }

                    // For RaisePIV, PAVPQty is the assessable value per pending unit: AssVal 500
                    // over PendingQty 2 gives 250. If PendingQty is not positive, PAVPQty stays
                    // unset. Other pending types take AddlDutyRate directly.
                    if (bdData.PendingTypeId.Equals(Convert.ToInt32(PendingType.RaisePIV)))
                    {
                        if (xEle.Attribute("AssVal") != null)
                        {
                            decimal TotalAsVal = Convert.ToDecimal(xEle.Attribute("AssVal").Value);
                            if (bdData.PendingQty > 0)
                                bdData.PAVPQty = TotalAsVal / bdData.PendingQty;
                        }
                    }
                    else
                    {
                        if (xEle.Attribute("AddlDutyRate") != null)
                        {
                            bdData.PAVPQty = Convert.ToDecimal(xEle.Attribute("AddlDutyRate").Value);
                        }
                    }

                    // For the DosePurchases menu, whether it is the menu itself or its base, the
                    // duty attributes are reused as VAT ratios and as sales rate. The first
                    // child's SalesRate, read below, can still replace the SalesRate set here.
                    if (fmdata.MenuItemId == Convert.ToInt32(MenuItemId.DosePurchases) || fmdata.BaseMenuItemId == Convert.ToInt32(MenuItemId.DosePurchases))
                    {
                        if (xEle.Attribute("CustomsDutyRate") != null)
                        {
                            bdData.RatioWithVAT = Convert.ToDecimal(xEle.Attribute("CustomsDutyRate").Value);
                        }

                        if (xEle.Attribute("AddlDutyRate") != null)
                        {
                            bdData.RatioWithoutVAT = Convert.ToDecimal(xEle.Attribute("AddlDutyRate").Value);
                        }

                        if (xEle.Attribute("AddlDuty") != null)
                        {
                            bdData.SalesRate = Convert.ToDecimal(xEle.Attribute("AddlDuty").Value);
                        }
                    }

                    // A positive pending balance replaces the XML Qty, and QtyInBase is set to that
                    // figure multiplied by CF. Only when the balance is zero or
                    // negative are Qty and QtyInBase read from the element, and then both
                    // attributes must be present.
                    if (bdData.PendingBalanceQty > 0)
                    {
                        bdData.Qty = bdData.PendingBalanceQty;
                        bdData.QtyInBase = bdData.PendingBalanceQty * bdData.CF;
                    }
                    else
                    {
                        bdData.Qty = Convert.ToDecimal(xEle.Attribute("Qty").Value);
                        bdData.QtyInBase = Convert.ToDecimal(xEle.Attribute("QtyInBase").Value);
                    }

                    // PendingRaisedQty records whichever quantity the rule above chose, so it must
                    // follow that assignment.
                    bdData.PendingRaisedQty = bdData.Qty;

                    if (xEle.Attribute("FreeUnitId") != null)
                    {
                        bdData.FreeUnit = lh.GetCommonMstData(xEle.Attribute("FreeUnitId").Value);
                    }
                    if (xEle.Attribute("FreeCF") != null)
                    {
                        bdData.FreeCF = Convert.ToDecimal(xEle.Attribute("FreeCF").Value);
                    }
                    if (xEle.Attribute("FreeQty") != null)
                    {
                        bdData.FreeQty = Convert.ToDecimal(xEle.Attribute("FreeQty").Value);
                    }
                    // Sums Qty plus FreeQty over every child of productsXEle that carries all of
                    // ProductId, ColorId, SizeId and the quantity attribute and matches this row's
                    // product, color and size. The row itself is included. For example, two
                    // matching rows with Qty 5 and 3, where one has FreeQty 1, give 9. Color and
                    // Size are dereferenced here, so both must hold objects.
                    bdData.PreviousQty = productsXEle.Elements().Where(x => x.Attribute("ProductId") != null && x.Attribute("ColorId") != null && x.Attribute("SizeId") != null && x.Attribute("Qty") != null && x.Attribute("ProductId").Value.Equals(bdData.Product.Id.ToString()) && x.Attribute("ColorId").Value.Equals(bdData.Color.Id.ToString()) && x.Attribute("SizeId").Value.Equals(bdData.Size.Id.ToString())).Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value)) +
                        productsXEle.Elements().Where(x => x.Attribute("ProductId") != null && x.Attribute("ColorId") != null && x.Attribute("SizeId") != null && x.Attribute("FreeQty") != null && x.Attribute("ProductId").Value.Equals(bdData.Product.Id.ToString()) && x.Attribute("ColorId").Value.Equals(bdData.Color.Id.ToString()) && x.Attribute("SizeId").Value.Equals(bdData.Size.Id.ToString())).Sum(x => Convert.ToDecimal(x.Attribute("FreeQty").Value));
                    if (xEle.Attribute("ProjectId") != null)
                    {
                        // ProjectId is stored as IsFQ.
                        bdData.IsFQ = Convert.ToInt32(xEle.Attribute("ProjectId").Value);
                    }
                    // MRP and Rate are required. Rate must be set before Gross and LTIContent are
                    // derived from it.
                    bdData.MRP = Convert.ToDecimal(xEle.Attribute("MRP").Value);
                    bdData.Rate = Convert.ToDecimal(xEle.Attribute("Rate").Value);

                    // Math.Round on a decimal uses banker's rounding by default, so a Rate of
                    // 12.345 shows as 12.34 and 12.355 shows as 12.36.
                    if (LoginUserOptions.ShowLastFivePurchaseRatesForProducts)
                        bdData.LTIContent = Math.Round(bdData.Rate, 2).ToString();

                    // PRate, SalesRate, SchemeQty and SchemeDiscRate come only from the first
                    // child element of the row, when that child carries them. The same children
                    // are also read as RMA entries below.
                    if (xEle.Elements().ToList() != null && xEle.Elements().ToList().Count > 0 && xEle.Elements().ToList()[0].Attribute("PRate") != null)
                        bdData.PRate = Convert.ToDecimal(xEle.Elements().ToList()[0].Attribute("PRate").Value);
                    if (xEle.Elements().ToList() != null && xEle.Elements().ToList().Count > 0 && xEle.Elements().ToList()[0].Attribute("SalesRate") != null)
                        bdData.SalesRate = Convert.ToDecimal(xEle.Elements().ToList()[0].Attribute("SalesRate").Value);
                    if (xEle.Elements().ToList() != null && xEle.Elements().ToList().Count > 0 && xEle.Elements().ToList()[0].Attribute("SchemeQty") != null)
                        bdData.SchemeQty = Convert.ToDecimal(xEle.Elements().ToList()[0].Attribute("SchemeQty").Value);
                    if (xEle.Elements().ToList() != null && xEle.Elements().ToList().Count > 0 && xEle.Elements().ToList()[0].Attribute("SchemeDiscRate") != null)
                        bdData.SchemeDiscRate = Convert.ToDecimal(xEle.Elements().ToList()[0].Attribute("SchemeDiscRate").Value);

                    // Gross uses the final Qty, so it must come after the quantity rule. Qty 2 at
                    // Rate 150 gives 300, and with ExchangeRate 3.5 GrossInCC is 1050.
                    bdData.Gross = bdData.Qty * bdData.Rate;
                    bdData.GrossInCC = bdData.Gross * _headerData.ExchangeRate;
                    // All four discount attributes are required. DiscInCC converts Disc only;
                    // AddlDisc gets no currency-converted counterpart here.
                    bdData.DiscRate = Convert.ToDecimal(xEle.Attribute("DiscRate").Value);
                    bdData.Disc = Convert.ToDecimal(xEle.Attribute("Disc").Value);
                    bdData.AddlDiscRate = Convert.ToDecimal(xEle.Attribute("AddlDiscRate").Value);
                    bdData.AddlDisc = Convert.ToDecimal(xEle.Attribute("AddlDisc").Value);
                    bdData.DiscInCC = bdData.Disc * _headerData.ExchangeRate;

                    bdData.DueDate = Convert.ToDateTime(xEle.Attribute("DueDate").Value);

                    if (xEle.Attribute("BEDRate") != null)
                    {
                        bdData.BEDRate = Convert.ToDecimal(xEle.Attribute("BEDRate").Value);
                    }

                    if (xEle.Attribute("ServiceTaxRate") != null)
                    {
                        bdData.STRate = Convert.ToDecimal(xEle.Attribute("ServiceTaxRate").Value);
                    }

                    // EdCessRate is routed by the row's taxTypeId: for CST or LST it fills
                    // CessRate, and for any other tax type it fills EdCessRate.
                    if (xEle.Attribute("EdCessRate") != null)
                    {
                        if (bdData.taxTypeId.Equals(Convert.ToInt32(TaxType.CST)) || bdData.taxTypeId.Equals(Convert.ToInt32(TaxType.LST)))
                            bdData.CessRate = Convert.ToDecimal(xEle.Attribute("EdCessRate").Value);
                        else
                            bdData.EdCessRate = Convert.ToDecimal(xEle.Attribute("EdCessRate").Value);
                    }

                    if (xEle.Attribute("SHEdCessRate") != null)
                    {
                        bdData.SHEdCessRate = Convert.ToDecimal(xEle.Attribute("SHEdCessRate").Value);
                    }

                    if (xEle.Attribute("VATRate") != null)
                    {
                        bdData.VATRate = Convert.ToDecimal(xEle.Attribute("VATRate").Value);
                    }

                    // VATInCC takes the row's VAT at this point, after VATRate and before CSTRate
                    // are assigned. NetInCC is taken only after CSTRate, so reordering these lines
                    // changes which values are converted.
                    bdData.VATInCC = bdData.VAT * _headerData.ExchangeRate;

                    if (xEle.Attribute("CSTRate") != null)
                    {
                        bdData.CSTRate = Convert.ToDecimal(xEle.Attribute("CSTRate").Value);
                    }

                    bdData.NetInCC = bdData.Net * _headerData.ExchangeRate;

                    // ExecutiveId is required, and an Id of 0 falls back to the header executive.
                    bdData.Executive = lh.GetCommonMstData(xEle.Attribute("ExecutiveId").Value);
                    if (bdData.Executive.Id == 0)
                    {
                        bdData.Executive = _headerData.Executive;
                    }

                    // LineInfo is required.
                    bdData.LineInfo = xEle.Attribute("LineInfo").Value;

                    if (xEle.Attribute("Narration1") != null)
                        bdData.Narration1 = xEle.Attribute("Narration1").Value;

                    // These row-level bin attributes are applied after the accepted/rejected
                    // element, so they override the bins taken from it.
                    if (xEle.Attribute("TransitBinId") != null)
                    {
                        bdData.TransitBin = lh.GetCommonMstData(xEle.Attribute("TransitBinId").Value);
                    }

                    if (xEle.Attribute("StorageBinId") != null)
                    {
                        bdData.StorageBin = lh.GetCommonMstData(xEle.Attribute("StorageBinId").Value);
                    }

                    if (xEle.Attribute("TransferedLocationId") != null)
                    {
                        bdData.TransferedLocation = lh.GetCommonMstData(xEle.Attribute("TransferedLocationId").Value);
                    }

                    if (xEle.Attribute("AcceptedBinId") != null)
                    {
                        bdData.StorageBin = lh.GetCommonMstData(xEle.Attribute("AcceptedBinId").Value);
                    }

                    if (xEle.Attribute("RejectedBinId") != null)
                    {
                        bdData.TransitBin = lh.GetCommonMstData(xEle.Attribute("RejectedBinId").Value);
                    }

                    // AcceptedQty and RejectedQty on the row itself likewise override the
                    // quantities from the matched accepted/rejected entry.
                    if (xEle.Attribute("AcceptedQty") != null)
                    {
                        bdData.AcceptedQty = Convert.ToDecimal(xEle.Attribute("AcceptedQty").Value);
                    }

                    if (xEle.Attribute("RejectedQty") != null)
                    {
                        bdData.RejectedQty = Convert.ToDecimal(xEle.Attribute("RejectedQty").Value);
                    }

                    // Date1 becomes ExpiryDate and is parsed with Convert.ToDateTime, so it must
                    // be a valid date string.
                    if (xEle.Attribute("Date1") != null)
                        bdData.ExpiryDate = Convert.ToDateTime(xEle.Attribute("Date1").Value);

                    if (xEle.Attribute("Narration4") != null)
                        bdData.Narration4 = xEle.Attribute("Narration4").Value;

                    if (xEle.Attribute("Narration5") != null)
                        bdData.Narration5 = xEle.Attribute("Narration5").Value;

                    // With EnableRMA, every child element of the row becomes one RMA entry, and
                    // Barcode is required on each one. PreviousQty is computed from IsUnique, Qty
                    // plus FreeQty, and the product: Qty 10 with FreeQty 2 passes 12 to GetRMAQty.
                    // All of these must be set before this point.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (xEle.HasElements)
                        {
                            foreach (XElement xl in xEle.Elements())
                            {
                                RMAData rmaOpt = new RMAData();
                                rmaOpt.SerialNo = xl.Attribute("Barcode").Value;
                                if (xl.Attribute("VoucherNo") != null)
                                    rmaOpt.VoucherNo = xl.Attribute("VoucherNo").Value;
                                if (xl.Attribute("Date") != null)
                                    rmaOpt.Date = xl.Attribute("Date").Value;
                                if (xl.Attribute("Details") != null)
                                    rmaOpt.Details = xl.Attribute("Details").Value;
                                if (xl.Attribute("AgainstTransId") != null)
                                    rmaOpt.AgainstTransId = Convert.ToInt64(xl.Attribute("AgainstTransId").Value);

                                if (xl.Attribute("AvailableQty") != null)
                                    rmaOpt.ValidAvailableQty = Convert.ToDecimal(xl.Attribute("AvailableQty").Value);

                                rmaOpt.PreviousQty = GetRMAQty(bdData.IsUnique, bdData.Qty + bdData.FreeQty, bdData.Product);

                                bdData.RMADataSource.Add(rmaOpt);
                            }
                        }
                    }

                    // DivisionId is stored as NewProduct.
                    if (xEle.Attribute("DivisionId") != null)
                    {
                        bdData.NewProduct = Convert.ToInt32(xEle.Attribute("DivisionId").Value);
                    }

                    // AvailableQty is converted to row units by CF: 36 with CF 12 gives 3. When CF
                    // is 0 or less, the value is left unset rather than divided.
                    if (xEle.Attribute("AvailableQty") != null)
                    {
                        if (bdData.CF > 0)
                            bdData.ValidAvailableQty = Convert.ToDecimal(xEle.Attribute("AvailableQty").Value) / bdData.CF;
                    }
                    // The row is appended only after every field is set, so each added row is
                    // complete.
                    _bodyDataSource.Add(bdData);
                }
            }
        }
    }
}
