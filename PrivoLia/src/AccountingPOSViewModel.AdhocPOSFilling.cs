/*
 * Adds scanned products to a POS voucher's body and reloads a saved voucher from XML into this
 * view model. The barcode method resolves a product and unit, then either adds one to the quantity
 * of a matching row in _bodyDataSource or builds a new row from the element's attributes, and
 * finally refreshes totals and applies the duplicate rule. The reload method walks a saved
 * transaction and hands each section to a filler by element name. The header filler copies
 * attributes into _headerData, _summaryData, _transId and _dayEndTransId. Sections run in document
 * order, and a new body row copies the header's SalesAccount as it stands when the row is created.
 */
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {
        /// <summary>
        /// Handles one scanned item: finds the row that matches the element and adds one to it, or
        /// appends a new row with quantity 1. Nothing is returned, and the result shows only in
        /// _bodyDataSource and the summary.
        /// </summary>
        public void FillingNoSalesBarcodeDataToBodyInPOSReturns(XElement xele)
        {
            // Any failure, including a missing attribute or a bad number or date in the match
            // filters, is shown in an error message by the catch below, and the body is left as it
            // was at the point of failure.
            try
            {
                // Both start as fresh objects, so the Id checks below still have an object to read
                // when the id attributes are absent.
                CommonMstData product = new CommonMstData();
                CommonMstData unit = new CommonMstData();
                if (xele.Attribute("ProductId") != null)
                    product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                if (xele.Attribute("UnitId") != null)
                    unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                // The name lookup runs after the UnitId lookup, so when both attributes are
                // present the unit found by name wins.
                if (xele.Attribute("Unit") != null)
                    unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);
                // If the product does not resolve to a positive Id, the method does nothing: no
                // row changes and no summary refresh.
                if (product.Id > 0)
                {
                    MstBaseUnitData bd = _mph.GetMstBaseUnitDataByGivenId(product.Id);
                    // When neither unit attribute yields a nonzero Id, the product's base unit is
                    // used, so the match below always compares against a concrete unit.
                    if (unit.Id == 0)
                    {
                        unit = bd.BaseUnit;
                    }
                    List<AccountingPOSBodyData> bdata = new List<AccountingPOSBodyData>();
                    // The strict match, which also compares rates, expiry, margin and discount,
                    // applies only when one of the three options is on and the barcode validation
                    // passes for the product's serial flag. Otherwise the looser match in the else
                    // branch is used.
                    if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && bvh.ValidationForAllBarcodeTypes(bd.IsSerialNoProduct))
                    {
                        // These filters read Barcode, MRP, PRate, SalesRate, ExpiryDate,
                        // MarginRate and SDiscRate with no null check. If any of them is absent,
                        // the lambda throws and the outer catch ends the call. A missing ColorId,
                        // SizeId, RackId or StyleNo matches any row. Barcode and StyleNo are compared case-insensitively, and
                        // colour, size and rack ids are compared as strings.
                        bdata = _bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.Unit.Id.Equals(unit.Id) &&
                               x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) && x.MRP.Equals(Convert.ToDecimal(xele.Attribute("MRP").Value)) &&
                               x.PRate.Equals(Convert.ToDecimal(xele.Attribute("PRate").Value)) &&
                                x.SalesRate.Equals(Convert.ToDecimal(xele.Attribute("SalesRate").Value)) &&
                               x.ExpiryDate.Date.Equals(Convert.ToDateTime(xele.Attribute("ExpiryDate").Value).Date) &&
                               x.MarginPercentage.Equals(Convert.ToDecimal(xele.Attribute("MarginRate").Value)) &&
                               x.SaleDiscPercentage.Equals(Convert.ToDecimal(xele.Attribute("SDiscRate").Value)) &&
                               (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) &&
                               (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) &&
                               (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) &&
                                (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))).ToList();
                    }
                    else
                    {

                        // Only product, unit and barcode must match here, plus the optional
                        // colour, size, rack and style filters. A scan whose rates differ from an
                        // existing row still adds to that row. Barcode is again read with no null
                        // check.
                        bdata = _bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.Unit.Id.Equals(unit.Id) &&
                               x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) &&
                               (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) &&
                               (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) &&
                               (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) &&
                                (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))).ToList();
                    }
                    // Only the first matching row is changed. For example, if two rows match with
                    // Qty 2 and 5, the first becomes 3 and the second stays 5.
                    if (bdata != null && bdata.Count > 0)
                    {
                        bdata[0].Qty = bdata[0].Qty + 1;
                        // For the credit note menu, the accepted quantity rises with the quantity
                        // so the two stay equal for scanned rows.
                        if (_menuItemId.Equals(Convert.ToInt32(LandevelEnums.MenuItemId.AccountingCreditNote)))
                            bdata[0].AcceptedQty = bdata[0].AcceptedQty + 1;
                    }
                    else
                    {
                        AccountingPOSBodyData bp = new AccountingPOSBodyData(this);
                        bp.Product = product;
                        bp.Description = bp.Product.Description;
                        // A unit with Id 0 is not assigned, and the row keeps whatever unit its
                        // constructor set.
                        if (unit.Id > 0)
                            bp.Unit = unit;
                        if (xele.Attribute("ColorId") != null)
                            bp.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                        if (xele.Attribute("SizeId") != null)
                            bp.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                        if (xele.Attribute("BrandId") != null)
                            bp.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                        if (xele.Attribute("CategoryId") != null)
                            bp.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                        if (xele.Attribute("SubCategoryId") != null)
                            bp.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                        if (xele.Attribute("TypeId") != null)
                            bp.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                        if (xele.Attribute("SubTypeId") != null)
                            bp.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                        if (xele.Attribute("StyleId") != null)
                            bp.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                        if (xele.Attribute("VariantId") != null)
                            bp.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);
                        if (xele.Attribute("ConsignmentNo") != null)
                            bp.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                        if (xele.Attribute("PartNo2") != null)
                            bp.PartNo2 = xele.Attribute("PartNo2").Value;
                        // A new row starts at 1, in line with the +1 applied to an existing row.
                        bp.Qty = 1;
                        if (_menuItemId.Equals(Convert.ToInt32(LandevelEnums.MenuItemId.AccountingCreditNote)))
                            bp.AcceptedQty = 1;
                        // SalesRate feeds both Rate here and SalesRate further down, so the two
                        // start equal.
                        if (xele.Attribute("SalesRate") != null)
                            bp.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                        if (xele.Attribute("PRate") != null)
                            bp.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                        // This is the same barcode validation as the match above, but without the
                        // option check. It marks the row with ManualBarcode 1 and IsUnique 0 even
                        // when the garments, footwear and SM options are all off.
                        if (bvh.ValidationForAllBarcodeTypes(bd.IsSerialNoProduct))
                        {
                            bp.ManualBarcode = 1;
                            bp.IsUnique = 0;
                        }
                        if (xele.Attribute("Barcode") != null)
                            bp.LineInfo = xele.Attribute("Barcode").Value;
                        // Barcode copies LineInfo. If the Barcode attribute is absent, it takes
                        // whatever LineInfo the constructor gave.
                        bp.Barcode = bp.LineInfo;
                        if (xele.Attribute("AddlCommissionRate") != null)
                            bp.AddlCommissionRate = Convert.ToDecimal(xele.Attribute("AddlCommissionRate").Value);
                        if (xele.Attribute("MRP") != null)
                            bp.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                        if (xele.Attribute("RatioWithVAT") != null)
                            bp.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                        if (xele.Attribute("RatioWithoutVAT") != null)
                            bp.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                        if (xele.Attribute("SalesRate") != null)
                            bp.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                        if (xele.Attribute("SDiscRate") != null)
                            bp.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                        if (xele.Attribute("MarginRate") != null)
                            bp.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                        if (xele.Attribute("ExpiryDate") != null)
                            bp.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                        if (xele.Attribute("RackId") != null)
                            bp.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);
                        if (xele.Attribute("StyleNo") != null)
                            bp.StyleNo = xele.Attribute("StyleNo").Value;
                        if (xele.Attribute("UPLUG") != null)
                            bp.UPLUG = Convert.ToInt32(xele.Attribute("UPLUG").Value);
                        // The account is read from the header at this moment. Reassigning the
                        // header's SalesAccount later does not change rows already added.
                        bp.SalesAccount = _headerData.SalesAccount;
                        _bodyDataSource.Add(bp);
                    }
                    // Totals are recomputed after either branch, then the duplicate-product rule
                    // runs on the updated body. Both run only when no exception occurred earlier.
                    UpdateSummaryData();
                    DoNotAllowDuplicateProductsInSales();
                }
            }
            catch (Exception ex)
            {
                // The dialog shows only the exception's message text.
                DataLibCustomMessageBox errorBox = new DataLibCustomMessageBox(MessageType.Error, ex.Message);
                errorBox.ShowDialog();
            }
        }
        /// <summary>
        /// Reads two levels below the root: each child of editedDataXEle, then each of its
        /// children, which are dispatched by name. Names not listed are ignored. A name that
        /// appears several times is handled each time. There is no catch here, so exceptions from
        /// any filler reach the caller and stop the remaining sections.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForAdhocPOS(XElement editedDataXEle, bool editMode)
        {

            foreach (var xEle in editedDataXEle.Elements())
            {
                foreach (var xEle1 in xEle.Elements())
                {
                    // Comparison uses the full XName string and is case-sensitive, so an element
                    // in a namespace (rendered as "{ns}Header") or with other casing matches
                    // nothing.
                    if (xEle1.Name.ToString() == "Header")
                    {
                        HeaderFillingValuesForAdhocPOS(xEle1, editMode);
                    }
                    else if (xEle1.Name.ToString() == "Products")
                    {
                        // The option chooses which body filler reads the Products section, and the
                        // summary is refreshed after either one.
                        if (LoginUserOptions.AllowBarcodesInAccountingSales)
                            BodyFillingValuesForSMBarcodesInPOS(xEle1, editMode);
                        else
                            BodyFillingValues(xEle1, editMode);
                        UpdateSummaryData();
                    }
                    else if (xEle1.Name.ToString() == "ProductBarcodes")
                    {
                        ProductBarcodesFillingValues(xEle1);
                        UpdateSummaryData();
                    }
                    else if (xEle1.Name.ToString() == "Collection")
                    {
                        // Collection and UPI sections only fill their own data, and no summary
                        // refresh follows them here.
                        CollectionValuesFillingProcessForPOS(xEle1);
                    }
                    else if (xEle1.Name.ToString() == "UPI")
                    {
                        UPIValuesFillingProcessForPOS(xEle1);
                    }
                    else if (xEle1.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(xEle1);
                    }
                    else if (xEle1.Name.ToString() == "Summary")
                    {
                        // The Summary section is read by the charges and deductions collection
                        // filler, not by a summary routine.
                        ChargesDeductionsCollectionFillingProcess(xEle1);
                    }
                    else if (xEle1.Name.ToString() == "PendingSetoff")
                    {
                        SetCreditVoucherPendingIdForPOS(xEle1);
                    }
                    else if (xEle1.Name.ToString() == "Exchange")
                    {
                        // Exchanged products have their own summary, refreshed right after they
                        // are filled.
                        ExchangeProductsDataFilling(xEle1);
                        UpdateExchangeSummaryData();
                    }
                    else if (xEle1.Name.ToString() == "Loyality")
                    {
                        LoyalityPointsFilling(xEle1);
                    }
                    else if (xEle1.Name.ToString() == "Coupons")
                    {
                        CouponsDataSourceFilling(xEle1);
                    }
                    else if (xEle1.Name.ToString() == "BillsAdjusment")
                    {
                        // Bills adjustments likewise refresh their own summary after filling.
                        BillsAdjustmentFillingValues(xEle1);
                        UpdateBillsAdjustmentsSummary();
                    }
                    else if (xEle1.Name.ToString() == "CopyVNo")
                    {
                        CopyVNoFillingValues(xEle1);
                    }
                    else if (xEle1.Name.ToString() == "GiftVoucherBarcodes")
                    {
                        GiftVoucherBarcodesFillingValues(xEle1);
                    }
                    else if (xEle1.Name.ToString() == "CreditVoucher")
                    {
                        CreditVoucherDataFillingValues(xEle1);
                    }
                    else if (xEle1.Name.ToString() == "Pendings")
                    {
                        // Pending ids are restored only when editing; when not editing, the
                        // section is skipped.
                        if (editMode)
                        {
                            FillingPendingIdForEdit(xEle1);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Applies each child of the header element in turn, so with several children the last
        /// one's values win for any field they share. BranchId, LocationId, AccountId, PriceListId
        /// and Remarks, plus TransId and Date in edit mode, are read with no null check. If one is
        /// missing, the call throws to the caller.
        /// </summary>
        private void HeaderFillingValuesForAdhocPOS(XElement headerXEle, bool editMode)
        {
            foreach (var xEle in headerXEle.Elements())
            {
                // In edit mode the stored transaction id and date are kept. In the other mode the
                // source's TransId is recorded as both the copy source and the held-against id,
                // _transId becomes 0 and the date becomes now.
                if (editMode)
                {
                    _transId = Convert.ToInt64(xEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(xEle.Attribute("Date").Value);
                    if (xEle.Attribute("AreaId") != null)
                    {
                        // In edit mode AreaId, not TransId, supplies CopyVNoTransId.
                        _headerData.CopyVNoTransId = Convert.ToInt64(xEle.Attribute("AreaId").Value);
                    }
                }
                else
                {
                    if (xEle.Attribute("TransId") != null)
                    {
                        _headerData.CopyVNoTransId = Convert.ToInt64(xEle.Attribute("TransId").Value);
                        _headerData.HoldedAgainstTransId = Convert.ToInt64(xEle.Attribute("TransId").Value);
                    }
                    _transId = 0;
                    _headerData.Date = System.DateTime.Now;
                }
                _headerData.Branch = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("BranchId").Value);
                _headerData.Location = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("LocationId").Value);
                if (xEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("BinId").Value);
                    // EditBinId takes the id of the bin just looked up.
                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }
                if (xEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = xEle.Attribute("TransactedUser").Value;
                }
                if (xEle.Attribute("ProjectId") != null)
                {
                    _headerData.Scheme = lh.GetCommonMstDataByGivenList(xEle.Attribute("ProjectId").Value, SchemesList);
                }
                _headerData.Party = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("AccountId").Value);
                // Short-circuit evaluation keeps Convert from running when the attribute is
                // absent. A value of 0 or below leaves SalesAccount as it was.
                if (xEle.Attribute("ContraAccountId") != null &&
                    Convert.ToInt64(xEle.Attribute("ContraAccountId").Value) > 0)
                {
                    _headerData.SalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ContraAccountId").Value);
                }
                if (xEle.Attribute("EdCessAccountId") != null)
                {
                    // EdCessAccountId is read twice: here to pick a barcode policy whose base id
                    // equals it, and below as CreditBill. Here Convert runs once for each policy
                    // compared, so a non-numeric value throws. If no policy matches,
                    // BarcodePolicyData is left unchanged.
                    List<BarcodePolicyMstData> bmdata = BarCodePolicyList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(xEle.Attribute("EdCessAccountId").Value))).ToList();
                    if (bmdata != null && bmdata.Count > 0)
                    {
                        _headerData.BarcodePolicyData = bmdata[0];
                    }
                }
                if (xEle.Attribute("ExecutiveId") != null)
                    _headerData.Executive = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ExecutiveId").Value);
                if (xEle.Attribute("TaxClassId") != null)
                {
                    // A TaxClassId of 0 or below leaves TaxClass unchanged.
                    if (Convert.ToInt64(xEle.Attribute("TaxClassId").Value) > 0)
                    {
                        _headerData.TaxClass = lh.GetCommonMstDataByGivenList(xEle.Attribute("TaxClassId").Value, TaxClassList);
                    }
                }
                _headerData.PriceList = lh.GetCommonMstDataByGivenList(xEle.Attribute("PriceListId").Value, PriceListList);
                if (xEle.Attribute("SHEdCessAccountId") != null)
                    _headerData.DiscStructure = lh.GetCommonMstDataByGivenList(xEle.Attribute("SHEdCessAccountId").Value, DiscStructureList);
                _headerData.Remarks = xEle.Attribute("Remarks").Value;
                if (xEle.Attribute("PSUser") != null)
                    _headerData.PSUser = xEle.Attribute("PSUser").Value;
                if (xEle.Attribute("MRVNoId") != null)
                {
                    _headerData.MrVNo = xEle.Attribute("MRVNoId").Value;
                }
                // MRVNoId also sets CardChecked through a numeric conversion: "0" gives false, any
                // other integer such as "5" gives true, and non-numeric text throws.
                if (xEle.Attribute("MRVNoId") != null)
                {
                    _summaryData.CardChecked = Convert.ToBoolean(Convert.ToInt64(xEle.Attribute("MRVNoId").Value));
                }
                if (xEle.Attribute("RefBillNo") != null)
                    _headerData.RefBillNo = xEle.Attribute("RefBillNo").Value;
                if (xEle.Attribute("RefBillDate") != null)
                    _headerData.RefBillDate = Convert.ToDateTime(xEle.Attribute("RefBillDate").Value);
                if (xEle.Attribute("LRNo") != null)
                    _headerData.LRNo = xEle.Attribute("LRNo").Value;
                if (xEle.Attribute("LRDate") != null)
                    _headerData.LRDate = Convert.ToDateTime(xEle.Attribute("LRDate").Value);
                // Broker, Waybill, Vehicle and Driver are used only for two menus. The delivery
                // challan is checked against _baseMenuItemId and also fills Address1 to Address3,
                // and the service job order is checked against _menuItemId and sets only the
                // field. For any other menu these attributes are ignored.
                if (xEle.Attribute("Broker") != null && _baseMenuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.DeliveryChallan))
                {
                    _headerData.Address1 = xEle.Attribute("Broker").Value;
                    _headerData.Broker = _headerData.Address1;
                }
                if (xEle.Attribute("Broker") != null && _menuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.ServiceJobOrder))
                {
                    _headerData.Broker = xEle.Attribute("Broker").Value;
                }
                if (xEle.Attribute("Waybill") != null && _baseMenuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.DeliveryChallan))
                {
                    _headerData.Address2 = xEle.Attribute("Waybill").Value;
                    _headerData.Waybill = _headerData.Address2;
                }
                if (xEle.Attribute("Waybill") != null && _menuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.ServiceJobOrder))
                {

                    _headerData.Waybill = xEle.Attribute("Waybill").Value;
                }
                if (xEle.Attribute("Vehicle") != null && _baseMenuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.DeliveryChallan))
                {
                    _headerData.Address3 = xEle.Attribute("Vehicle").Value;
                    _headerData.Vehicle = _headerData.Address3;
                }
                if (xEle.Attribute("Vehicle") != null && _menuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.ServiceJobOrder))
                {
                    _headerData.Vehicle = xEle.Attribute("Vehicle").Value;
                }
                if (xEle.Attribute("Driver") != null && _menuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.ServiceJobOrder))
                {
                    _headerData.Driver = xEle.Attribute("Driver").Value;
                }
                if (xEle.Attribute("Driver") != null && _baseMenuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.DeliveryChallan))
                {
                    _headerData.Driver = xEle.Attribute("Driver").Value;
                }
                if (xEle.Attribute("EdCessAccountId") != null)
                {
                    int cb = 0;
                    // A failed parse leaves cb at 0, so CreditBill becomes 0 rather than keeping
                    // its old value.
                    Int32.TryParse(xEle.Attribute("EdCessAccountId").Value, out cb);
                    _summaryData.CreditBill = cb;
                }
                if (xEle.Attribute("OrderVNoId") != null)
                {
                    // Any positive OrderVNoId, for example "12", sets Inclusive. A value of 0 or
                    // below clears it, and an absent attribute leaves it as it was.
                    if (Convert.ToInt64(xEle.Attribute("OrderVNoId").Value) > 0)
                    {
                        _summaryData.Inclusive = true;
                    }
                    else
                    {
                        _summaryData.Inclusive = false;
                    }
                }

                if (xEle.Attribute("CurrencyId") != null)
                    _headerData.Currency = lh.GetCommonMstData(xEle.Attribute("CurrencyId").Value);
                if (xEle.Attribute("ExchangeRateTypeId") != null)
                    _headerData.ExchangeRateType = lh.GetCommonMstData(xEle.Attribute("ExchangeRateTypeId").Value);
                if (xEle.Attribute("ExchangeRate") != null)
                    _headerData.ExchangeRate = Convert.ToDecimal(xEle.Attribute("ExchangeRate").Value);
                if (xEle.Attribute("AgentId") != null)
                    _headerData.Agent = lh.GetCommonMstDataByGivenList(xEle.Attribute("AgentId").Value, AgentList);
                if (xEle.Attribute("VoucherTypeId") != null)
                    _headerData.VoucherType = lh.GetCommonMstDataByGivenList(xEle.Attribute("VoucherTypeId").Value, VoucherTypeList);
                if (xEle.Attribute("DivisionId") != null)
                    _headerData.Division = lh.GetCommonMstDataByGivenList(xEle.Attribute("DivisionId").Value, DivisionList);


                if (xEle.Attribute("TransporterId") != null)
                {
                    if (Convert.ToInt64(xEle.Attribute("TransporterId").Value) > 0)
                    {
                        // For a positive id, the delivery challan (checked here against
                        // _menuItemId, unlike the base id used above) maps TransporterId to
                        // Transporter. Every other menu maps it to CashAccount.
                        if (_menuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.DeliveryChallan))
                        {
                            _headerData.Transporter = lh.GetCommonMstDataByGivenList(xEle.Attribute("TransporterId").Value, TransporterList);
                        }

                        else
                            _headerData.CashAccount = lh.GetCommonMstDataByGivenList(xEle.Attribute("TransporterId").Value, CashAccountList);
                    }
                }
                if (xEle.Attribute("BeatId") != null)
                {
                    int snn = 0;
                    // ApplyTotalBillDisc changes only when BeatId parses, so text that does not
                    // parse keeps the old value.
                    if (Int32.TryParse(xEle.Attribute("BeatId").Value, out snn))
                        _summaryData.ApplyTotalBillDisc = snn;
                }
                if (xEle.Attribute("BEDAccountId") != null)
                {
                    _headerData.ExSalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("BEDAccountId").Value);
                }
                if (xEle.Attribute("DepartmentId") != null)
                    _dayEndTransId = Convert.ToInt64(xEle.Attribute("DepartmentId").Value);

                if (xEle.Attribute("ProfitCentreId") != null)
                {
                    int srr = 0;
                    // Unlike BeatId, a failed parse here still assigns, so IsRefund becomes 0.
                    Int32.TryParse(xEle.Attribute("ProfitCentreId").Value, out srr);
                    _summaryData.IsRefund = srr;
                }
            }
        }
    }
}
