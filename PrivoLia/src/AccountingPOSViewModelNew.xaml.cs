/*
 * Rebuilds an existing POS voucher from stored XML by filling the line-item grid and the payment
 * and customer header. BodyFillingValues empties _bodyDataSource and then adds one
 * AccountingPOSBodyDataNew row for each "ProductsData" element. It maps row attributes onto row
 * properties, often under column names that differ from the property, and resolves ids through lh
 * and the cached lookup lists. CollectionValuesFillingProcess copies payment, customer and coupon
 * attributes from each header element into _headerData and _summaryData. Both methods read shared
 * view-model state, so the lookup lists, LoginUserOptions, _headerData.SalesAccount,
 * _headerData.StorageBin and _summaryData flags must be loaded before the call.
 */
using BrivaVio;
using TalleTor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using TalleTor.Constants;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.DataModel;
using Newtonsoft.Json;

namespace PrivoLia
{
    public partial class AccountingPOSViewModelNew
    {
        #region Common Methods for type existance
        /// void BodyFillingValues()
        /// <summary>
        /// If Called EditData Using for getting the data
        /// </summary>
        private void BodyFillingValues(XElement productsXEle, bool notCopyVNo)
        {
            // Clearing first makes the grid hold only rows from this XML, so a second call
            // replaces the rows instead of appending to them.
            _bodyDataSource.Clear();
            // Only direct children named "ProductsData" become rows; children with any other name
            // are skipped.
            foreach (XElement rowXElement in productsXEle.Elements())
            {
                if (rowXElement.Name.ToString() == "ProductsData")
                {
                    // Each product element yields exactly one row, and the row is added to the
                    // grid only at the end of this block.
                    AccountingPOSBodyDataNew bodyData = new AccountingPOSBodyDataNew(this);
                    // Elements().Elements() walks grandchildren, so ProductsBarcodesData is
                    // matched one level below the product's own children. If several match, the
                    // later ones overwrite the earlier values.
                    foreach (XElement tempElement in rowXElement.Elements().Elements())
                    {
                        if (tempElement.Name.ToString() == "ProductsBarcodesData")
                        {
                            if (tempElement.Attribute("PRate") != null)
                            {
                                bodyData.PRate = Convert.ToDecimal(tempElement.Attribute("PRate").Value);
                            }
                            if (tempElement.Attribute("SalesRate") != null)
                            {
                                // SalesRate and SRate start from the same barcode sales rate.
                                // SalesRate can later be overwritten by the RMA columns or by
                                // HoldSRate, while SRate changes again only in the copy-voucher
                                // branch.
                                bodyData.SalesRate = Convert.ToDecimal(tempElement.Attribute("SalesRate").Value);
                                bodyData.SRate = Convert.ToDecimal(tempElement.Attribute("SalesRate").Value);
                            }
                            if (tempElement.Attribute("RatioWithVAT") != null)
                            {
                                bodyData.RatioWithVAT = Convert.ToDecimal(tempElement.Attribute("RatioWithVAT").Value);
                            }
                            if (tempElement.Attribute("RatioWithoutVAT") != null)
                            {
                                bodyData.RatioWithoutVAT = Convert.ToDecimal(tempElement.Attribute("RatioWithoutVAT").Value);
                            }
                            if (tempElement.Attribute("CurrencyId") != null)
                            {
                                bodyData.Currency = lh.GetMasterDataFromDataBaseUsingMstId(tempElement.Attribute("CurrencyId").Value);
                            }
                            if (tempElement.Attribute("ExchangeRate") != null)
                            {
                                bodyData.ExchangeRate = Convert.ToDecimal(tempElement.Attribute("ExchangeRate").Value);
                            }
                            /********Scheme***************/
                            if (tempElement.Attribute("SchemeQty") != null)
                            {
                                // Scheme quantity and scheme discount rate come from the barcode
                                // element, not from the product row.
                                bodyData.SchemeQty = Convert.ToDecimal(tempElement.Attribute("SchemeQty").Value);
                            }
                            if (tempElement.Attribute("SchemeDiscRate") != null)
                            {
                                bodyData.BSchemeDiscRate = Convert.ToDecimal(tempElement.Attribute("SchemeDiscRate").Value);
                            }

                        }
                    }
                    // ProductId is read without a null check, so a product row that lacks it
                    // throws. The barcode values above are already on the row when Product is
                    // assigned.
                    bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ProductId").Value);

                    #region Added For RMA
                    // First RMA branch, taken only when RMA and transaction-level attributes are
                    // both on and the row's menu id passes IsValidMenu against PurDeliveryDirect.
                    // The duty columns then replace the barcode values: FreeQty goes to
                    // ExchangeRate, BED to PRate, CustomsDuty to SalesRate, CustomsDutyRate to
                    // RatioWithVAT and AddlDuty to RatioWithoutVAT.
                    if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableTransactionLevelProductAttributes && rowXElement.Attribute("MenuItemId") != null &&
                        new VoucherDataHelper().IsValidMenu(Convert.ToInt32(MenuItemId.PurDeliveryDirect), Convert.ToInt32(rowXElement.Attribute("MenuItemId").Value)))
                    {
                        if (rowXElement.Attribute("FreeQty") != null)
                        {
                            bodyData.ExchangeRate = Convert.ToDecimal(rowXElement.Attribute("FreeQty").Value);
                        }
                        if (rowXElement.Attribute("ProjectId") != null)
                        {
                            // ProjectId is written into the existing Currency object instead of
                            // replacing it, so Currency must already hold an object at this point.
                            bodyData.Currency.Id = Convert.ToInt64(rowXElement.Attribute("ProjectId").Value);
                        }
                        if (rowXElement.Attribute("BED") != null)
                        {
                            bodyData.PRate = Convert.ToDecimal(rowXElement.Attribute("BED").Value);
                        }
                        // BED also becomes BillDisc, but only on the SalDeliveryDirect screen and
                        // only when ApplyTotalBillDisc is nonzero.
                        if (rowXElement.Attribute("BED") != null && _menuItemId == Convert.ToInt32(MenuItemId.SalDeliveryDirect))
                        {
                            if (_summaryData.ApplyTotalBillDisc != 0)
                            bodyData.BillDisc = Convert.ToDecimal(rowXElement.Attribute("BED").Value);
                        }
                        if (rowXElement.Attribute("CustomsDuty") != null)
                        {
                            bodyData.SalesRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                        }
                        if (rowXElement.Attribute("CustomsDutyRate") != null)
                        {
                            bodyData.RatioWithVAT = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                        }
                        if (rowXElement.Attribute("AddlDuty") != null)
                        {
                            bodyData.RatioWithoutVAT = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value);
                        }
                    }
                    else if (LoginUserOptions.EnableRMA && rowXElement.Attribute("MenuItemId") != null && Convert.ToInt32(rowXElement.Attribute("MenuItemId").Value) == Convert.ToInt32(MenuItemId.PurCreditNoteBlank))
                    {
                        if (rowXElement.Attribute("CustomsDuty") != null)
                        {
                            bodyData.PRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                        }
                        if (rowXElement.Attribute("CustomsDutyRate") != null)
                        {
                            bodyData.RatioWithVAT = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                        }
                        if (rowXElement.Attribute("AddlDutyRate") != null)
                        {
                            bodyData.RatioWithoutVAT = Convert.ToDecimal(rowXElement.Attribute("AddlDutyRate").Value);
                        }
                        if (rowXElement.Attribute("AddlDuty") != null)
                        {
                            bodyData.SalesRate = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value);
                        }
                        if (rowXElement.Attribute("FreeUnitId") != null)
                        {
                            // Here FreeUnitId is resolved as common master data into Currency, and
                            // BEDRate below fills ExchangeRate.
                            bodyData.Currency = lh.GetCommonMstData(rowXElement.Attribute("FreeUnitId").Value);
                        }
                        if (rowXElement.Attribute("BEDRate") != null)
                        {
                            bodyData.ExchangeRate = Convert.ToDecimal(rowXElement.Attribute("BEDRate").Value);
                        }
                    }
                    #endregion
                    else
                    {
                        #region Added for Scheme at 03-10-2019
                        // Non-RMA rows use ProjectId to pick a scheme type from SchemeTypeList. An
                        // id that is not in the list leaves SchemeType unchanged.
                        if (rowXElement.Attribute("ProjectId") != null)
                        {
                            // ProjectId is converted inside the lambda for each list item, so a
                            // non-numeric value throws a FormatException as soon as the list is
                            // non-empty.
                            List<MstType> schemeTypeObj = SchemeTypeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ProjectId").Value))).ToList();
                            if (schemeTypeObj != null && schemeTypeObj.Count > 0)
                            {
                                bodyData.SchemeType = schemeTypeObj[0];
                            }
                        }
                        // For these rows CustomsDutyRate holds MaxRate and CustomsDuty holds NLC.
                        if (rowXElement.Attribute("CustomsDutyRate") != null)
                        {
                            bodyData.MaxRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                        }
                        if (rowXElement.Attribute("CustomsDuty") != null)
                        {
                            bodyData.NLC = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                        }
                        #endregion
                    }
                    if (rowXElement.Attribute("UnitId") != null)
                    {
                        bodyData.Unit = lh.GetCommonMstData(rowXElement.Attribute("UnitId").Value);
                    }

                    // RNo is required; a missing attribute throws a NullReferenceException.
                    bodyData.RNo = Convert.ToInt32(rowXElement.Attribute("RNo").Value);
                    // AgentId carries the referenced product's RNo. TryParse turns a non-numeric
                    // value such as "abc" into 0 instead of throwing, unlike the other numeric
                    // attributes.
                    if (rowXElement.Attribute("AgentId") != null)
                    {
                        int refRNo = 0;
                        Int32.TryParse(rowXElement.Attribute("AgentId").Value, out refRNo);
                        bodyData.RefProductRNo = refRNo;
                    }
                    // Description is copied from the resolved product, so Product must not be null
                    // here.
                    bodyData.Description = bodyData.Product.Description;

                    // Executive is set only when the id is above 0 and is found in ExecutiveList.
                    // A 0 or unmatched id leaves Executive as it was.
                    if (rowXElement.Attribute("ExecutiveId") != null && Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value) > 0)
                    {
                        List<CommonMstData> listDom = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value))).ToList();
                        if (listDom != null && listDom.Count > 0)
                        {
                            bodyData.Executive = listDom[0];
                        }
                    }
                    // ContraAccountId is required. When the lookup returns an account with Id 0,
                    // the row falls back to the header's sales account.
                    bodyData.SalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ContraAccountId").Value);
                    if (bodyData.SalesAccount.Id == 0)
                    {
                        bodyData.SalesAccount = _headerData.SalesAccount;
                    }
                    // Color and Size are picked from ColorList and SizeList here. The
                    // unconditional lh.GetCommonMstData calls further down reassign both, so the
                    // row keeps the later lookup.
                    if (rowXElement.Attribute("ColorId") != null && Convert.ToInt64(rowXElement.Attribute("ColorId").Value) > 0)
                    {
                        List<CommonMstData> listDom = ColorList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ColorId").Value))).ToList();
                        if (listDom != null && listDom.Count > 0)
                        {
                            bodyData.Color = listDom[0];
                        }
                    }
                    if (rowXElement.Attribute("SizeId") != null && Convert.ToInt64(rowXElement.Attribute("SizeId").Value) > 0)
                    {
                        List<CommonMstData> listDom = SizeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("SizeId").Value))).ToList();
                        if (listDom != null && listDom.Count > 0)
                        {
                            bodyData.Size = listDom[0];
                        }
                    }
                    // Qty is required. QtyInBase multiplies it by the row's CF, so Qty 3 with CF
                    // 12 gives 36.
                    bodyData.Qty = Convert.ToDecimal(rowXElement.Attribute("Qty").Value);
                    bodyData.QtyInBase = bodyData.Qty * bodyData.CF;

                    #region Copy VoucherNo Stuffs, Added For RMA
                    
                    // Outside the copy-voucher path, the pending raised quantity is seeded. For an
                    // RMA company whose barcode-type check passes it is the entered Qty; otherwise
                    // it is the base quantity. With Qty 3 and CF 12 that gives 3 or 36.
                    if (notCopyVNo)
                    {
                        //// 29-03-2022: we have to validate here for accessories product either the company has enabled rma or not, if company has not enabled rma then description has got validated
                        if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(bodyData.IsSerialNoProduct))
                        {
                            bodyData.PendingRaisedQty = bodyData.Qty;
                        }
                        else
                        {
                            bodyData.PendingRaisedQty = bodyData.QtyInBase;
                        }
                    }
                    
                    #endregion
                    if (rowXElement.Attribute("ReturnedQty") != null)
                    {
                        // ReturnedQty is optional and stays at the row's default when absent.
                        bodyData.ReturnQty = Convert.ToDecimal(rowXElement.Attribute("ReturnedQty").Value);
                    }
                    if (rowXElement.Attribute("TransporterId") != null)
                    {
                        // The TransporterId column stores the row's Scheme.
                        bodyData.Scheme = lh.GetCommonMstData(rowXElement.Attribute("TransporterId").Value);
                    }
                    if (rowXElement.Attribute("MRP") != null)
                    {
                        bodyData.MRP = Convert.ToDecimal(rowXElement.Attribute("MRP").Value);
                    }
                    if (rowXElement.Attribute("BEDRate") != null)
                    {
                        // BEDRate always fills MinRate here, including rows where the credit-note
                        // branch also put it into ExchangeRate.
                        bodyData.MinRate = Convert.ToDecimal(rowXElement.Attribute("BEDRate").Value);
                    }
                    if (rowXElement.Attribute("Date1") != null)
                    {
                        // Convert.ToDateTime parses with the current culture. ExpiryDateString is
                        // taken from ExpiryDateAsddMMyyyy only after ExpiryDate is set.
                        bodyData.ExpiryDate = Convert.ToDateTime(rowXElement.Attribute("Date1").Value);
                        bodyData.ExpiryDateString = bodyData.ExpiryDateAsddMMyyyy;
                    }

                    // The returnable balance starts at the full quantity loaded from the row.
                    bodyData.ReturnBalance = bodyData.Qty;
                    // AddlDiscRate and AddlDisc are read here without a null check, into Margin
                    // and PurchaseRate, so a row lacking them throws before the guarded reads
                    // below.
                    bodyData.Margin = Convert.ToDecimal(rowXElement.Attribute("AddlDiscRate").Value);
                    bodyData.PurchaseRate = Convert.ToDecimal(rowXElement.Attribute("AddlDisc").Value);
                    // Rate, Gross, DiscRate, Disc and GrossMinusDisc are loaded as saved and are
                    // required attributes.
                    bodyData.Rate = Convert.ToDecimal(rowXElement.Attribute("Rate").Value);
                    bodyData.Gross = Convert.ToDecimal(rowXElement.Attribute("Gross").Value);
                    bodyData.DiscRate = Convert.ToDecimal(rowXElement.Attribute("DiscRate").Value);
                    bodyData.Disc = Convert.ToDecimal(rowXElement.Attribute("Disc").Value);
                    if (rowXElement.Attribute("AddlDiscRate") != null)
                        bodyData.AddlDiscRate = Convert.ToDecimal(rowXElement.Attribute("AddlDiscRate").Value);
                    if (rowXElement.Attribute("AddlDisc") != null)
                        bodyData.AddlDisc = Convert.ToDecimal(rowXElement.Attribute("AddlDisc").Value);
                    bodyData.GrossMinusDisc = Convert.ToDecimal(rowXElement.Attribute("GrossMinusDisc").Value);
                    // Tax rates are restored only outside the copy-voucher path, and only positive
                    // values override. A zero or negative rate keeps the row's current rate.
                    if (notCopyVNo)
                    {
                        if (rowXElement.Attribute("VATRate") != null)
                        {
                            if (Convert.ToDecimal(rowXElement.Attribute("VATRate").Value) > 0)
                            {
                                bodyData.VATRate = Convert.ToDecimal(rowXElement.Attribute("VATRate").Value);
                            }
                        }

                        if (rowXElement.Attribute("CSTRate") != null)
                        {
                            if (Convert.ToDecimal(rowXElement.Attribute("CSTRate").Value) > 0)
                            {
                                bodyData.CSTRate = Convert.ToDecimal(rowXElement.Attribute("CSTRate").Value);
                            }
                        }

                        if (rowXElement.Attribute("ServiceTaxRate") != null)
                        {
                            if (Convert.ToDecimal(rowXElement.Attribute("ServiceTaxRate").Value) > 0)
                            {
                                bodyData.STRate = Convert.ToDecimal(rowXElement.Attribute("ServiceTaxRate").Value);
                            }
                        }

                        // The Qty > 0 guard prevents division by zero. For example, AddlDuty 30
                        // with Qty 4 gives 7.5 per unit.
                        if (bodyData.Qty > 0)
                        {
                            if (rowXElement.Attribute("AddlDuty") != null)
                                bodyData.BillDiscAfterNetPerQty = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value) / bodyData.Qty;
                        }
                    }
                    if (rowXElement.Attribute("LineInfo") != null)
                    {
                        bodyData.LineInfo = Convert.ToString(rowXElement.Attribute("LineInfo").Value);
                    }
                    if (rowXElement.Attribute("Narration1") != null)
                    {
                        bodyData.Narration1 = Convert.ToString(rowXElement.Attribute("Narration1").Value);
                    }
                    // Narration3 holds the consignment number and Narration2 holds PartNo2.
                    if (rowXElement.Attribute("Narration3") != null)
                    {
                        bodyData.ConsignmentNo = Convert.ToString(rowXElement.Attribute("Narration3").Value);
                    }
                    if (rowXElement.Attribute("Narration2") != null)
                    {
                        bodyData.PartNo2 = Convert.ToString(rowXElement.Attribute("Narration2").Value);
                    }
                    if (rowXElement.Attribute("Narration4") != null)
                    {
                        bodyData.Narration4 = rowXElement.Attribute("Narration4").Value;
                    }
                    if (rowXElement.Attribute("Narration5") != null)
                    {
                        bodyData.Narration5 = rowXElement.Attribute("Narration5").Value;
                    }
                    
                    // ColorId, AreaId, SizeId, BeatId and RouteId are required attributes that
                    // feed Color, Brand, Size, Category and SubCategory.
                    bodyData.Color = lh.GetCommonMstData(rowXElement.Attribute("ColorId").Value);
                    bodyData.Brand = lh.GetCommonMstData(rowXElement.Attribute("AreaId").Value);
                    bodyData.Size = lh.GetCommonMstData(rowXElement.Attribute("SizeId").Value);
                    bodyData.Category = lh.GetCommonMstData(rowXElement.Attribute("BeatId").Value);
                    bodyData.SubCategory = lh.GetCommonMstData(rowXElement.Attribute("RouteId").Value);
                    if (rowXElement.Attribute("TypeId") != null)
                        bodyData.Type = lh.GetCommonMstData(rowXElement.Attribute("TypeId").Value);
                    if (rowXElement.Attribute("SubTypeId") != null)
                        bodyData.SubType = lh.GetCommonMstData(rowXElement.Attribute("SubTypeId").Value);
                    if (rowXElement.Attribute("StyleId") != null)
                        bodyData.Style = lh.GetCommonMstData(rowXElement.Attribute("StyleId").Value);
                    if (rowXElement.Attribute("VariantId") != null)
                        bodyData.Variant = lh.GetCommonMstData(rowXElement.Attribute("VariantId").Value);
                    // HoldPRate and HoldSRate, when present, override PRate and SalesRate,
                    // whichever earlier source set them.
                    if (rowXElement.Attribute("HoldPRate") != null)
                        bodyData.PRate = Convert.ToDecimal(rowXElement.Attribute("HoldPRate").Value);
                    if (rowXElement.Attribute("HoldSRate") != null)
                        bodyData.SalesRate = Convert.ToDecimal(rowXElement.Attribute("HoldSRate").Value);
                    if (rowXElement.Attribute("MarginRate") != null)
                        bodyData.MarginPercentage = Convert.ToDecimal(rowXElement.Attribute("MarginRate").Value);
                    if (rowXElement.Attribute("SDiscRate") != null)
                        bodyData.SaleDiscPercentage = Convert.ToDecimal(rowXElement.Attribute("SDiscRate").Value);
                    // PendingId feeds both PendingId and AgainstRNo.
                    if (rowXElement.Attribute("PendingId") != null)
                    {
                        bodyData.PendingId = Convert.ToInt64(rowXElement.Attribute("PendingId").Value);
                        bodyData.AgainstRNo = Convert.ToInt64(rowXElement.Attribute("PendingId").Value);
                    }
                    // EdCessRate goes to CessRate when the row's tax type is InclusiveCess or
                    // SaleExclusiveCess, and to EdCessRate for any other tax type.
                    if (rowXElement.Attribute("EdCessRate") != null)
                    {
                        if (bodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.InclusiveCess)) || bodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.SaleExclusiveCess)))
                            bodyData.CessRate = Convert.ToDecimal(rowXElement.Attribute("EdCessRate").Value);
                        else
                            bodyData.EdCessRate = Convert.ToDecimal(rowXElement.Attribute("EdCessRate").Value);
                    }
                    if (rowXElement.Attribute("SHEdCess") != null)
                        bodyData.AddlComm = Convert.ToDecimal(rowXElement.Attribute("SHEdCess").Value);
                    // Barcode is taken from LineInfo without a null check. For serial-number
                    // products the RMA loop below can replace it.
                    bodyData.Barcode = rowXElement.Attribute("LineInfo").Value;

                    #region Added For RMA
                    
                    if (rowXElement.Attribute("RackId") != null)
                        bodyData.Rack = lh.GetCommonMstData(rowXElement.Attribute("RackId").Value);

                    if (rowXElement.Attribute("StyleNo") != null)
                        bodyData.StyleNo = rowXElement.Attribute("StyleNo").Value;

                    if (rowXElement.Attribute("UPLUG") != null)
                        bodyData.UPLUG = Convert.ToInt32(rowXElement.Attribute("UPLUG").Value);

                    // DepartmentId is parsed as an integer and then as a boolean, so 0 gives false
                    // and any other number gives true. Text such as "true" throws.
                    if (rowXElement.Attribute("DepartmentId") != null)
                        bodyData.FreeQtyGiven = Convert.ToBoolean(Convert.ToInt32(rowXElement.Attribute("DepartmentId").Value));

                    // ByProduct is resolved only for a positive WarehouseId.
                    if (rowXElement.Attribute("WarehouseId") != null && Convert.ToInt64(rowXElement.Attribute("WarehouseId").Value) > 0)
                        bodyData.ByProduct = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("WarehouseId").Value);

                    // Copy-voucher path, taken only when notCopyVNo is false, FBRCVNo is 1 and the
                    // menu passes the PurDeliveryDirect check. The latest barcode sales rate is
                    // fetched using the row's attributes, and BED is required here. Color.Id,
                    // Size.Id and Rack.Id are read, so those must hold objects.
                    if (!notCopyVNo && _summaryData.FBRCVNo == 1 && rowXElement.Attribute("MenuItemId") != null && new VoucherDataHelper().IsValidMenu(Convert.ToInt32(MenuItemId.PurDeliveryDirect), Convert.ToInt32(rowXElement.Attribute("MenuItemId").Value)))
                    {
                        bodyData.SalesRate = _mph.GetLatestBarcodeSalesRateForCopyVNo(bodyData.Product.Id, _headerData.StorageBin.Id, bodyData.Barcode, Convert.ToDecimal(rowXElement.Attribute("BED").Value), bodyData.MRP, bodyData.ExpiryDateAsyyyyMMdd, bodyData.MarginPercentage, bodyData.SaleDiscPercentage, bodyData.Color.Id, bodyData.Size.Id, bodyData.Rack.Id, bodyData.StyleNo, bodyData.UPLUG);
                        bodyData.SRate = bodyData.SalesRate;
                        // Rate takes the fetched sales rate only when it is positive. If Rate is
                        // still 0, the row's own rate, MRP and discount setup fills it.
                        if (bodyData.SalesRate > 0)
                            bodyData.Rate = bodyData.SalesRate;
                        if (bodyData.Rate == 0)
                        bodyData.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }

                    if (LoginUserOptions.EnableRMA)
                    {
                        // Serial details are loaded only for RMA rows with child elements whose
                        // FreeUnitId is "1". FreeUnitId is read without a null check, so such rows
                        // must carry it.
                        if (rowXElement.HasElements)
                        {
                            if (rowXElement.Attribute("FreeUnitId").Value == "1")
                            {
                                foreach (XElement rmaXElement in rowXElement.Elements())
                                {
                                    if (rmaXElement.Name.ToString() == "RMAData")
                                    {
                                        RMAData rmaObj = new RMAData();
                                        // Each RMAData child needs a Barcode attribute, which
                                        // becomes the serial number; the other attributes are
                                        // optional.
                                        rmaObj.SerialNo = rmaXElement.Attribute("Barcode").Value;
                                        if (rmaXElement.Attribute("VoucherNo") != null)
                                            rmaObj.VoucherNo = rmaXElement.Attribute("VoucherNo").Value;
                                        if (rmaXElement.Attribute("Date") != null)
                                            rmaObj.Date = rmaXElement.Attribute("Date").Value;
                                        if (rmaXElement.Attribute("Details") != null)
                                            rmaObj.Details = rmaXElement.Attribute("Details").Value;
                                        if (rmaXElement.Attribute("AgainstTransId") != null)
                                            rmaObj.AgainstTransId = Convert.ToInt64(rmaXElement.Attribute("AgainstTransId").Value);

                                        bodyData.RMADataSource.Add(rmaObj);
                                        // The base unit data is looked up again for every serial.
                                        // For serial-number products the row's Barcode becomes
                                        // that serial, so with several children the last one wins.
                                        MstBaseUnitData mbudObj = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(bodyData.Product.Id);
                                        if (mbudObj.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNoProduct)))
                                            bodyData.Barcode = rmaObj.SerialNo;
                                    }
                                }
                            }
                        }
                    }

                    #endregion
                    // The row is appended only after all its fields are set, so the grid never
                    // shows a half-filled row.
                    _bodyDataSource.Add(bodyData);
                }
            }
        }

        /// void CollectionValuesFillingProcess()
        /// <summary>
        /// Reference data will get filled by here
        /// </summary>
        private void CollectionValuesFillingProcess(XElement headerXEle)
        {
            // Every header child writes the same fields, so with several children the last one
            // wins.
            foreach (XElement currentHeaderXEle in headerXEle.Elements())
            {
                // Cash and card accounts are resolved by id and then validated against
                // CashAccountList and CardAccountList.
                _headerData.CashAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(currentHeaderXEle.Attribute("CashAccountId").Value),
                                                                        CashAccountList);
                _headerData.CardAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(currentHeaderXEle.Attribute("CardAccountId").Value),
                                                                        CardAccountList);
                // LoyalityAccId, RedimValue, Roundoff, AfterRoundoff, BillValue, Customer,
                // MobileNo, Email, DOB, Card, Cash and Refund are read without null checks and
                // must all be present.
                _headerData.LoyalityAccount = lh.GetMasterDataFromDataBaseUsingMstId(currentHeaderXEle.Attribute("LoyalityAccId").Value);
                _summaryData.RedimValue = Convert.ToDecimal(currentHeaderXEle.Attribute("RedimValue").Value);
                // Credit voucher and exchange amounts are optional and keep their current values
                // when absent.
                if (currentHeaderXEle.Attribute("CreditVoucherAmount") != null)
                {
                    _summaryData.CreditVoucherAmount = Convert.ToDecimal(currentHeaderXEle.Attribute("CreditVoucherAmount").Value);
                }
                if (currentHeaderXEle.Attribute("ExchangeAmount") != null)
                {
                    _summaryData.ExchangeAmount = Convert.ToDecimal(currentHeaderXEle.Attribute("ExchangeAmount").Value);
                }
                _summaryData.Roundoff = Convert.ToDecimal(currentHeaderXEle.Attribute("Roundoff").Value);
                _summaryData.AfterRoundoff = Convert.ToDecimal(currentHeaderXEle.Attribute("AfterRoundoff").Value);
                _summaryData.BillValue = Convert.ToDecimal(currentHeaderXEle.Attribute("BillValue").Value);
                _headerData.Customer = currentHeaderXEle.Attribute("Customer").Value;
                _headerData.MobileNo = currentHeaderXEle.Attribute("MobileNo").Value;
                _headerData.Email = currentHeaderXEle.Attribute("Email").Value;
                // DOB goes through Convert.ToDateTime, so an empty string throws a
                // FormatException.
                _headerData.DOB = Convert.ToDateTime(currentHeaderXEle.Attribute("DOB").Value);
                _summaryData.Card = Convert.ToDecimal(currentHeaderXEle.Attribute("Card").Value);
                _summaryData.Cash = Convert.ToDecimal(currentHeaderXEle.Attribute("Cash").Value);
                _summaryData.Refund = Convert.ToDecimal(currentHeaderXEle.Attribute("Refund").Value);
                if (currentHeaderXEle.Attribute("InstrumentNo") != null)
                {
                    _headerData.InstNo = currentHeaderXEle.Attribute("InstrumentNo").Value;
                }
                if (currentHeaderXEle.Attribute("InstrumentDetails") != null)
                {
                    _headerData.InstDetails = currentHeaderXEle.Attribute("InstrumentDetails").Value;
                }
                if (currentHeaderXEle.Attribute("CouponAccId") != null)
                {
                    // The coupon account is matched against CouponsAccountList rather than loaded
                    // by id alone.
                    _headerData.CouponAccount = lh.GetCommonMstDataByGivenList(currentHeaderXEle.Attribute("CouponAccId").Value, CouponsAccountList);
                }
                if (currentHeaderXEle.Attribute("CouponsAmount") != null)
                {
                    _summaryData.CouponsAmount = Convert.ToDecimal(currentHeaderXEle.Attribute("CouponsAmount").Value);
                }
            }
        }

        #endregion
    }
}
