/*
 * Turns XML product lines into the grid rows of a production purchase screen, where each
 * ProductsData child of the given element becomes one ProductioPurchaseBodyData appended to
 * _bodyDataSource. BodyFillingValues builds a full line from master lookups through lh,
 * quantities, rates, duties, bins and pending details. When a lookup returns Id 0 it falls back to
 * _headerData for location, contra account and executive, and it ends by calling
 * AddNewRowToTheDataGridWithHeaderMstValues. BodyFillingValuesForAdditionalDisc always clears the
 * rows first and reads a smaller, fully optional attribute set. It then derives received amounts
 * for each discount kind and ends with GetAdditionalDiscCalculations.
 */
using PrivoLia.ProductionModels;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionPurchaseViewModel
    {
        /// <summary>
        /// Appends one row per ProductsData element, either replacing all rows or only the last
        /// one. Many attributes are read with .Value and no null check: ProductId, BinId, RNo,
        /// LocationId, ColorId, ContraAccountId, UnitId, DueDate, CF, MRP, Rate, DiscRate, Disc,
        /// ExecutiveId and LineInfo. If one of these is missing, a NullReferenceException stops the
        /// loop, and rows added before it stay in _bodyDataSource. Numbers and dates go through
        /// Convert, so they are parsed with the current culture.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, XElement acceptedRejectedXele, bool clearingRequired, PendingType pendingType)
        {
            // With clearingRequired true every existing row goes; otherwise only the last row is
            // dropped, so the rows built below are appended after the earlier rows and before the
            // call at the end of the method.
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // Assumes at least one row exists; on an empty collection the index is -1 and
                // RemoveAt throws ArgumentOutOfRangeException.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            // Only direct children are visited, and child elements with any other name are
            // skipped.
            foreach (var prdXele in productsXEle.Elements())
            {
                // XName.ToString includes a namespace in braces when one is present, so only an
                // un-namespaced ProductsData element matches this comparison.
                if (prdXele.Name.ToString() == "ProductsData")
                {
                    // The row is given this view model, so it can reach the screen's shared state.
                    ProductioPurchaseBodyData bodyData = new ProductioPurchaseBodyData(this);
                    bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(prdXele.Attribute("ProductId").Value);
                    // Builds a group entry from the product's ParentId and group name, and adds it
                    // to ProductGroupList only when no entry with that Id exists yet, so the list
                    // stays unique by Id.
                    if (bodyData.ProductsGroupMstType != null)
                    {
                        MstType mstTypeData = new MstType();
                        mstTypeData.Id = bodyData.Product.ParentId;
                        mstTypeData.Name = bodyData.Product.Group.Name;
                        List<MstType> check_exist_mstTypelist = new List<MstType>();
                        check_exist_mstTypelist = ProductGroupList.Where(x => x.Id.Equals(mstTypeData.Id)).ToList();
                        if (check_exist_mstTypelist != null && check_exist_mstTypelist.Count == 0)
                        {
                            ProductGroupList.Add(mstTypeData);
                        }
                        bodyData.ProductsGroupMstType = mstTypeData;
                    }
                    // SizeId feeds both Grade here and Size further down, and both are skipped
                    // when the attribute is absent.
                    if (prdXele.Attribute("SizeId") != null)
                        bodyData.Grade = lh.GetCommonMstData(prdXele.Attribute("SizeId").Value);
                    // BinId sets both bins as a starting value. Later steps may overwrite them: a
                    // matching accepted/rejected entry, then TransitBinId/StorageBinId, then
                    // AcceptedBinId/RejectedBinId, and the last one present wins.
                    bodyData.TransitBin = lh.GetCommonMstData(prdXele.Attribute("BinId").Value);
                    bodyData.StorageBin = lh.GetCommonMstData(prdXele.Attribute("BinId").Value);

                    // RNo is the key used below to match this line with entries in
                    // acceptedRejectedXele.
                    bodyData.RNo = Convert.ToInt32(prdXele.Attribute("RNo").Value);
                    bodyData.Location = lh.GetCommonMstData(prdXele.Attribute("LocationId").Value);
                    // An Id of 0 from the lookup is treated as "no location", and the header's
                    // location is used instead.
                    if (bodyData.Location.Id == 0)
                    {
                        bodyData.Location = _headerData.Location;
                    }

                    bodyData.Color = lh.GetCommonMstData(prdXele.Attribute("ColorId").Value);
                    if (prdXele.Attribute("SizeId") != null)
                        bodyData.Size = lh.GetCommonMstData(prdXele.Attribute("SizeId").Value);
                    // The contra account is looked up by master id and then checked against
                    // ContraAccountList; the result falls back to the header's contra account
                    // below when its Id is 0.
                    CommonMstData ctData = lh.GetMasterDataFromDataBaseUsingMstId(prdXele.Attribute("ContraAccountId").Value);
                    bodyData.ContraAccount = lh.ValidateWithGivenIdAndList(ctData, ContraAccountList);
                    if (prdXele.Attribute("RouteId") != null)
                    {
                        bodyData.Reason = lh.GetCommonMstData(prdXele.Attribute("RouteId").Value);
                    }
                    if (bodyData.ContraAccount.Id == 0)
                    {
                        bodyData.ContraAccount = _headerData.ContraAccount;
                    }
                    bodyData.Unit = lh.GetCommonMstData(prdXele.Attribute("UnitId").Value);
                    // Narration1, 2, 4 and 5 are free-text slots mapped to Thickness, Width,
                    // EnquiryNo and PVNo, and each is left unchanged when absent.
                    if (prdXele.Attribute("Narration1") != null)
                    {
                        bodyData.Thickness = prdXele.Attribute("Narration1").Value;
                    }
                    if (prdXele.Attribute("Narration2") != null)
                    {
                        bodyData.Width = prdXele.Attribute("Narration2").Value;
                    }
                    if (prdXele.Attribute("Narration4") != null)
                    {
                        bodyData.EnquiryNo = prdXele.Attribute("Narration4").Value;
                    }
                    if (prdXele.Attribute("Narration5") != null)
                    {
                        bodyData.PVNo = prdXele.Attribute("Narration5").Value;
                    }
                    if (prdXele.Attribute("Date1") != null)
                    {
                        bodyData.DeliveryDate = Convert.ToDateTime(prdXele.Attribute("Date1").Value);
                    }
                    if (prdXele.Attribute("Date2") != null)
                    {
                        bodyData.EnquiryDate = Convert.ToDateTime(prdXele.Attribute("Date2").Value);
                    }
                    if (prdXele.Attribute("Date3") != null)
                    {
                        bodyData.PartyDeliveryDate = Convert.ToDateTime(prdXele.Attribute("Date3").Value);
                    }

                    // Stores the numeric value of the PendingType enum member.
                    bodyData.PendingTypeId = Convert.ToInt32(pendingType);
                    // DueDate is required here and is read again further down with the same value.
                    bodyData.DueDate = Convert.ToDateTime(prdXele.Attribute("DueDate").Value);
                    // Every child of acceptedRejectedXele must carry an RNo attribute, because
                    // each one is converted during the filter. If several children share this
                    // line's RNo, the last one's quantities and bins are kept.
                    if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                    {
                        List<XElement> XEle = acceptedRejectedXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(bodyData.RNo)).ToList();
                        foreach (var dt in XEle)
                        {
                            bodyData.AcceptedQty = Convert.ToDecimal(dt.Attribute("AcceptedQty").Value);
                            bodyData.RejectedQty = Convert.ToDecimal(dt.Attribute("RejectedQty").Value);
                            bodyData.StorageBin = lh.GetCommonMstData(dt.Attribute("AcceptedBinId").Value);
                            bodyData.TransitBin = lh.GetCommonMstData(dt.Attribute("RejectedBinId").Value);
                        }
                    }
                    // Balance is fetched for the header's storage bin and then again for its
                    // accepted bin. When both have a positive Id the accepted-bin result
                    // overwrites the first. Both calls read _headerData.Branch and
                    // _headerData.Location, so those must be set when either bin is.
                    if (_headerData.StorageBin != null && _headerData.StorageBin.Id > 0)
                    {
                        bodyData.Balance = bodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, bodyData.Product);
                    }
                    if (_headerData.AcceptedBin != null && _headerData.AcceptedBin.Id > 0)
                    {
                        bodyData.Balance = bodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.AcceptedBin.Id, bodyData.Product);
                    }
                    if (prdXele.Attribute("PendingVNo") != null)
                    {
                        bodyData.PendingVNo = prdXele.Attribute("PendingVNo").Value;
                    }
                    if (prdXele.Attribute("PendingVNoDate") != null)
                    {
                        bodyData.PendingVDate = Convert.ToDateTime(prdXele.Attribute("PendingVNoDate").Value);
                    }
                    if (prdXele.Attribute("PendingQty") != null)
                    {
                        bodyData.PendingQty = Convert.ToDecimal(prdXele.Attribute("PendingQty").Value);
                    }
                    // A present PendingBalanceQty also overwrites AcceptedQty, including any value
                    // taken from acceptedRejectedXele. A later AcceptedQty attribute overrides it
                    // again.
                    if (prdXele.Attribute("PendingBalanceQty") != null)
                    {
                        bodyData.PendingBalanceQty = Convert.ToDecimal(prdXele.Attribute("PendingBalanceQty").Value);
                        bodyData.AcceptedQty = bodyData.PendingBalanceQty;
                    }
                    if (prdXele.Attribute("PendingId") != null)
                    {
                        bodyData.PendingId = Convert.ToInt64(prdXele.Attribute("PendingId").Value);
                    }
                    bodyData.CF = Convert.ToDecimal(prdXele.Attribute("CF").Value);
                    // A positive pending balance replaces both quantities. For example,
                    // PendingBalanceQty 12 gives Qty 12 and QtyInBase 12, and the Qty and
                    // QtyInBase attributes are never read. Otherwise both attributes are required.
                    if (bodyData.PendingBalanceQty > 0)
                    {
                        bodyData.Qty = bodyData.PendingBalanceQty;
                        bodyData.QtyInBase = bodyData.PendingBalanceQty;
                    }
                    else
                    {
                        bodyData.Qty = Convert.ToDecimal(prdXele.Attribute("Qty").Value);
                        bodyData.QtyInBase = Convert.ToDecimal(prdXele.Attribute("QtyInBase").Value);
                    }
                    bodyData.MRP = Convert.ToDecimal(prdXele.Attribute("MRP").Value);
                    bodyData.Rate = Convert.ToDecimal(prdXele.Attribute("Rate").Value);
                    // Gross is recomputed from Qty and Rate rather than read from the XML. For
                    // example, Qty 10 and Rate 2.5 give Gross 25, and an ExchangeRate of 80 then
                    // gives GrossInCC 2000.
                    bodyData.Gross = bodyData.Qty * bodyData.Rate;
                    bodyData.GrossInCC = bodyData.Gross * _headerData.ExchangeRate;
                    bodyData.DiscRate = Convert.ToDecimal(prdXele.Attribute("DiscRate").Value);
                    bodyData.Disc = Convert.ToDecimal(prdXele.Attribute("Disc").Value);
                    if (prdXele.Attribute("AddlDiscRate") != null)
                        bodyData.AddlDiscRate = Convert.ToDecimal(prdXele.Attribute("AddlDiscRate").Value);
                    if (prdXele.Attribute("AddlDisc") != null)
                        bodyData.AddlDisc = Convert.ToDecimal(prdXele.Attribute("AddlDisc").Value);
                    // Disc is converted with the same header exchange rate; AddlDisc is not
                    // converted here.
                    bodyData.DiscInCC = bodyData.Disc * _headerData.ExchangeRate;
                    bodyData.DueDate = Convert.ToDateTime(prdXele.Attribute("DueDate").Value);
                    // Net is not assigned anywhere in this method, so NetInCC uses whatever value
                    // bodyData holds for Net at this moment.
                    bodyData.NetInCC = bodyData.Net * _headerData.ExchangeRate;
                    bodyData.Executive = lh.GetCommonMstData(prdXele.Attribute("ExecutiveId").Value);
                    // Same Id-0 fallback as for location and contra account, this time to the
                    // header executive.
                    if (bodyData.Executive.Id == 0)
                    {
                        bodyData.Executive = _headerData.Executive;
                    }
                    bodyData.LineInfo = prdXele.Attribute("LineInfo").Value;
                    // The explicit transit and storage bin ids override the BinId values and any
                    // accepted/rejected match.
                    if (prdXele.Attribute("TransitBinId") != null)
                    {
                        bodyData.TransitBin = lh.GetCommonMstData(prdXele.Attribute("TransitBinId").Value);
                    }
                    if (prdXele.Attribute("StorageBinId") != null)
                    {
                        bodyData.StorageBin = lh.GetCommonMstData(prdXele.Attribute("StorageBinId").Value);
                    }
                    if (prdXele.Attribute("TransferedLocationId") != null)
                    {
                        bodyData.TransferedLocation = lh.GetCommonMstData(prdXele.Attribute("TransferedLocationId").Value);
                    }

                    // The accepted and rejected bin ids come last, so when present they win over
                    // every earlier bin assignment.
                    if (prdXele.Attribute("AcceptedBinId") != null)
                    {
                        bodyData.StorageBin = lh.GetCommonMstData(prdXele.Attribute("AcceptedBinId").Value);
                    }
                    if (prdXele.Attribute("RejectedBinId") != null)
                    {
                        bodyData.TransitBin = lh.GetCommonMstData(prdXele.Attribute("RejectedBinId").Value);
                    }
                    // A line-level AcceptedQty or RejectedQty is applied last and overrides the
                    // values from acceptedRejectedXele and from PendingBalanceQty.
                    if (prdXele.Attribute("AcceptedQty") != null)
                    {
                        bodyData.AcceptedQty = Convert.ToDecimal(prdXele.Attribute("AcceptedQty").Value);
                    }
                    if (prdXele.Attribute("RejectedQty") != null)
                    {
                        bodyData.RejectedQty = Convert.ToDecimal(prdXele.Attribute("RejectedQty").Value);
                    }
                    if (prdXele.Attribute("Narration4") != null)
                    {
                        bodyData.EnquiryNo = prdXele.Attribute("Narration4").Value;
                    }
                    if (prdXele.Attribute("TransporterId") != null)
                    {
                        bodyData.TransportType = lh.GetCommonMstData(prdXele.Attribute("TransporterId").Value);
                    }
                    if (prdXele.Attribute("ProfitCentreId") != null)
                    {
                        bodyData.PartyAccount = lh.GetMasterDataFromDataBaseUsingMstId(prdXele.Attribute("ProfitCentreId").Value);
                    }
                    // The ServiceTaxRate and ServiceTax attributes are stored in EDMRate and EDM.
                    if (prdXele.Attribute("ServiceTaxRate") != null)
                    {
                        bodyData.EDMRate = Convert.ToDecimal(prdXele.Attribute("ServiceTaxRate").Value);
                    }
                    if (prdXele.Attribute("ServiceTax") != null)
                    {
                        bodyData.EDM = Convert.ToDecimal(prdXele.Attribute("ServiceTax").Value);
                    }
                    // The duty and tax rates are all optional; a missing attribute leaves that
                    // property at the value the row already had.
                    if (prdXele.Attribute("CustomsDutyRate") != null)
                        bodyData.CustomsDutyRate = Convert.ToDecimal(prdXele.Attribute("CustomsDutyRate").Value);
                    if (prdXele.Attribute("BEDRate") != null)
                        bodyData.BEDRate = Convert.ToDecimal(prdXele.Attribute("BEDRate").Value);
                    if (prdXele.Attribute("EdCessRate") != null)
                        bodyData.EdCessRate = Convert.ToDecimal(prdXele.Attribute("EdCessRate").Value);
                    if (prdXele.Attribute("SHEdCessRate") != null)
                        bodyData.SHEdCessRate = Convert.ToDecimal(prdXele.Attribute("SHEdCessRate").Value);
                    if (prdXele.Attribute("AddlDutyRate") != null)
                        bodyData.AddlDutyRate = Convert.ToDecimal(prdXele.Attribute("AddlDutyRate").Value);
                    if (prdXele.Attribute("VATRate") != null)
                        bodyData.VATRate = Convert.ToDecimal(prdXele.Attribute("VATRate").Value);
                    if (prdXele.Attribute("CSTRate") != null)
                        bodyData.CSTRate = Convert.ToDecimal(prdXele.Attribute("CSTRate").Value);

                    if (prdXele.Attribute("CustomsDuty") != null)
                        bodyData.CustomsDuty = Convert.ToDecimal(prdXele.Attribute("CustomsDuty").Value);
                    if (prdXele.Attribute("BED") != null)
                        bodyData.BED = Convert.ToDecimal(prdXele.Attribute("BED").Value);
                    if (prdXele.Attribute("EdCess") != null)
                        bodyData.EdCess = Convert.ToDecimal(prdXele.Attribute("EdCess").Value);
                    if (prdXele.Attribute("SHEdCess") != null)
                        bodyData.SHEdCess = Convert.ToDecimal(prdXele.Attribute("SHEdCess").Value);
                    if (prdXele.Attribute("AddlDuty") != null)
                        bodyData.AddlDuty = Convert.ToDecimal(prdXele.Attribute("AddlDuty").Value);
                    if (prdXele.Attribute("VAT") != null)
                        bodyData.VAT = Convert.ToDecimal(prdXele.Attribute("VAT").Value);
                    // VATInCC uses the VAT value at this point: the attribute if present,
                    // otherwise the row's existing VAT. CST gets no converted counterpart here.
                    bodyData.VATInCC = bodyData.VAT * _headerData.ExchangeRate;
                    if (prdXele.Attribute("CST") != null)
                        bodyData.CST = Convert.ToDecimal(prdXele.Attribute("CST").Value);
                    // The row is added only after all fields are set.
                    _bodyDataSource.Add(bodyData);
                }
            }
            // Runs once after the loop, on every call, whether or not any ProductsData element was
            // found.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Added For additional Discount details.
        /// </summary>
        /// <param name="productsXEle"></param>

        public void BodyFillingValuesForAdditionalDisc(XElement productsXEle)
        {
            // Rebuilds the grid for additional-discount lines and always discards existing rows
            // first. Unlike BodyFillingValues, every attribute is guarded by a null check, so a
            // sparse element still yields a row with default values. No _headerData fallbacks or
            // exchange-rate conversions are applied; Gross and Net are taken as given, not
            // derived.
            _bodyDataSource.Clear();
            foreach (var prdXele in productsXEle.Elements())
            {
                // Uses the same un-namespaced ProductsData name match as BodyFillingValues.
                if (prdXele.Name.ToString() == "ProductsData")
                {
                    ProductioPurchaseBodyData additionalDiscData = new ProductioPurchaseBodyData(this);
                    // Without a ProductId the row keeps whatever Product the constructor gave it.
                    if (prdXele.Attribute("ProductId") != null)
                        additionalDiscData.Product = lh.GetMasterDataFromDataBaseUsingMstId(prdXele.Attribute("ProductId").Value);
                    if (prdXele.Attribute("SizeId") != null)
                        additionalDiscData.Grade = lh.GetCommonMstData(prdXele.Attribute("SizeId").Value);
                    if (prdXele.Attribute("ContraAccountId") != null)
                    {
                        CommonMstData ctData = lh.GetMasterDataFromDataBaseUsingMstId(prdXele.Attribute("ContraAccountId").Value);
                        additionalDiscData.ContraAccount = lh.ValidateWithGivenIdAndList(ctData, ContraAccountList);
                    }
                    // Date1 is parsed with the current culture and stored as text with a two-digit
                    // day, two-digit month and four-digit year, separated by hyphens.
                    if (prdXele.Attribute("Date1") != null)
                    {
                        DateTime date = Convert.ToDateTime(prdXele.Attribute("Date1").Value);
                        additionalDiscData.PVDate = date.ToString("dd-MM-yyyy");
                    }
                    // In this method Narration2 holds the reference bill date as raw text and
                    // Narration4 the reference bill number, unlike their use in BodyFillingValues.
                    if (prdXele.Attribute("Narration2") != null)
                    {
                        additionalDiscData.RefBillDate = prdXele.Attribute("Narration2").Value;
                    }

                    if (prdXele.Attribute("Narration3") != null)
                    {
                        additionalDiscData.Remarks = prdXele.Attribute("Narration3").Value;
                    }
                    if (prdXele.Attribute("Narration4") != null)
                    {
                        additionalDiscData.RefBillNo = prdXele.Attribute("Narration4").Value;
                    }
                    if (prdXele.Attribute("Narration5") != null)
                    {
                        additionalDiscData.PVNo = prdXele.Attribute("Narration5").Value;
                    }
                    if (prdXele.Attribute("RNo") != null)
                        additionalDiscData.RNo = Convert.ToInt32(prdXele.Attribute("RNo").Value);
                    if (prdXele.Attribute("Qty") != null)
                        additionalDiscData.Qty = Convert.ToDecimal(prdXele.Attribute("Qty").Value);
                    if (prdXele.Attribute("Rate") != null)
                        additionalDiscData.Rate = Convert.ToDecimal(prdXele.Attribute("Rate").Value);
                    if (prdXele.Attribute("Gross") != null)
                        additionalDiscData.Gross = Convert.ToDecimal(prdXele.Attribute("Gross").Value);
                    if (prdXele.Attribute("Disc") != null)
                        additionalDiscData.Disc = Convert.ToDecimal(prdXele.Attribute("Disc").Value);
                    if (prdXele.Attribute("AddlDisc") != null)
                        additionalDiscData.AddlDisc = Convert.ToDecimal(prdXele.Attribute("AddlDisc").Value);

                    if (prdXele.Attribute("ExecutiveId") != null)
                        additionalDiscData.Executive = lh.GetCommonMstData(prdXele.Attribute("ExecutiveId").Value);

                    if (prdXele.Attribute("LineInfo") != null)
                        additionalDiscData.LineInfo = prdXele.Attribute("LineInfo").Value;

                    if (prdXele.Attribute("BED") != null)
                        additionalDiscData.BED = Convert.ToDecimal(prdXele.Attribute("BED").Value);
                    if (prdXele.Attribute("EdCess") != null)
                        additionalDiscData.EdCess = Convert.ToDecimal(prdXele.Attribute("EdCess").Value);
                    if (prdXele.Attribute("SHEdCess") != null)
                        additionalDiscData.SHEdCess = Convert.ToDecimal(prdXele.Attribute("SHEdCess").Value);
                    if (prdXele.Attribute("AddlDuty") != null)
                        additionalDiscData.AddlDuty = Convert.ToDecimal(prdXele.Attribute("AddlDuty").Value);
                    if (prdXele.Attribute("VAT") != null)
                        additionalDiscData.VAT = Convert.ToDecimal(prdXele.Attribute("VAT").Value);
                    if (prdXele.Attribute("CST") != null)
                        additionalDiscData.CST = Convert.ToDecimal(prdXele.Attribute("CST").Value);
                    if (prdXele.Attribute("Net") != null)
                        additionalDiscData.Net = Convert.ToDecimal(prdXele.Attribute("Net").Value);
                    if (prdXele.Attribute("TCCharges") != null)
                        additionalDiscData.TotalTCCharges = Convert.ToDecimal(prdXele.Attribute("TCCharges").Value);
                    if (prdXele.Attribute("TCDeductions") != null)
                        additionalDiscData.TotalTCDeductions = Convert.ToDecimal(prdXele.Attribute("TCDeductions").Value);
                    // TotalTCCharges and TotalTCDeductions are set by the TC attributes and then,
                    // when present, overwritten by the values of FreeQty and FreeCF.
                    if (prdXele.Attribute("FreeQty") != null)
                        additionalDiscData.TotalTCCharges = Convert.ToDecimal(prdXele.Attribute("FreeQty").Value);
                    if (prdXele.Attribute("FreeCF") != null)
                        additionalDiscData.TotalTCDeductions = Convert.ToDecimal(prdXele.Attribute("FreeCF").Value);

                    if (prdXele.Attribute("PendingId") != null)
                        additionalDiscData.PendingId = Convert.ToInt64(prdXele.Attribute("PendingId").Value);

                    // The same step repeats for each discount kind. The invoice amount is read
                    // first, because the rest depends on it being positive. The value of the
                    // matching Rec... attribute is stored in the Bal... field, and the Rec...
                    // field is computed as invoice minus that value.
                    if (prdXele.Attribute("InvQtyDisc") != null)
                        additionalDiscData.InvQtyDisc = Convert.ToDecimal(prdXele.Attribute("InvQtyDisc").Value);
                    if (additionalDiscData.InvQtyDisc > 0)
                    {
                        if (prdXele.Attribute("RecQtyDisc") != null)
                            additionalDiscData.BalQtyDisc = Convert.ToDecimal(prdXele.Attribute("RecQtyDisc").Value);
                        // Worked example: InvQtyDisc 100 and a RecQtyDisc attribute of 30 give
                        // BalQtyDisc 30 and RecQtyDisc 70. If the attribute is absent, BalQtyDisc
                        // keeps its prior value, and RecQtyDisc is the invoice amount minus that
                        // value.
                        additionalDiscData.RecQtyDisc = additionalDiscData.InvQtyDisc - additionalDiscData.BalQtyDisc;
                    }

                    if (prdXele.Attribute("InvMouQtrlyDisc") != null)
                        additionalDiscData.InvMouQtrlyDisc = Convert.ToDecimal(prdXele.Attribute("InvMouQtrlyDisc").Value);
                    // When InvMouQtrlyDisc is absent or not positive, both BalMouQtrlyDisc and
                    // RecMouQtrlyDisc are left untouched.
                    if (additionalDiscData.InvMouQtrlyDisc > 0)
                    {
                        if (prdXele.Attribute("RecMouQtrlyDisc") != null)
                            additionalDiscData.BalMouQtrlyDisc = Convert.ToDecimal(prdXele.Attribute("RecMouQtrlyDisc").Value);
                        additionalDiscData.RecMouQtrlyDisc = additionalDiscData.InvMouQtrlyDisc - additionalDiscData.BalMouQtrlyDisc;
                    }
                    if (prdXele.Attribute("InvMouYearlyDisc") != null)
                        additionalDiscData.InvMouYearlyDisc = Convert.ToDecimal(prdXele.Attribute("InvMouYearlyDisc").Value);
                    // Yearly MOU discount: for example, Inv 40 with a RecMouYearlyDisc attribute
                    // of 40 gives Bal 40 and Rec 0.
                    if (additionalDiscData.InvMouYearlyDisc > 0)
                    {
                        if (prdXele.Attribute("RecMouYearlyDisc") != null)
                            additionalDiscData.BalMouYearlyDisc = Convert.ToDecimal(prdXele.Attribute("RecMouYearlyDisc").Value);
                        additionalDiscData.RecMouYearlyDisc = additionalDiscData.InvMouYearlyDisc - additionalDiscData.BalMouYearlyDisc;
                    }
                    if (prdXele.Attribute("InvULBDisc") != null)
                        additionalDiscData.InvULBDisc = Convert.ToDecimal(prdXele.Attribute("InvULBDisc").Value);
                    // The same pairing applies to the ULB discount; the RecULBDisc attribute is
                    // read only when InvULBDisc is positive.
                    if (additionalDiscData.InvULBDisc > 0)
                    {
                        if (prdXele.Attribute("RecULBDisc") != null)
                            additionalDiscData.BalULBDisc = Convert.ToDecimal(prdXele.Attribute("RecULBDisc").Value);
                        additionalDiscData.RecULBDisc = additionalDiscData.InvULBDisc - additionalDiscData.BalULBDisc;
                    }
                    if (prdXele.Attribute("InvRegionalDisc") != null)
                        additionalDiscData.InvRegionalDisc = Convert.ToDecimal(prdXele.Attribute("InvRegionalDisc").Value);
                    // Regional discount follows the same steps: Bal comes from the RecRegionalDisc
                    // attribute and Rec is Inv minus Bal.
                    if (additionalDiscData.InvRegionalDisc > 0)
                    {
                        if (prdXele.Attribute("RecRegionalDisc") != null)
                            additionalDiscData.BalRegionalDisc = Convert.ToDecimal(prdXele.Attribute("RecRegionalDisc").Value);
                        additionalDiscData.RecRegionalDisc = additionalDiscData.InvRegionalDisc - additionalDiscData.BalRegionalDisc;
                    }
                    if (prdXele.Attribute("InvSpecialDisc") != null)
                        additionalDiscData.InvSpecialDisc = Convert.ToDecimal(prdXele.Attribute("InvSpecialDisc").Value);
                    // Special discount: with Inv 50 and no RecSpecialDisc attribute, Rec is 50
                    // minus the row's existing BalSpecialDisc.
                    if (additionalDiscData.InvSpecialDisc > 0)
                    {
                        if (prdXele.Attribute("RecSpecialDisc") != null)
                            additionalDiscData.BalSpecialDisc = Convert.ToDecimal(prdXele.Attribute("RecSpecialDisc").Value);
                        additionalDiscData.RecSpecialDisc = additionalDiscData.InvSpecialDisc - additionalDiscData.BalSpecialDisc;
                    }
                    if (prdXele.Attribute("InvMonthlyDisc") != null)
                        additionalDiscData.InvMonthlyDisc = Convert.ToDecimal(prdXele.Attribute("InvMonthlyDisc").Value);
                    // Monthly, quarterly and yearly discounts each use their own Inv/Rec attribute
                    // pair in the same way.
                    if (additionalDiscData.InvMonthlyDisc > 0)
                    {
                        if (prdXele.Attribute("RecMonthlyDisc") != null)
                            additionalDiscData.BalMonthlyDisc = Convert.ToDecimal(prdXele.Attribute("RecMonthlyDisc").Value);
                        additionalDiscData.RecMonthlyDisc = additionalDiscData.InvMonthlyDisc - additionalDiscData.BalMonthlyDisc;
                    }
                    if (prdXele.Attribute("InvQuaterlyDisc") != null)
                        additionalDiscData.InvQuaterlyDisc = Convert.ToDecimal(prdXele.Attribute("InvQuaterlyDisc").Value);
                    if (additionalDiscData.InvQuaterlyDisc > 0)
                    {
                        if (prdXele.Attribute("RecQuaterlyDisc") != null)
                            additionalDiscData.BalQuaterlyDisc = Convert.ToDecimal(prdXele.Attribute("RecQuaterlyDisc").Value);
                        additionalDiscData.RecQuaterlyDisc = additionalDiscData.InvQuaterlyDisc - additionalDiscData.BalQuaterlyDisc;
                    }
                    if (prdXele.Attribute("InvYearlyDisc") != null)
                        additionalDiscData.InvYearlyDisc = Convert.ToDecimal(prdXele.Attribute("InvYearlyDisc").Value);
                    if (additionalDiscData.InvYearlyDisc > 0)
                    {
                        if (prdXele.Attribute("RecYearlyDisc") != null)
                            additionalDiscData.BalYearlyDisc = Convert.ToDecimal(prdXele.Attribute("RecYearlyDisc").Value);
                        additionalDiscData.RecYearlyDisc = additionalDiscData.InvYearlyDisc - additionalDiscData.BalYearlyDisc;
                    }
                    if (prdXele.Attribute("InvLoyaltyBonus") != null)
                        additionalDiscData.InvLoyaltyBonus = Convert.ToDecimal(prdXele.Attribute("InvLoyaltyBonus").Value);
                    // Loyalty bonus uses the same calculation as the discounts: Inv 25 with a
                    // RecLoyaltyBonus attribute of 5 gives Bal 5 and Rec 20.
                    if (additionalDiscData.InvLoyaltyBonus > 0)
                    {
                        if (prdXele.Attribute("RecLoyaltyBonus") != null)
                            additionalDiscData.BalLoyaltyBonus = Convert.ToDecimal(prdXele.Attribute("RecLoyaltyBonus").Value);
                        additionalDiscData.RecLoyaltyBonus = additionalDiscData.InvLoyaltyBonus - additionalDiscData.BalLoyaltyBonus;
                    }
                    if (prdXele.Attribute("InvAddTradeDisc") != null)
                        additionalDiscData.InvAddTradeDisc = Convert.ToDecimal(prdXele.Attribute("InvAddTradeDisc").Value);
                    // Additional trade discount follows the same rule and is skipped entirely when
                    // InvAddTradeDisc is zero or negative.
                    if (additionalDiscData.InvAddTradeDisc > 0)
                    {
                        if (prdXele.Attribute("RecAddTradeDisc") != null)
                            additionalDiscData.BalAddTradeDisc = Convert.ToDecimal(prdXele.Attribute("RecAddTradeDisc").Value);
                        additionalDiscData.RecAddTradeDisc = additionalDiscData.InvAddTradeDisc - additionalDiscData.BalAddTradeDisc;
                    }
                    if (prdXele.Attribute("InvOtherDisc") != null)
                        additionalDiscData.InvOtherDisc = Convert.ToDecimal(prdXele.Attribute("InvOtherDisc").Value);
                    // Other discount is the last pair. A negative result is possible if the Rec
                    // attribute exceeds the invoice amount, since nothing here clamps it.
                    if (additionalDiscData.InvOtherDisc > 0)
                    {
                        if (prdXele.Attribute("RecOtherDisc") != null)
                            additionalDiscData.BalOtherDisc = Convert.ToDecimal(prdXele.Attribute("RecOtherDisc").Value);
                        additionalDiscData.RecOtherDisc = additionalDiscData.InvOtherDisc - additionalDiscData.BalOtherDisc;
                    }



                    // The row is appended even if none of its attributes were present.
                    _bodyDataSource.Add(additionalDiscData);
                }
            }
            // Runs once after every row has been added, so it sees the full set of rows.
            GetAdditionalDiscCalculations();
        }

    }

}
