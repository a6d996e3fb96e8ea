/*
 * Turns scanned or selected items into rows of the purchase voucher grid, and spreads a bill value
 * over pending bills. Each add method treats the last element of _bodyDataSource as the entry row.
 * It first looks for an existing row that matches the scanned product, unit, barcode and any
 * optional attributes, and raises that row's quantity. If no row matches, it fills the entry row
 * from the XML attributes and calls AddNewRowToTheDataGridWithHeaderMstValues to append the next
 * entry row. Header scan fields are cleared after a scan, and margin percentages come from a
 * stored-procedure lookup when ValidationForGetMarginPercentage allows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using BrivaVio;
using MessageType = BrivaVio.MessageType;


namespace PrivoLia.HospitalManagementModel
{
   public partial class HSPMedicinesPurchaseVouchersViewModel
    {
        /// <summary>
        /// Handles one scanned RMA barcode element. When a matching row exists, its Qty goes up by
        /// one. Otherwise the entry row is filled from the element, records the barcode in its
        /// RMADataSource, and a new entry row is appended. Any exception ends in the catch at the
        /// bottom and is shown in a message box, so the caller never sees it.
        /// </summary>
        public void AddRMADatatoDataGridPV(XElement xele)
        {
            try
            {
                // The last row is the one being filled. An empty _bodyDataSource makes this index
                // -1, which raises an exception that the catch below reports.
                MedicinesPurchaseVouchersBodyData data = _bodyDataSource[_bodyDataSource.Count - 1];
                if (data != null)
                {
                    // Both start as new objects, so the Id checks further down have something to
                    // read when the element has no product or unit attribute.
                    CommonMstData product = new CommonMstData();
                    CommonMstData unit = new CommonMstData();

                    if (xele.Attribute("ProductId") != null)
                        product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if (xele.Attribute("UnitId") != null)
                        unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    // The name lookup runs after the UnitId lookup, so when an element carries
                    // both, the unit found by name is the one kept.
                    if (xele.Attribute("Unit") != null)
                        unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);

                    // When the product lookup gives an Id that is not above zero, nothing is
                    // changed and the method returns without a message.
                    if (product.Id > 0)
                    {
                        MstBaseUnitData mstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(product.Id);

                        // When no unit was resolved, the product's base unit is used, both for
                        // matching existing rows and for the new row.
                        if (unit.Id == 0)
                        {
                            unit = mstBaseUnitData.BaseUnit;
                        }

                        List<MedicinesPurchaseVouchersBodyData> list = new List<MedicinesPurchaseVouchersBodyData>();

                        // This is the strict match. Besides product, unit and barcode (compared
                        // without case), the MRP, PRate, SalesRate, expiry date (date part only),
                        // margin and sales discount must all equal the scanned values. A scan of
                        // the same barcode with another price or expiry therefore starts a new
                        // row. The ternary returns false for other products, so the rest of the
                        // condition is not evaluated for them.
                        if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments 
                            || LoginUserOptions.EnableFootwear) && bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                        {
                            list = _bodyDataSource.Where(
                                 x => x.Product.Id.Equals(product.Id)
                                        ? x.Unit.Id.Equals(unit.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                                        && x.MRP.Equals(Convert.ToDecimal(xele.Attribute("MRP").Value)) && x.PRate.Equals(Convert.ToDecimal(xele.Attribute("PRate").Value))
                                        && x.SalesRate.Equals(Convert.ToDecimal(xele.Attribute("SalesRate").Value))
                                        && x.ExpiryDate.Date.Equals(Convert.ToDateTime(xele.Attribute("ExpiryDate").Value).Date)
                                        && x.MarginPercentage.Equals(Convert.ToDecimal(xele.Attribute("MarginRate").Value))
                                        && x.SaleDiscPercentage.Equals(Convert.ToDecimal(xele.Attribute("SDiscRate").Value))
                                        && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value))
                                        && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))
                                        && (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value))
                                        && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                                        : false).ToList();
                        }
                        else
                        {
                            // This is the looser match: product, unit and case-insensitive
                            // barcode. Color, size, rack and style number take part only when the
                            // element carries them. An absent attribute matches every row.
                            list = _bodyDataSource.Where(
                              x => x.Product.Id.Equals(product.Id)
                                  ? x.Unit.Id.Equals(unit.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                                  && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value))
                                  && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))
                                  && (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value))
                                  && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                                  : false).ToList();
                        }

                        // Only the first match is updated, even if several rows match. For
                        // example, a row with Qty 3 scanned again becomes Qty 4.
                        if (list != null && list.Count > 0)
                        {
                            list[0].Qty = list[0].Qty + 1;

                            // Clearing the header serial number leaves the scan field empty for
                            // the next barcode.
                            _headerData.SerialNo = string.Empty;

                            // Under the QC pass menu, the accepted quantity rises together with
                            // Qty.
                            if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.QCPASS)))
                                list[0].AcceptedQty = list[0].AcceptedQty + 1;
                            // The margin is looked up for the matched row's product, but it is
                            // stored on the entry row.
                            if (ValidationForGetMarginPercentage(Convert.ToInt32(MenuItemId.HSPMedicinesPurchaseVoucher)))
                                data.MarginPercentage = GetMarginPercentageFromMst(list[0]);
                        }
                        else
                        {
                            // From here each optional attribute overwrites the entry row only when
                            // it is present; fields whose attributes are absent keep their current
                            // values.
                            data.Product = product;
                            if (unit.Id > 0)
                                data.Unit = unit;

                            if (xele.Attribute("ColorId") != null)
                                data.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                            if (xele.Attribute("SizeId") != null)
                                data.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                            if (xele.Attribute("BrandId") != null)
                                data.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                            if (xele.Attribute("CategoryId") != null)
                                data.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                            if (xele.Attribute("SubCategoryId") != null)
                                data.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                            if (xele.Attribute("ConsignmentNo") != null)
                                data.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                            if (xele.Attribute("PartNo2") != null)
                                data.PartNo2 = xele.Attribute("PartNo2").Value;

                            // When PQty is present, Qty is set to 1 whatever the attribute's value
                            // is.
                            if (xele.Attribute("PQty") != null)
                            {
                                data.Qty = 1;
                            }
                            if (xele.Attribute("Rate") != null)
                                data.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);
                            // Products that pass the barcode-type check for their serial-number
                            // setting are marked with ManualBarcode 1 and IsUnique 0.
                            if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                            {
                                data.ManualBarcode = 1;
                                data.IsUnique = 0;
                            }
                            if (xele.Attribute("Barcode") != null)
                                data.LineInfo = xele.Attribute("Barcode").Value;
                            if (xele.Attribute("AddlCommissionRate") != null)
                                data.AddlCommissionRate = Convert.ToDecimal(xele.Attribute("AddlCommissionRate").Value);
                            if (xele.Attribute("MRP") != null)
                            {
                                data.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                            }
                            if (xele.Attribute("RatioWithVAT") != null)
                            {
                                data.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                            }
                            if (xele.Attribute("RatioWithoutVAT") != null)
                            {
                                data.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                            }
                            if (xele.Attribute("SalesRate") != null)
                            {
                                data.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            }
                            if (xele.Attribute("ExpiryDate") != null)
                            {
                                data.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                            }
                            if (xele.Attribute("RackId") != null)
                                data.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);
                            if (xele.Attribute("StyleNo") != null)
                                data.StyleNo = xele.Attribute("StyleNo").Value;

                            // The scanned barcode is kept as an RMAData serial number in the row's
                            // RMADataSource collection.
                            RMAData rmdata = new RMAData();
                            rmdata.SerialNo = xele.Attribute("Barcode").Value;
                            data.RMADataSource.Add(rmdata);

                            if (ValidationForGetMarginPercentage(Convert.ToInt32(MenuItemId.HSPMedicinesPurchaseVoucher)))
                                data.MarginPercentage = GetMarginPercentageFromMst(data);

                            // Appending the new entry row comes after all fields are set, so the
                            // completed row stays in place above the fresh one.
                            AddNewRowToTheDataGridWithHeaderMstValues();
                            _headerData.SerialNo = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Fields assigned before the exception keep their values, so the entry row can be
                // left partly filled when the message box appears.
                DataLibCustomMessageBox errMsg = new DataLibCustomMessageBox(
                      MessageType.Information, "Unable to add the scanned product: " + ex.Message);
                errMsg.ShowDialog();
            }
        }

        /// <summary>
        /// Handles one scanned barcode element. The expiry check runs first. For an existing match,
        /// a stock check decides whether its quantity may grow. With editMode, the matched row's
        /// PendingRaisedQty counts as extra available stock. Otherwise the entry row is filled and
        /// a new entry row is appended.
        /// </summary>
        public void AddSMMBarcodeDatatoDataGrid(XElement xele, bool editMode)
        {
            try
            {
                // As in the RMA path, the last row is the entry row, and an empty source ends in
                // the catch.
                MedicinesPurchaseVouchersBodyData data = _bodyDataSource[_bodyDataSource.Count - 1];
                if (data != null)
                {

                    // The scan is refused with a message when DoNotAllowExpiryStockForSMProducts
                    // returns false.
                    if (DoNotAllowExpiryStockForSMProducts(xele))
                    {

                        CommonMstData mainData = new CommonMstData();
                        CommonMstData unitData = new CommonMstData();
                        decimal availablesqty = 0;

                        // The barcode is written to the entry row before any matching. The entry
                        // row's LineInfo therefore changes even when an existing row is the one
                        // incremented.
                        if (xele.Attribute("Barcode") != null)
                            data.LineInfo = xele.Attribute("Barcode").Value;

                        if (xele.Attribute("ProductId") != null)
                            mainData = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                        if (xele.Attribute("UnitId") != null)
                            unitData = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                        if (xele.Attribute("Unit") != null)
                            unitData = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);

                        // Available stock comes from the Qty attribute when present. Otherwise it
                        // is the balance for the header's branch, location and storage bin.
                        if (xele.Attribute("Qty") != null)
                            availablesqty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                        else
                            availablesqty = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, mainData);

                        decimal schemeQty = 0;
                        decimal schemeDisc = 0;
                        if (xele.Attribute("SchemeQty") != null)
                            schemeQty = Convert.ToDecimal(xele.Attribute("SchemeQty").Value);

                        if (xele.Attribute("SchemeDiscRate") != null)
                            schemeDisc = Convert.ToDecimal(xele.Attribute("SchemeDiscRate").Value);

                        // The sales rate and conversion rate decide which matching rule runs
                        // below. When neither is above zero, the list stays empty and every scan
                        // fills a new row.
                        decimal salesRate = 0;

                        if (xele.Attribute("SalesRate") != null)
                            salesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);

                        decimal conversionRate = 0;

                        if (xele.Attribute("ConversionRate") != null)
                            conversionRate = Convert.ToDecimal(xele.Attribute("ConversionRate").Value);

                        if (mainData != null && mainData.Id > 0)
                        {
                            MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(mainData.Id);

                            // A unit that did not resolve falls back to the product's base unit.
                            // The matching below, though, compares against the UnitId attribute
                            // text.
                            if (unitData.Id == 0)
                                unitData = mstBaseUnitData.BaseUnit;

                            List<MedicinesPurchaseVouchersBodyData> list = new List<MedicinesPurchaseVouchersBodyData>();

                            // This match uses product, the UnitId attribute text, and the barcode
                            // without case. Color, size and style number take part only when
                            // present.
                            if (salesRate > 0)
                            {
                                list = _bodyDataSource.Where(
                                    x => x.Product.Id.Equals(mainData.Id)
                                    && x.Unit.Id.ToString().Equals(xele.Attribute("UnitId").Value)
                                    && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                                    && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value))
                                    && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))
                                    && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                                       ).ToList();
                            }
                            else if (conversionRate > 0)
                            {
                                // This match also requires the row's Rate, turned into text, to
                                // equal the ConversionRate attribute text. For example, a Rate of
                                // 12.50m matches "12.50" but not "12.5".
                                list = _bodyDataSource.Where(
                                    x => x.Product.Id.Equals(mainData.Id)
                                    && x.Unit.Id.ToString().Equals(xele.Attribute("UnitId").Value)
                                    && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                                    && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value))
                                    && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))
                                    && x.Rate.ToString().Equals(xele.Attribute("ConversionRate").Value.ToString())
                                    && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                                       ).ToList();
                            }

                            // This is the increment the stock check tests against. The conversion
                            // path below adds the element's ConversionQty instead.
                            decimal qtyToBeIncreased = 1;

                            if (list != null && list.Count > 0)
                            {
                                // In edit mode, the quantity already raised on this row is added
                                // to availability, so the quantity being edited is not counted
                                // against stock.
                                if (editMode)
                                    availablesqty = availablesqty + list[0].PendingRaisedQty;

                                // The limit applies only when DoNotAllowNegativeStock is set and
                                // the product's barcode type is neither Both nor SerialNo. For
                                // example, with Qty 5 and availability 5, 5 + 1 > 5, so the scan
                                // is refused.
                                if (!mstBaseUnitData.IsSerialNoProduct.Equals((long)BarcodeTypeId.Both)
                                        && !mstBaseUnitData.IsSerialNoProduct.Equals((long)BarcodeTypeId.SerialNo)
                                        && (list[0].Qty + qtyToBeIncreased) > availablesqty
                                        && LoginUserOptions.DoNotAllowNegativeStock)
                                {
                                    DataLibCustomMessageBox msgData = new DataLibCustomMessageBox(
                                            MessageType.Information, "Already scanned or Qty exceeded.");
                                    msgData.ShowDialog();
                                }
                                else
                                {
                                    // Qty is recomputed from ConversionQty times CF. For example,
                                    // ConversionQty 2 becomes 3, and with CF 10, Qty becomes 30.
                                    // The entry row's Disc is added on, and Rate is copied only
                                    // while the matched row's Rate is zero.
                                    if (salesRate > 0)
                                    {
                                        list[0].ConversionQty = list[0].ConversionQty + 1;
                                        list[0].Qty = list[0].ConversionQty * list[0].CF;
                                        list[0].Disc = list[0].Disc + data.Disc;
                                        if (list[0].Rate.Equals(0)) list[0].Rate = data.Rate;
                                    }
                                    else if (conversionRate > 0)
                                    {
                                        // This path adds the element's ConversionQty instead of
                                        // one, then recomputes Qty the same way.
                                        list[0].ConversionQty = list[0].ConversionQty + Convert.ToDecimal(xele.Attribute("ConversionQty").Value);
                                        list[0].Qty = list[0].ConversionQty * list[0].CF;
                                        list[0].Disc = list[0].Disc + data.Disc;
                                        if (list[0].Rate.Equals(0)) list[0].Rate = data.Rate;
                                    }

                                    // Clearing the header product leaves the scan field empty for
                                    // the next scan.
                                    _headerData.MProduct = null;
                                }
                            }
                            else
                            {
                                // ConsignmentNo, BrandId, CategoryId, SubCategoryId, PartNo2 and
                                // UnitId are read without a presence check. An element lacking one
                                // ends in the catch with the entry row partly filled.
                                data.Product = mainData;
                                data.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                                data.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                                data.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                                data.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);

                                if (xele.Attribute("TypeId") != null)
                                    data.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                                if (xele.Attribute("SubTypeId") != null)
                                    data.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);

                                if (xele.Attribute("StyleId") != null)
                                    data.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                                if (xele.Attribute("VariantId") != null)
                                    data.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);

                                data.PartNo2 = xele.Attribute("PartNo2").Value;

                                if (xele.Attribute("MRP") != null)
                                {
                                    data.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                                }
                                if (xele.Attribute("SDiscRate") != null)
                                {
                                    data.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                                }
                                // The unit comes from the UnitId attribute, not from the unitData
                                // resolved above.
                                data.Unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                                if (xele.Attribute("Barcode") != null)
                                {
                                    data.LineInfo = xele.Attribute("Barcode").Value;
                                }
                                // Qty is taken straight from the element here; it is not raised by
                                // one as in the match branch.
                                if (xele.Attribute("Qty") != null)
                                    data.Qty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                                if (xele.Attribute("AvailableQty") != null)
                                    data.AvailableQty = Convert.ToDecimal(xele.Attribute("AvailableQty").Value);
                                if (xele.Attribute("ColorId") != null)
                                    data.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                                if (xele.Attribute("SizeId") != null)
                                    data.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                                if (xele.Attribute("RackId") != null)
                                    data.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);

                                // A sales rate sets both SalesRate and Rate, sets ConversionRate
                                // to CF times Rate, and sets ConversionQty to 1. For example, CF
                                // 10 and rate 4 give a ConversionRate of 40.
                                if (xele.Attribute("SalesRate") != null)
                                {
                                    data.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                    data.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                    data.ConversionRate = data.CF * data.Rate;
                                    data.ConversionQty = 1;
                                }
                                // Because this runs after the sales-rate block, a ConversionQty
                                // attribute replaces the 1 set there.
                                if (xele.Attribute("ConversionQty") != null)
                                {
                                    data.ConversionQty = Convert.ToDecimal(xele.Attribute("ConversionQty").Value);
                                }
                                // Because this runs later, a ConversionRate attribute replaces
                                // SalesRate, Rate and ConversionRate set from SalesRate.
                                if (xele.Attribute("ConversionRate") != null)
                                {
                                    data.SalesRate = Convert.ToDecimal(xele.Attribute("ConversionRate").Value);
                                    data.Rate = Convert.ToDecimal(xele.Attribute("ConversionRate").Value);
                                    data.ConversionRate = data.CF * data.Rate;
                                }
                                if (xele.Attribute("MarginRate") != null)
                                {
                                    data.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                                }
                                if (xele.Attribute("ExpiryDate") != null)
                                {
                                    // The display string is refreshed from the new date right
                                    // after it is set, so both stay in step.
                                    data.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                    data.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                                }
                                if (xele.Attribute("StyleNo") != null)
                                    data.StyleNo = xele.Attribute("StyleNo").Value;

                                // A new entry row is appended only after all fields are set, and
                                // the header product is cleared for the next scan.
                                AddNewRowToTheDataGridWithHeaderMstValues();
                                _headerData.MProduct = null;
                            }
                        }
                    }
                    else
                    {
                        DataLibCustomMessageBox msgData = new DataLibCustomMessageBox(
                              MessageType.Information, "Expired products should not be allowed.");
                        msgData.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                DataLibCustomMessageBox errMsg = new DataLibCustomMessageBox(
                      MessageType.Information, "Unable to add the scanned product: " + ex.Message);
                errMsg.ShowDialog();
            }
        }

        /// <summary>
        /// Returns true when the scan may go on. The check runs only when
        /// DoNotAllowExpiryStockForSales is set, and serial-number products skip it. Dates are
        /// compared by date part against the server date. Expiry yesterday gives false, and expiry
        /// today gives true.
        /// </summary>
        private bool DoNotAllowExpiryStockForSMProducts(XElement xEle)
        {
            bool result = true;
            if (LoginUserOptions.DoNotAllowExpiryStockForSales)
            {
                // With the option set, the element must carry ExpiryDate and ProductId. A missing
                // one raises an exception that the calling method's catch reports.
                DateTime expiryDate = Convert.ToDateTime(xEle.Attribute("ExpiryDate").Value);
                DateTime serverdate = lh.GetServerDate();
                MstBaseUnitData _mstBaseUnitDataForSerialProductValidation = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(Convert.ToInt64(xEle.Attribute("ProductId").Value));
                if (!_mstBaseUnitDataForSerialProductValidation.IsSerialNoProduct.Equals((long)BarcodeTypeId.SerialNo))
                {
                    if (expiryDate.Date < serverdate.Date)
                    {
                        result = false;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Returns true only when the form's menu item equals the given id and both EnableSM and
        /// AdditionalMarginCalculationPerSalesRate are on.
        /// </summary>
        public bool ValidationForGetMarginPercentage(int menuItemId)
        {
            if ((fmdata.MenuItemId.Equals(menuItemId) || fmdata.MenuItemId.Equals(menuItemId)) && LoginUserOptions.EnableSM &&
                                                    LoginUserOptions.AdditionalMarginCalculationPerSalesRate)
                return true;
            else return false;
        }
        /// <summary>
        /// Sends a Data element holding a ProductData element with the product Id to the margin
        /// stored procedure, and parses the result. An empty result or text that is not a number
        /// gives 0, because TryParse leaves 0 on failure.
        /// </summary>
        public decimal GetMarginPercentageFromMst(MedicinesPurchaseVouchersBodyData data)
        {
            decimal marginPercentage = 0;
            XElement xmlData = new XElement("Data",
                                    new XElement("ProductData",
                                        new XAttribute("ProductId", data.Product.Id)
                                        ));
            string returnResult = dch.GetResultFromDataBase(SPName.SPL_MstProductsNonDeletedGetMarginPercentageByProductId.ToString(), xmlData, TransType.MarginPercentageGet.ToString());
            if (!string.IsNullOrEmpty(returnResult))
            {
                decimal.TryParse(returnResult, out marginPercentage);
            }
            return marginPercentage;
        }
        /// <summary>
        /// Adds the product chosen in the header, matching existing rows by product and base unit
        /// only. A match gets Qty + 1 and a refreshed ReturnBalance. Otherwise the entry row is
        /// filled with Qty 1 and a new entry row is appended. The header product is cleared in
        /// every case.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_headerData.Product.Id);


            List<MedicinesPurchaseVouchersBodyData> bodyObject
                = _bodyDataSource.Where(x => x.Product.Id.Equals(_headerData.Product.Id)
                                             && x.Unit.Id.Equals(mstBaseUnitData.BaseUnit.Id)).ToList();
            if (bodyObject != null && bodyObject.Count > 0)
            {
                bodyObject[0].Qty = bodyObject[0].Qty + 1;
                // When the chosen storage bin is the bin being edited, the row's PendingRaisedQty
                // is added to the stock balance.
                if (_headerData.StorageBin.Id == _headerData.EditBinId)
                    bodyObject[0].ReturnBalance = bodyObject[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, bodyObject[0].Product) + bodyObject[0].PendingRaisedQty;
                else
                    bodyObject[0].ReturnBalance = bodyObject[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, bodyObject[0].Product);
            }
            else
            {
                MedicinesPurchaseVouchersBodyData data = _bodyDataSource[_bodyDataSource.Count - 1];
                // The entry row is filled only when its Product is not null. The product is then
                // fetched again by the header's Id.
                if (data.Product != null)
                {
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.Product.Id.ToString());
                    data.Qty = 1;
                    data.ReturnBalance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);

                    AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }
            _headerData.Product = null;
        }

        /// <summary>
        /// Allocates billValue to the pending bills in collection order, each capped by its
        /// Balance. For example, 150 over balances 100, 80 and 50 gives adjustments of 100, 50 and
        /// 0.
        /// </summary>
        public void GetAutoBillSAdjustmentDataSource(decimal billValue)
        {
            foreach (var adjustObj in _billsAdjustmentsDataSource)
            {
                if (billValue > 0)
                {
                    decimal bal = adjustObj.Balance;

                    // The whole balance is taken, and the remainder moves on to the next bill.
                    if (billValue > bal)
                    {
                        billValue = billValue - bal;
                        adjustObj.Adjustments = bal;
                    }
                    else
                    {
                        // Both arms leave billValue at zero after the subtraction below, so every
                        // later bill falls into the reset branch.
                        if (billValue == bal)
                        {
                            adjustObj.Adjustments = bal;
                        }
                        else
                        {
                            adjustObj.Adjustments = billValue;
                        }
                        billValue = billValue - adjustObj.Adjustments;
                    }
                }
                else
                {
                    // Once the value is used up, or if it was zero or negative to begin with, the
                    // remaining bills have any earlier adjustment reset to 0.
                    adjustObj.Adjustments = 0;
                }
            }
        }

        /// <summary>
        /// Builds one pending bill from an element. PendingId, Date, VoucherNo, AgainstTransId,
        /// PendingRaised and PendingBalance are read without a presence check. Date stays as text.
        /// </summary>
        public BillsAdjustmentsData GetBillsAdjustmentsData(XElement xele)
        {
            BillsAdjustmentsData data = new BillsAdjustmentsData(new BillsAdjustmentsViewModel())
            {
                PendingId = Convert.ToInt64(xele.Attribute("PendingId").Value),
                Date = xele.Attribute("Date").Value,
                VoucherNo = xele.Attribute("VoucherNo").Value
            };

            if (xele.Attribute("RefBillNo") != null)
            data.RefBillNo = xele.Attribute("RefBillNo").Value;

            if (xele.Attribute("RefBillDate") != null)
            data.RefBillDate = xele.Attribute("RefBillDate").Value;

                data.AgainstTransId = Convert.ToInt64(xele.Attribute("AgainstTransId").Value);
            data.PendingRaised = Convert.ToDecimal(xele.Attribute("PendingRaised").Value);
            // PendingBalance becomes Balance, which is the cap GetAutoBillSAdjustmentDataSource
            // applies to each bill's adjustment.
            data.Balance = Convert.ToDecimal(xele.Attribute("PendingBalance").Value);

            return data;
        }
    }
}
