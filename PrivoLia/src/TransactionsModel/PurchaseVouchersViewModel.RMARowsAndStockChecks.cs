/*
 * Handles the grid side of a purchase voucher: scanned RMA or barcode data and header product
 * picks become body rows, and repeat scans add to an existing row's quantity. It also validates
 * stock, flags duplicate products, spreads a bill value across pending bills, sets quantity-based
 * charges and builds the stock-transfer header XML. Most methods share `_bodyDataSource`, whose
 * last row is the open entry row that gets filled and then replaced by
 * `AddNewRowToTheDataGridWithHeaderMstValues`. Header, footer, charges and bill-adjustment state
 * comes from `_headerData`, `_footerData`, `_chargesDeductionDataSource` and
 * `_billsAdjustmentsDataSource`.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel
    {
        /// <summary>
        /// Resolves the scanned product and unit from the XML attributes, then looks for a grid row
        /// that already holds the same scan. On a match that row gains one unit. Otherwise the
        /// entry row is filled from the attributes and a new entry row is appended.
        /// </summary>
        public void AddRMADatatoDataGridPV(XElement xele)
        {
            try
            {
                // The last grid row is the empty entry row; a new scan fills it, while a repeat
                // scan only bumps the quantity of the matching row. An empty grid throws here, and
                // the catch below reports it.
                PurchaseVouchersBodyData data = _bodyDataSource[_bodyDataSource.Count - 1];
                // A null last row means nothing is added and no message is shown.
                if (data != null)
                {
                    CommonMstData product = new CommonMstData();
                    CommonMstData unit = new CommonMstData();

                    // Without a ProductId the product stays a fresh instance, and the Id check
                    // below decides whether the scan is used at all.
                    if (xele.Attribute("ProductId") != null)
                        product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);

                    if (xele.Attribute("UnitId") != null)
                        unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);

                    // The name lookup runs after the UnitId lookup, so when both attributes are
                    // present the Unit name wins.
                    if (xele.Attribute("Unit") != null)
                        unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);

                    // A product that did not resolve to a positive Id leaves the grid unchanged,
                    // with no message.
                    if (product.Id > 0)
                    {
                        MstBaseUnitData mstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(product.Id);
                        // When neither unit attribute resolved a unit, the product's base unit is
                        // used, so matching and the new row always compare against a real unit.
                        if (unit.Id == 0)
                        {
                            unit = mstBaseUnitData.BaseUnit;
                        }
                        List<PurchaseVouchersBodyData> list = new List<PurchaseVouchersBodyData>();

                        // With any of EnableSM, EnableGarments or EnableFootwear on and the
                        // barcode-type check passing, a repeat must also match prices, rates,
                        // expiry and margin. The same barcode at a different MRP therefore becomes
                        // a separate row.
                        if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments ||
                            LoginUserOptions.EnableFootwear) &&
                            bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                        {
                            // These comparisons read Barcode, MRP, rates, ExpiryDate, MarginRate
                            // and SDiscRate without null checks, so a scan missing any of them
                            // throws, is swallowed, and no row is added. A missing ColorId,
                            // SizeId, RackId or StyleNo matches any row.
                            list = _bodyDataSource.Where(x =>
                                x.Product.Id.Equals(product.Id) &&
                                x.Unit.Id.Equals(unit.Id) &&
                                x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) &&
                                x.MRP.Equals(Convert.ToDecimal(xele.Attribute("MRP").Value)) &&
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
                            // The plain match needs only product, unit and a case-insensitive
                            // barcode, plus any colour, size, rack or style that the scan carries.
                            // Barcode is read without a null check here too.
                            list = _bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) &&
                            x.Unit.Id.Equals(unit.Id) &&
                            x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) &&
                            (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) &&
                            (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) &&
                            (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) &&
                            (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))).ToList();
                        }
                        if (list != null && list.Count > 0)
                        {
                            // Only the first matching row is incremented, even if several rows
                            // match.
                            list[0].Qty = list[0].Qty + 1;
                            // Clearing the header SerialNo leaves the serial field empty for the
                            // next scan.
                            _headerData.SerialNo = string.Empty;

                            // On the purchase order screen the accepted quantity rises with the
                            // ordered quantity, so each repeat scan counts as accepted.
                            if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.PurchaseOrder)))
                                list[0].AcceptedQty = list[0].AcceptedQty + 1;
                            // The margin is looked up from the matched row's product and stored on
                            // the entry row.
                            if (ValidationForGetMarginPercentage(Convert.ToInt32(MenuItemId.PurchaseVouchers)))
                                data.MarginPercentage = GetMarginPercentageFromMst(list[0]);
                        }
                        else
                        {

                            // No existing row matched, so the scan fills the open entry row.
                            data.Product = product;

                            // An unresolved unit leaves the entry row's current unit in place.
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
                            // The PQty attribute only has to be present: the quantity is always
                            // set to one, whatever value it holds.
                            if (xele.Attribute("PQty") != null)
                            {
                                data.Qty = decimal.One;
                            }
                            if (xele.Attribute("Rate") != null)
                                data.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);

                            // Products that pass the barcode-type check are marked with
                            // ManualBarcode 1 and IsUnique 0. `DoNotAllowNegativeStockValidation`
                            // later reads IsUnique to choose its per-serial path.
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
                            if (xele.Attribute("SDiscRate") != null)
                            {
                                data.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                            }
                            if (xele.Attribute("ExpiryDate") != null)
                            {
                                data.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                            }
                            if (xele.Attribute("RackId") != null)
                                data.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);
                            if (xele.Attribute("StyleNo") != null)
                                data.StyleNo = xele.Attribute("StyleNo").Value;

                            // The scanned barcode is also kept as an RMA serial entry on the row.
                            // A scan without a Barcode attribute throws here and is reported by
                            // the catch.
                            RMAData rmaData = new RMAData();
                            rmaData.SerialNo = xele.Attribute("Barcode").Value;

                            data.RMADataSource.Add(rmaData);

                            if (ValidationForGetMarginPercentage(Convert.ToInt32(MenuItemId.PurchaseVouchers)))
                                data.MarginPercentage = GetMarginPercentageFromMst(data);

                            // Called only after every field is set, so the filled row is complete
                            // before a fresh empty entry row is appended after it.
                            AddNewRowToTheDataGridWithHeaderMstValues();

                            _headerData.SerialNo = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure above, including a missing attribute or a bad number or date, ends
                // here with the exception text. Fields assigned before the failure stay on the
                // entry row.
                BrivaVio.DataLibCustomMessageBox messageBox = new BrivaVio.DataLibCustomMessageBox(BrivaVio.MessageType.Information, "Unable to add the scanned product: " + ex.Message);
                messageBox.ShowDialog();
            }
        }

        /// <summary>
        /// Returns true only when the form's MenuItemId equals the given id and both EnableSM and
        /// AdditionalMarginCalculationPerSalesRate are on.
        /// </summary>
        public bool ValidationForGetMarginPercentage(int menuItemId)
        {
            if ((fmdata.MenuItemId.Equals(menuItemId) || fmdata.MenuItemId.Equals(menuItemId))
                && LoginUserOptions.EnableSM && LoginUserOptions.AdditionalMarginCalculationPerSalesRate)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends the row's product id to the GetMarginPercentageFromMst procedure and parses the
        /// single result as a decimal. An empty or unparseable result gives 0, since TryParse sets
        /// its output to zero on failure. For example, a result of "12.5" returns 12.5. A row
        /// without a Product throws before the query runs.
        /// </summary>
        public decimal GetMarginPercentageFromMst(PurchaseVouchersBodyData data)
        {
            decimal mrgPercent = new decimal();
            // The request has the shape Data, then ProductData carrying a ProductId attribute.
            XElement xeleParam = new XElement("Data",
                                        new XElement("ProductData",
                                        new XAttribute("ProductId", data.Product.Id)));
            string qResult = dch.GetResultFromDataBase(SPName.GetMarginPercentageFromMst.ToString(), xeleParam, TransType.Select.ToString());
            if (!string.IsNullOrEmpty(qResult))
            {
                decimal.TryParse(qResult, out mrgPercent);
            }
            return mrgPercent;
        }

        /// <summary>
        /// Adds the product picked in the header, matching existing rows on product and base unit
        /// only. A match gains one unit and has its return balance refreshed. Otherwise the entry
        /// row is filled and a new one appended. `_headerData.Product` must be set on entry,
        /// because it is read before any check.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_headerData.Product.Id);
            List<PurchaseVouchersBodyData> list = _bodyDataSource.Where(x => x.Product.Id.Equals(_headerData.Product.Id) && x.Unit.Id.Equals(mstBaseUnitData.BaseUnit.Id)).ToList();
            if (list != null && list.Count > 0)
            {
                list[0].Qty = list[0].Qty + 1;

                // When the selected storage bin equals EditBinId, the row's PendingRaisedQty is
                // added to the stock balance from branch, location and bin. For any other bin, the
                // stock balance is used as it is.
                if (_headerData.StorageBin.Id == _headerData.EditBinId)
                    list[0].ReturnBalance = list[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, list[0].Product) + list[0].PendingRaisedQty;
                else
                    list[0].ReturnBalance = list[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, list[0].Product);
            }
            else
            {
                PurchaseVouchersBodyData data = _bodyDataSource[_bodyDataSource.Count - 1];
                // The entry row is filled only if it already holds a Product instance. The product
                // is then reloaded from the database by the header's product id.
                if (data.Product != null)
                {
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.Product.Id.ToString());
                    data.Qty = decimal.One;
                    data.ReturnBalance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);

                    AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }
            // Cleared on both paths, so the next header selection starts empty.
            _headerData.Product = null;
        }

        /// <summary>
        /// Spreads billValue over the pending bills in list order, filling each bill's balance
        /// before moving to the next. Example: billValue 150 with balances 100, 80 and 50 gives
        /// adjustments 100, 50 and 0. A billValue of zero or less sets every adjustment to 0.
        /// </summary>
        public void GetAutoBillSAdjustmentDataSource(decimal billValue)
        {
            foreach (BillsAdjustmentsData data in _billsAdjustmentsDataSource)
            {
                if (billValue > 0)
                {
                    decimal bal = data.Balance;
                    if (billValue > bal)
                    {
                        // The bill takes its whole balance and the remainder carries on to the
                        // next bill.
                        billValue -= bal;
                        data.Adjustments = bal;
                    }
                    else
                    {
                        if (billValue == bal)
                        {
                            data.Adjustments = bal;
                        }
                        else
                        {
                            data.Adjustments = billValue;
                        }
                        // Here billValue ends at zero, so every later bill falls into the else
                        // branch and gets 0.
                        billValue -= data.Adjustments;
                    }
                }
                else
                {
                    data.Adjustments = 0;
                }
            }
        }
        /// <summary>
        /// Builds one pending-bill row from an XML element. PendingId, Date, VoucherNo,
        /// AgainstTransId, PendingRaised and PendingBalance must be present, or reading Value
        /// throws. RefBillNo and RefBillDate are optional.
        /// </summary>
        public BillsAdjustmentsData GetBillsAdjustmentsData(XElement xele)
        {
            BillsAdjustmentsData data = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            data.PendingId = Convert.ToInt64(xele.Attribute("PendingId").Value);
            data.Date = xele.Attribute("Date").Value;
            data.VoucherNo = xele.Attribute("VoucherNo").Value;
            if (xele.Attribute("RefBillNo") != null)
                data.RefBillNo = xele.Attribute("RefBillNo").Value;
            if (xele.Attribute("RefBillDate") != null)
                data.RefBillDate = xele.Attribute("RefBillDate").Value;
            data.AgainstTransId = Convert.ToInt64(xele.Attribute("AgainstTransId").Value);
            data.PendingRaised = Convert.ToDecimal(xele.Attribute("PendingRaised").Value);
            // The PendingBalance attribute becomes Balance, which
            // `GetAutoBillSAdjustmentDataSource` allocates against.
            data.Balance = Convert.ToDecimal(xele.Attribute("PendingBalance").Value);
            return data;
        }
        /// <summary>
        /// Returns the products whose stock would go short under this voucher, listing name and
        /// description. The list is empty when neither EnableNegativeStockWarnings nor
        /// DoNotAllowNegativeStock is on. The last grid row, the open entry row, is never checked.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            List<NegativeBalancesData> ltNgBalData = new List<NegativeBalancesData>();
            if (LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock)
            {
                int rNo = 0;
                foreach (PurchaseVouchersBodyData data in _bodyDataSource)
                {
                    rNo = rNo + 1;

                    // rNo counts from 1, so the last row has rNo equal to Count and is skipped.
                    if (rNo < _bodyDataSource.Count)
                    {
                        // Rows of the Return pending type are not checked.
                        if (!data.PendingTypeId.Equals(Convert.ToInt32(PendingType.Return)))
                        {

                            // For RMA with row-wise barcodes on a unique serial row, each serial
                            // number is checked on its own. Its barcode stock plus the RMA
                            // quantity must reach at least one.
                            if (LoginUserOptions.EnableRMA &&
                               (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode) &&
                               bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct) &&
                               data.IsUnique.Equals(1))
                            {
                                foreach (RMAData i in data.RMADataSource)
                                {
                                    decimal barcodeAvlQty = GetBarcodeAvlQty(data, i.SerialNo);
                                    decimal rmaQty = GetRMAQty(data.IsUnique, data.Qty, data.Product);

                                    if (data.IsUnique.Equals(1))
                                    {
                                        if ((barcodeAvlQty + rmaQty) < 1)
                                        {
                                            // A product is listed at most once on this path,
                                            // however many of its serials fall short.
                                            if (ltNgBalData != null && ltNgBalData.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                                            {
                                                NegativeBalancesData data1 = new NegativeBalancesData();
                                                data1.Product = data.Product.Name;
                                                data1.Description = data.Product.Description;
                                                ltNgBalData.Add(data1);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if ((barcodeAvlQty + rmaQty) < data.Qty)
                                        {
                                            if (ltNgBalData != null && ltNgBalData.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                                            {
                                                NegativeBalancesData data1 = new NegativeBalancesData();
                                                data1.Product = data.Product.Name;
                                                data1.Description = data.Product.Description;
                                                ltNgBalData.Add(data1);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Stock for the row's product in the header's branch, location and
                                // storage bin.
                                decimal bal = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                                decimal prevVouchersQty = 0;
                                decimal currVoucherQty = 0;
                                // On an RMA serial row only that row's own quantities count.
                                // Otherwise quantities are summed over every row of the product.
                                // For example, two rows of product X with 3 and 4 give a
                                // currVoucherQty of 7.
                                if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                                {
                                    currVoucherQty = data.Qty;
                                    prevVouchersQty = data.PendingRaisedQty;
                                }
                                else
                                {
                                    currVoucherQty = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.Qty);
                                    prevVouchersQty = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.PendingRaisedQty);
                                }
                                data.ReturnBalance = bal;
                                // When editing in the same bin, quantity already raised by earlier
                                // vouchers is added back to both the shown return balance and the
                                // balance being tested.
                                if (_headerData.StorageBin != null
                                    && _headerData.StorageBin.Id == _headerData.EditBinId)
                                {
                                    data.ReturnBalance = data.ReturnBalance + data.PendingRaisedQty;
                                    bal += prevVouchersQty;
                                }
                                // The first test compares the balance with this row alone and adds
                                // an entry without checking for one already listed. The second
                                // test uses the product total and lists it only once. Example:
                                // with bal 5 and rows of 3 and 4, row one passes the first test
                                // but 5 < 7 lists the product, and row two is then skipped as
                                // already listed. Non-inventory rows are never listed.
                                if (!data.IsNonInventory && ((bal < 0) || (bal < data.Qty)))
                                {
                                    NegativeBalancesData data1 = new NegativeBalancesData();
                                    data1.Product = data.Product.Name;
                                    data1.Description = data.Product.Description;
                                    ltNgBalData.Add(data1);
                                }
                                else if (!data.IsNonInventory && ((bal < 0) || (bal < currVoucherQty)))
                                {
                                    if (ltNgBalData != null && ltNgBalData.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                                    {
                                        NegativeBalancesData data1 = new NegativeBalancesData();
                                        data1.Product = data.Product.Name;
                                        data1.Description = data.Product.Description;
                                        ltNgBalData.Add(data1);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return ltNgBalData;
        }
        /// <summary>
        /// Returns false when any product occurs in more than one row, marking each later
        /// occurrence with "*" and a tooltip naming the first occurrence's row. Example: rows A, B,
        /// A leave row 3 with the tooltip "This Product already given in rowNo 1". With
        /// DoNotAllowDuplicateProductInPurchase off it returns true and leaves the labels
        /// untouched.
        /// </summary>
        public bool DoNotAllowDuplicateProducts()
        {
            bool isAllowDuplicateProducts = true;
            if (LoginUserOptions.DoNotAllowDuplicateProductInPurchase)
            {
                int rNo = 0;
                foreach (PurchaseVouchersBodyData data in _bodyDataSource)
                {
                    rNo++;
                    // Row numbers are rebuilt on every call from the current order. The first
                    // occurrence is always numbered before any later row needs its RNo.
                    data.RNo = rNo;
                    List<PurchaseVouchersBodyData> dpData = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).ToList();
                    if (dpData != null && dpData.Count() > 1)
                    {
                        for (int i = 0; i < dpData.Count(); i++)
                        {
                            // The first occurrence of a product is never marked, even when later
                            // rows duplicate it.
                            if (i == 0)
                            {
                                dpData[i].ErrorLabel = string.Empty;
                                dpData[i].ToolTip = string.Empty;
                            }
                            else
                            {
                                dpData[i].ErrorLabel = "*";
                                dpData[i].ToolTip = "This Product already given in rowNo " + dpData[0].RNo;
                            }
                        }
                        isAllowDuplicateProducts = false;
                    }
                    else
                    {
                        // Rows whose product is now unique lose any marker left by an earlier
                        // call.
                        data.ErrorLabel = string.Empty;
                        data.ToolTip = string.Empty;
                    }
                }
            }
            return isAllowDuplicateProducts;
        }

        /// <summary>
        /// Copies the footer total quantity and the header COTQ into every charge row. When COTQ is
        /// non-zero, a positive Percentage sets Charges to TotalQty times Percentage over 100.
        /// Example: 200 units at 2.5 gives charges of 5.
        /// </summary>
        public void SetChargesValueBasedOnTotalQty()
        {
            try
            {
                foreach (ChargesDeductionData data in _chargesDeductionDataSource)
                {
                    data.TotalQty = _footerData.Qty;
                    data.COTQ = _headerData.COTQ;
                    if (_headerData.COTQ != 0)
                    {
                        // Rows with a zero or negative percentage keep their existing Charges.
                        if (data.Percentage > 0)
                            data.Charges = data.TotalQty * (data.Percentage / 100);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Builds the Header/HeaderData XML for a stock transfer to branch raised from this
        /// purchase voucher. Several generic slots carry other values. DepartmentId holds the
        /// destination location and ProjectId the purchase voucher's TransId. BeatId holds IsBSD
        /// converted to an integer, RouteId the transit bin and MRVNoId IsTBDisable. TaxTypeId
        /// holds the first final row's ToBranch, so finalList must not be empty.
        /// </summary>
        public XElement GetHeaderDataXElementForStockTransferToBranch(List<PurchaseVouchersBodyData> finalList, long pvTransId)
        {
            XElement headerDataXelement = new XElement("Header");

            // DueDate is always today's date in yyyy-MM-dd form, not the voucher date. Unused ids
            // are sent as 0 and unused texts as empty strings.
            XElement hdataxele = new XElement("HeaderData",
                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.StockTransferToBranch)),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Date", _headerData.DateAsString),
                    new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("BranchId", _headerData.Branch.Id),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AccountId", 0),
                    new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                    new XAttribute("VATAccountId", 0),
                    new XAttribute("RoundoffAccountId", 0),
                    new XAttribute("VoucherTypeId", 0),
                    new XAttribute("ExecutiveId", _headerData.Executive.Id),
                    new XAttribute("DepartmentId", _headerData.ToLocation.Id),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", pvTransId),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", Convert.ToInt32(_headerData.IsBSD)),
                    new XAttribute("RouteId", _headerData.TransitBin.Id),
                    new XAttribute("TaxTypeId", finalList[0].ToBranch.Id),
                    new XAttribute("PriceListId", _headerData.PriceList.Id),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("OrderVNoId", 0),
                    new XAttribute("MRVNoId", _headerData.IsTBDisable),
                    new XAttribute("RefBillNo", _headerData.RefBillNo),
                    new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                    new XAttribute("LRNo", _headerData.LRNo),
                    new XAttribute("LRDate", _headerData.LRDateAsString),
                    new XAttribute("Remarks", _headerData.Remarks),
                    new XAttribute("CSTAccountId", 0),
                    new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                    new XAttribute("ServiceTaxAccountId", 0),
                    new XAttribute("BEDAccountId", 0),
                    new XAttribute("EdCessAccountId", 0),
                    new XAttribute("SHEdCessAccountId", 0),
                    new XAttribute("Broker", string.Empty),
                    new XAttribute("Waybill", string.Empty),
                    new XAttribute("Vehicle", string.Empty),
                    new XAttribute("Driver", string.Empty),
                    new XAttribute("CurrencyId", _headerData.Currency.Id),
                    new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                    new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                    new XAttribute("BinId", _headerData.StorageBin.Id),
                    new XAttribute("BRSStatus", string.Empty),
                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            // The HeaderData element is wrapped in a Header element before it is returned.
            headerDataXelement.Add(hdataxele);

            return headerDataXelement;
        }
    }
}
