/*
 * Turns XML product lines from a pending source document into body grid rows of the
 * medicine-returns view model. Each fill method does the same setup first: it either clears
 * _bodyDataSource or removes its last row. It then builds one HSPMedicinesReturnsNewBodyData for
 * each child element named ProductsData and resolves master records through lh. It appends the
 * rows and finally calls AddNewRowToTheDataGridWithHeaderMstValues. Both methods read _headerData,
 * ContraAccountList and LoginUserOptions flags. The proforma fill sets Qty and takes accepted and
 * rejected figures by position, while the DL fill puts the quantity in AcceptedQty and loads RMA
 * records from child elements.
 */
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesReturnsViewModel
    {
        /// <summary>
        /// Builds rows for a proforma-sales source. Some attributes are read with .Value and no
        /// null check: LineInfo, ProductId, ColorId, SizeId, AreaId, ContraAccountId, CF, UnitId,
        /// MRP, Rate, DiscRate, Disc, GrossMinusDisc, AssVal and ExecutiveId, plus Qty and
        /// QtyInBase when there is no positive pending balance. Each ProductsData element needs all
        /// of them, or a NullReferenceException stops the fill partway and keeps the rows added so
        /// far.
        /// </summary>
        public void BodyFillingValuesForProformaSales(XElement productsXEle, XElement acceptedRejectedXele, Boolean ClearingRequired, PendingType pendingType)
        {
            #region Clearing The Dat Source
            // When ClearingRequired is false, the earlier rows stay and only the last one is
            // removed, so this path expects at least one row to be present.
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            #endregion
            // serialno counts every child element, including ones not named ProductsData, and is
            // later matched against RNo. With children ProductsData, Other, ProductsData, the
            // second product line gets serialno 3.
            int serialno = 0;
            foreach (XElement ele in productsXEle.Elements())
            {
                serialno = serialno + 1;
                // Elements with any other name are skipped but have already advanced serialno.
                if (ele.Name.ToString().Equals("ProductsData"))
                {
                    HSPMedicinesReturnsNewBodyData gridData = new HSPMedicinesReturnsNewBodyData(this);
                    gridData.LineInfo = ele.Attribute("LineInfo").Value;
                    if (ele.Attribute("Narration1") != null)
                        gridData.Narration1 = ele.Attribute("Narration1").Value;
                    if (ele.Attribute("Narration4") != null)
                        gridData.Narration4 = ele.Attribute("Narration4").Value;
                    if (ele.Attribute("Narration5") != null)
                        gridData.Narration5 = ele.Attribute("Narration5").Value;
                    // dummydata is only used later, to hold the contra account lookup.
                    CommonMstData dummydata;
                    // Under EnableRMA, each child element can supply attribute values. For any
                    // attribute that several children carry, a later child overwrites an earlier
                    // one. Some of these values are replaced further down. Color and Size always
                    // take the element's ColorId and SizeId, and Brand takes AreaId. Category,
                    // SubCategory, ConsignmentNo and PartNo2 are replaced when BeatId, RouteId,
                    // Narration3 or Narration2 is present.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (ele.HasElements)
                        {                            
                            foreach (XElement childele in ele.Elements())
                            {
                                if (childele.Attribute("ColorId") != null)
                                    gridData.Color = lh.GetCommonMstData(childele.Attribute("ColorId").Value);
                                if (childele.Attribute("SizeId") != null)
                                    gridData.Size = lh.GetCommonMstData(childele.Attribute("SizeId").Value);
                                if (childele.Attribute("BrandId") != null)
                                    gridData.Brand = lh.GetCommonMstData(childele.Attribute("BrandId").Value);
                                if (childele.Attribute("CategoryId") != null)
                                    gridData.Category = lh.GetCommonMstData(childele.Attribute("CategoryId").Value);
                                if (childele.Attribute("SubCategoryId") != null)
                                    gridData.SubCategory = lh.GetCommonMstData(childele.Attribute("SubCategoryId").Value);
                                if (childele.Attribute("ConsignmentNo") != null)
                                    gridData.ConsignmentNo = childele.Attribute("ConsignmentNo").Value;
                                if (childele.Attribute("PartNo2") != null)
                                    gridData.PartNo2 = childele.Attribute("PartNo2").Value;
                                if (childele.Attribute("PRate") != null)
                                {
                                    gridData.PRate = Convert.ToDecimal(childele.Attribute("PRate").Value);
                                }
                                if (childele.Attribute("SalesRate") != null)
                                {
                                    // SalesRate and SRate get the same value here. Only SalesRate
                                    // is replaced by CustomsDuty in the block below, so SRate
                                    // keeps the child's value.
                                    gridData.SalesRate = Convert.ToDecimal(childele.Attribute("SalesRate").Value);
                                    gridData.SRate = Convert.ToDecimal(childele.Attribute("SalesRate").Value);

                                }
                                if (childele.Attribute("RatioWithVAT") != null)
                                {
                                    gridData.RatioWithVAT = Convert.ToDecimal(childele.Attribute("RatioWithVAT").Value);
                                }
                                if (childele.Attribute("RatioWithoutVAT") != null)
                                {
                                    gridData.RatioWithoutVAT = Convert.ToDecimal(childele.Attribute("RatioWithoutVAT").Value);
                                }
                                if (childele.Attribute("CurrencyId") != null)
                                {
                                    gridData.CurrencyId = Convert.ToInt64(childele.Attribute("CurrencyId").Value);
                                }
                                if (childele.Attribute("ExchangeRate") != null)
                                {
                                    gridData.ExchangeRate = Convert.ToDecimal(childele.Attribute("ExchangeRate").Value);
                                }
                                if (childele.Attribute("MarginRate") != null)
                                {
                                    gridData.MarginPercentage = Convert.ToDecimal(childele.Attribute("MarginRate").Value);
                                }
                                if (childele.Attribute("SDiscRate") != null)
                                {
                                    gridData.SaleDiscPercentage = Convert.ToDecimal(childele.Attribute("SDiscRate").Value);
                                }
                            }
                        }
                    }
                    // This block needs both flags and runs after the child loop. Its element
                    // attributes therefore replace the PRate, SalesRate, ratio, currency and
                    // exchange values taken from children.
                    if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableTransactionLevelProductAttributes)
                    {
                        if (ele.Attribute("FreeQty") != null)
                        {
                            gridData.ExchangeRate = Convert.ToDecimal(ele.Attribute("FreeQty").Value);
                        }
                        if (ele.Attribute("ProjectId") != null)
                        {
                            gridData.CurrencyId = Convert.ToInt64(ele.Attribute("ProjectId").Value);
                        }
                        if (ele.Attribute("BED") != null)
                        {
                            gridData.PRate = Convert.ToDecimal(ele.Attribute("BED").Value);
                        }
                        if (ele.Attribute("CustomsDuty") != null)
                        {
                            gridData.SalesRate = Convert.ToDecimal(ele.Attribute("CustomsDuty").Value);
                        }
                        if (ele.Attribute("CustomsDutyRate") != null)
                        {
                            gridData.RatioWithVAT = Convert.ToDecimal(ele.Attribute("CustomsDutyRate").Value);
                        }
                        if (ele.Attribute("AddlDuty") != null)
                        {
                            gridData.RatioWithoutVAT = Convert.ToDecimal(ele.Attribute("AddlDuty").Value);
                        }
                        if (ele.Attribute("TypeId") != null)
                            gridData.Type = lh.GetCommonMstData(ele.Attribute("TypeId").Value);
                        if (ele.Attribute("SubTypeId") != null)
                            gridData.SubType = lh.GetCommonMstData(ele.Attribute("SubTypeId").Value);
                        if (ele.Attribute("StyleId") != null)
                            gridData.Style = lh.GetCommonMstData(ele.Attribute("StyleId").Value);
                        if (ele.Attribute("VariantId") != null)
                            gridData.Variant = lh.GetCommonMstData(ele.Attribute("VariantId").Value);
                    }
                    // The product is loaded by ProductId, and Description and ProductGroup are
                    // copied from it. The returned master must have a Group.
                    gridData.Product = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("ProductId").Value);
                    gridData.Description = gridData.Product.Description;
                        gridData.ProductGroup = gridData.Product.Group.Name;
                    // Balance uses the header's branch, location and storage bin, so all three
                    // must be set on _headerData before this runs.
                    gridData.Balance = gridData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, gridData.Product);
                    // ColorId, SizeId and AreaId are required here and always overwrite what the
                    // child loop set.
                    gridData.Color = lh.GetCommonMstData(ele.Attribute("ColorId").Value);
                    gridData.Size = lh.GetCommonMstData(ele.Attribute("SizeId").Value);
                    gridData.Brand = lh.GetCommonMstData(ele.Attribute("AreaId").Value);
                    if (ele.Attribute("BeatId") != null)
                        gridData.Category = lh.GetCommonMstData(ele.Attribute("BeatId").Value);
                    if (ele.Attribute("RouteId") != null)
                        gridData.SubCategory = lh.GetCommonMstData(ele.Attribute("RouteId").Value);
                    if (ele.Attribute("Narration3") != null)
                        gridData.ConsignmentNo = Convert.ToString(ele.Attribute("Narration3").Value);
                    if (ele.Attribute("Narration2") != null)
                        gridData.PartNo2 = Convert.ToString(ele.Attribute("Narration2").Value);
                    if (ele.Attribute("Date1") != null)
                    {
                        // ExpiryDateString is read from ExpiryDateAsddMMyyyy right after
                        // ExpiryDate is set, so these two lines must stay in this order.
                        gridData.ExpiryDate = Convert.ToDateTime(ele.Attribute("Date1").Value);
                        gridData.ExpiryDateString = gridData.ExpiryDateAsddMMyyyy;
                    }
                    // The contra account is looked up by ContraAccountId and checked against
                    // ContraAccountList. When the result has Id 0, the header's contra account is
                    // used instead.
                    dummydata = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("ContraAccountId").Value);
                    gridData.ContraAccount = lh.ValidateWithGivenIdAndList(dummydata, ContraAccountList);

                    if (gridData.ContraAccount.Id == 0)
                    {
                        gridData.ContraAccount = _headerData.ContraAccount;
                    }
                    gridData.PendingTypeId = Convert.ToInt32(pendingType);
                    // Pending quantities are divided by CF. A CF of 0 throws DivideByZeroException
                    // whenever PendingQty or PendingBalanceQty is present.
                    gridData.CF = Convert.ToDecimal(ele.Attribute("CF").Value);
                    if (ele.Attribute("PendingVNo") != null)
                    {
                        gridData.PendingVNo = ele.Attribute("PendingVNo").Value;
                    }
                    if (ele.Attribute("PendingVNoDate") != null)
                    {
                        gridData.PendingDate = ele.Attribute("PendingVNoDate").Value;
                    }
                    if (ele.Attribute("RefBillNo") != null)
                    {
                        gridData.PendingRefBillNo = ele.Attribute("RefBillNo").Value;
                    }
                    if (ele.Attribute("RefBillDate") != null)
                    {
                        gridData.PendingRefBillDate = ele.Attribute("RefBillDate").Value;
                    }
                    if (ele.Attribute("PendingQty") != null)
                    {
                        // Pending quantities arrive in base units. A PendingQty of 24 with a CF of
                        // 12 is stored as 2.
                        gridData.PendingQty = Convert.ToDecimal(ele.Attribute("PendingQty").Value) / gridData.CF;
                    }
                    if (ele.Attribute("PendingBalanceQty") != null)
                    {
                        gridData.PendingBalanceQty = Convert.ToDecimal(ele.Attribute("PendingBalanceQty").Value) / gridData.CF;
                    }
                    if (ele.Attribute("PendingId") != null)
                    {
                        // The same PendingId is stored both as PendingId and as AgainstRNo.
                        gridData.PendingId = Convert.ToInt64(ele.Attribute("PendingId").Value);
                        gridData.AgainstRNo = Convert.ToInt64(ele.Attribute("PendingId").Value);
                    }
                    // RouteId feeds both SubCategory above and Reason here.
                    if (ele.Attribute("RouteId") != null)
                        gridData.Reason = lh.GetCommonMstData(ele.Attribute("RouteId").Value);

                    gridData.Unit = lh.GetCommonMstData(ele.Attribute("UnitId").Value);

                    // A positive pending balance becomes the quantity to return. Otherwise the
                    // line's own Qty and QtyInBase are used as given. In the balance case
                    // QtyInBase is the CF-divided value multiplied by CF again.
                    if (gridData.PendingBalanceQty > 0)
                    {
                        // With PendingBalanceQty 24 in the XML and CF 12, Qty becomes 2 and
                        // QtyInBase becomes 24.
                        gridData.Qty = gridData.PendingBalanceQty;
                        gridData.QtyInBase = gridData.PendingBalanceQty * gridData.CF;
                    }
                    else
                    {
                        // Without a positive balance, Qty and QtyInBase are taken from the XML and
                        // not checked against CF.
                        gridData.Qty = Convert.ToDecimal(ele.Attribute("Qty").Value);
                        gridData.QtyInBase = Convert.ToDecimal(ele.Attribute("QtyInBase").Value);
                    }


                    // Accepted and rejected quantities come from entries whose RNo equals
                    // serialno. If several entries match, the last one's values stay; if none
                    // match, the row keeps its defaults. The filter converts RNo on every entry,
                    // so each entry needs RNo, and matching entries need AcceptedQty and
                    // RejectedQty.
                    if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                    {
                        List<XElement> temp = acceptedRejectedXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(serialno)).ToList();
                        foreach (XElement item in temp)
                        {
                            gridData.AcceptedQty = Convert.ToDecimal(item.Attribute("AcceptedQty").Value);
                            gridData.RejectedQty = Convert.ToDecimal(item.Attribute("RejectedQty").Value);
                        }
                    }

                    if (ele.Attribute("FreeUnitId") != null)
                        gridData.FreeUnit = lh.GetCommonMstData(ele.Attribute("FreeUnitId").Value);
                    // PendingRaisedQty copies the quantity chosen above, so it follows the
                    // pending-balance rule too.
                    gridData.PendingRaisedQty = gridData.Qty;
                    gridData.MRP = Convert.ToDecimal(ele.Attribute("MRP").Value);
                    gridData.Rate = Convert.ToDecimal(ele.Attribute("Rate").Value);

                    // With Qty 2, MRP 50 and Rate 45, MRPAmount is 100 and MRPMinusRate is 5.
                    // MRPAmountMinusGross reads Gross as the row holds it at this point, since
                    // this method does not assign Gross.
                    gridData.MRPAmount = gridData.Qty * gridData.MRP;
                    gridData.MRPMinusRate = gridData.MRP - gridData.Rate;
                    gridData.MRPAmountMinusGross = gridData.MRPAmount - gridData.Gross;
                    gridData.DiscRate = Convert.ToDecimal(ele.Attribute("DiscRate").Value);
                    gridData.Disc = Convert.ToDecimal(ele.Attribute("Disc").Value);
                    gridData.GrossMinusDisc = Convert.ToDecimal(ele.Attribute("GrossMinusDisc").Value);
                    gridData.AssVal = Convert.ToDecimal(ele.Attribute("AssVal").Value);
                    if (ele.Attribute("ServiceTaxRate") != null)
                    {
                        gridData.STRate = Convert.ToDecimal(ele.Attribute("ServiceTaxRate").Value);
                    }
                    if (ele.Attribute("EdCessRate") != null)
                    {
                        // The EdCessRate attribute goes to CessRate when the row's taxTypeId is
                        // GST_VAT or GST_CST, and to EdCessRate otherwise.
                        if (gridData.taxTypeId.Equals(Convert.ToInt32(TaxType.GST_VAT)) || gridData.taxTypeId.Equals(Convert.ToInt32(TaxType.GST_CST)))
                            gridData.CessRate = Convert.ToDecimal(ele.Attribute("EdCessRate").Value);
                        else
                            gridData.EdCessRate = Convert.ToDecimal(ele.Attribute("EdCessRate").Value);
                    }
                    if (ele.Attribute("SHEdCessRate") != null)
                    {
                        gridData.SHEdCessRate = Convert.ToDecimal(ele.Attribute("SHEdCessRate").Value);
                    }
                    if (ele.Attribute("VATRate") != null)
                    {
                        gridData.VATRate = Convert.ToDecimal(ele.Attribute("VATRate").Value);
                    }
                    if (ele.Attribute("CSTRate") != null)
                    {
                        gridData.CSTRate = Convert.ToDecimal(ele.Attribute("CSTRate").Value);
                    }
                    if (ele.Attribute("RackId") != null)
                        gridData.Rack = lh.GetCommonMstData(ele.Attribute("RackId").Value);
                    if (ele.Attribute("StyleNo") != null)
                        gridData.StyleNo = ele.Attribute("StyleNo").Value;
                    // UPLUG is converted to Int32, so a non-integer value throws FormatException.
                    if (ele.Attribute("UPLUG") != null)
                        gridData.UPLUG = Convert.ToInt32(ele.Attribute("UPLUG").Value);
                    gridData.Executive = lh.GetCommonMstData(ele.Attribute("ExecutiveId").Value);

                    // When validBarcodesList has entries, only rows whose LineInfo equals one of
                    // them are added. When the list is null or empty, every row is added. The row
                    // and its database lookups are built either way.
                    if (validBarcodesList != null && validBarcodesList.Count > 0)
                    {
                        List<String> sa = validBarcodesList.Where(x => x.Equals(gridData.LineInfo)).ToList();
                        if (sa != null && sa.Count > 0)
                        {
                            _bodyDataSource.Add(gridData);
                        }
                    }
                    else
                    {
                        _bodyDataSource.Add(gridData);
                    }
                }
            }
            // Called once after the loop, even when no rows were added.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Fills rows for a DL source with the same clearing step and required attributes as the
        /// proforma fill. The quantity goes to AcceptedQty rather than Qty, and AddlDiscRate and
        /// AddlDisc are read when present. EdCessRate is stored without a tax-type check, children
        /// of each element become RMA records, and every row is added without a barcode filter.
        /// </summary>
        public void BodyFillingValuesForDL(XElement productsXEle, XElement acceptedRejectedXele, Boolean ClearingRequired, PendingType pendingType)
        {

            #region Clearing The Dat Source
            // When ClearingRequired is false, only the last row is removed, which expects at least
            // one row to be present.
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            #endregion
            int serialno = 0;
            foreach (XElement ele in productsXEle.Elements())
            {
                serialno = serialno + 1;
                if (ele.Name.ToString().Equals("ProductsData"))
                {
                    HSPMedicinesReturnsNewBodyData gridData = new HSPMedicinesReturnsNewBodyData(this);
                    // ProductId, ColorId, SizeId and ContraAccountId are required here. A missing
                    // attribute throws before the row is added.
                    gridData.Product = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("ProductId").Value);
                    gridData.Description = gridData.Product.Description;
                    gridData.ProductGroup = gridData.Product.Group.Name;
                    gridData.Balance = gridData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, gridData.Product);
                    gridData.Color = lh.GetCommonMstData(ele.Attribute("ColorId").Value);
                    gridData.Size = lh.GetCommonMstData(ele.Attribute("SizeId").Value);
                    CommonMstData dummydata;
                    dummydata = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("ContraAccountId").Value);
                    gridData.ContraAccount = lh.ValidateWithGivenIdAndList(dummydata, ContraAccountList);

                    // When the validated contra account has Id 0, the header's contra account is
                    // used, as in the proforma fill.
                    if (gridData.ContraAccount.Id == 0)
                    {
                        gridData.ContraAccount = _headerData.ContraAccount;
                    }
                    gridData.PendingTypeId = Convert.ToInt32(pendingType);
                    // Balance is computed again with the same header values when the storage bin
                    // exists and has a positive Id.
                    if (_headerData.StorageBin != null && _headerData.StorageBin.Id > 0)
                    {
                        gridData.Balance = gridData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, gridData.Product);
                    }
                    gridData.CF = Convert.ToDecimal(ele.Attribute("CF").Value);
                    if (ele.Attribute("PendingVNo") != null)
                    {
                        gridData.PendingVNo = ele.Attribute("PendingVNo").Value;
                    }
                    if (ele.Attribute("PendingVNoDate") != null)
                    {
                        gridData.PendingDate = ele.Attribute("PendingVNoDate").Value;
                    }
                    if (ele.Attribute("RefBillNo") != null)
                    {
                        gridData.PendingRefBillNo = ele.Attribute("RefBillNo").Value;
                    }
                    if (ele.Attribute("RefBillDate") != null)
                    {
                        gridData.PendingRefBillDate = ele.Attribute("RefBillDate").Value;
                    }
                    if (ele.Attribute("PendingQty") != null)
                    {
                        // Pending quantities are divided by CF as in the proforma fill, so a
                        // PendingBalanceQty of 30 with CF 10 gives 3, and a CF of 0 throws.
                        gridData.PendingQty = Convert.ToDecimal(ele.Attribute("PendingQty").Value) / gridData.CF;
                    }
                    if (ele.Attribute("PendingBalanceQty") != null)
                    {
                        gridData.PendingBalanceQty = Convert.ToDecimal(ele.Attribute("PendingBalanceQty").Value) / gridData.CF;
                    }
                    if (ele.Attribute("PendingId") != null)
                    {
                        gridData.PendingId = Convert.ToInt64(ele.Attribute("PendingId").Value);
                        gridData.AgainstRNo = Convert.ToInt64(ele.Attribute("PendingId").Value);
                    }
                    // RouteId sets Reason here; this method does not use it for SubCategory.
                    if (ele.Attribute("RouteId") != null)
                        gridData.Reason = lh.GetCommonMstData(ele.Attribute("RouteId").Value);

                    gridData.Unit = lh.GetCommonMstData(ele.Attribute("UnitId").Value);

                    // A positive pending balance, already divided by CF, becomes AcceptedQty;
                    // otherwise the Qty attribute is used as given. With the numbers above,
                    // AcceptedQty is 3. QtyInBase is not set in this method.
                    if (gridData.PendingBalanceQty > 0)
                    {
                        gridData.AcceptedQty = gridData.PendingBalanceQty;
                    }
                    else
                    {
                        gridData.AcceptedQty = Convert.ToDecimal(ele.Attribute("Qty").Value);
                    }
                    gridData.MRP = Convert.ToDecimal(ele.Attribute("MRP").Value);
                    gridData.Rate = Convert.ToDecimal(ele.Attribute("Rate").Value);

                    // MRPAmount and MRPAmountMinusGross read Qty and Gross as the row holds them;
                    // this method assigns neither.
                    gridData.MRPAmount = gridData.Qty * gridData.MRP;
                    gridData.MRPMinusRate = gridData.MRP - gridData.Rate;
                    gridData.MRPAmountMinusGross = gridData.MRPAmount - gridData.Gross;
                    gridData.DiscRate = Convert.ToDecimal(ele.Attribute("DiscRate").Value);
                    gridData.Disc = Convert.ToDecimal(ele.Attribute("Disc").Value);
                    // AddlDiscRate and AddlDisc are optional and read only in this fill.
                    if (ele.Attribute("AddlDiscRate") != null)
                        gridData.AddlDiscRate = Convert.ToDecimal(ele.Attribute("AddlDiscRate").Value);
                    if (ele.Attribute("AddlDisc") != null)
                        gridData.AddlDisc = Convert.ToDecimal(ele.Attribute("AddlDisc").Value);
                    gridData.GrossMinusDisc = Convert.ToDecimal(ele.Attribute("GrossMinusDisc").Value);
                    gridData.AssVal = Convert.ToDecimal(ele.Attribute("AssVal").Value);
                    if (ele.Attribute("ServiceTaxRate") != null)
                    {
                        gridData.STRate = Convert.ToDecimal(ele.Attribute("ServiceTaxRate").Value);
                    }
                    // EdCessRate is stored directly, with no GST branch as in the proforma fill.
                    if (ele.Attribute("EdCessRate") != null)
                    {
                        gridData.EdCessRate = Convert.ToDecimal(ele.Attribute("EdCessRate").Value);
                    }
                    if (ele.Attribute("SHEdCessRate") != null)
                    {
                        gridData.SHEdCessRate = Convert.ToDecimal(ele.Attribute("SHEdCessRate").Value);
                    }
                    if (ele.Attribute("VATRate") != null)
                    {
                        gridData.VATRate = Convert.ToDecimal(ele.Attribute("VATRate").Value);
                    }
                    if (ele.Attribute("CSTRate") != null)
                    {
                        gridData.CSTRate = Convert.ToDecimal(ele.Attribute("CSTRate").Value);
                    }
                    gridData.Executive = lh.GetCommonMstData(ele.Attribute("ExecutiveId").Value);
                    // LineInfo is required here but is set late, and nothing in this method
                    // filters on it.
                    gridData.LineInfo = ele.Attribute("LineInfo").Value;

                    // Under EnableRMA, each child element becomes one RMAData appended to the
                    // row's RMADataSource in document order. Attributes missing from a child leave
                    // that field at its default.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (ele.HasElements)
                        {
                            foreach (XElement childele in ele.Elements())
                            {
                                RMAData rma = new RMAData();
                                if (childele.Attribute("SerialNo") != null)
                                {
                                    rma.SerialNo = (childele.Attribute("SerialNo").Value);
                                }
                                if (childele.Attribute("VoucherNo") != null)
                                {
                                    rma.VoucherNo = (childele.Attribute("VoucherNo").Value);
                                }
                                if (childele.Attribute("Date") != null)
                                {
                                    rma.Date = (childele.Attribute("Date").Value);
                                }
                                if (childele.Attribute("Details") != null)
                                {
                                    rma.Details = (childele.Attribute("Details").Value);
                                }
                                if (childele.Attribute("AgainstTransId") != null)
                                {
                                    // AgainstTransId is converted to Int64, so a non-numeric value
                                    // throws FormatException.
                                    rma.AgainstTransId = Convert.ToInt64(childele.Attribute("AgainstTransId").Value);
                                }
                                gridData.RMADataSource.Add(rma);
                            }
                        }
                    }
                    // Every ProductsData element that gets this far becomes a row.
                    _bodyDataSource.Add(gridData);
                }
            }
            // As in the proforma fill, this is called once after the loop whether or not rows were
            // added.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
    }
}
