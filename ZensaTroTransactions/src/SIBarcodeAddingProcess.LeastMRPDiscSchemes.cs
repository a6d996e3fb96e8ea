/*
 * Applies scheme discounts to sales body rows, using scheme definitions held as XML on the
 * scheme-type object. ApplyLeastMRPDiscSchemes is the entry point: it parses the scheme XML, sorts
 * scheme groups by SchemeProType, and for each product element that matches the current row calls
 * ApplyLeastMRPDiscSchemeBasedOnProType. That method rebuilds the Product body collection through
 * the _dexHelp field and writes DiscountAmount and DiscountPercentage into those rows in place, in
 * ascending UOMQty order. The two combo-scheme helpers total or clear discounts on the body rows
 * passed to them, using the same product and barcode matching.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.LandevelEnums;
using TalleTor.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using Constants = TalleTor.Constants;

namespace ZensaTro.Transactions
{
    #region Barcode Adding Process
    public partial struct SIBarcodeAddingProcess
    {
        /// <summary>
        /// Return available qty for combo schemes 
        /// </summary>
        /// <param name="xele"></param>
        /// <returns></returns>
        private decimal GetAvailbleQtyForComboSchemes(XElement xele, out int count, ObservableCollection<FTransDynamicData> _bodyDataSource)
        {
            var dd = 0M;
            long productId = 0;
            // ProductId must be present and numeric; a missing attribute fails on .Value and a
            // non-numeric one fails in Convert.ToInt64.
            productId = Convert.ToInt64(xele.Attribute("ProductId").Value);
            count = 0;

            // Rows are matched by barcode only when IsBarcodeWise is exactly "1"; any other value
            // or a missing attribute matches on product alone.
            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                decimal num = 0m;
                string eanCode = string.Empty;
                // Without an EANCode attribute the code stays empty, so only rows whose BatchName
                // lowercases to empty are matched.
                if (xele.Attribute("EANCode") != null)
                    eanCode = xele.Attribute("EANCode").Value;

                // Batch matching ignores case. For example, rows of product 5 with batch "AB12"
                // qty 2 and "ab12" qty 3 give 5; no matching rows give 0.
                num = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.ProductName.ToString()).Id.Equals(productId) &&
                x.GetStringTValue(FCols.BatchName.ToString()).ToLower().Equals(eanCode.ToLower())).Sum(x => x.GetDecimalTValue(FCols.Quantity.ToString()));

                dd = num;

                // Select maps each matching row to a bool, so the list holds one entry per
                // matching row whatever the ApplyComboSchemes value.
                var comboResult = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.ProductName.ToString()).Id.Equals(productId) && x.GetStringTValue(FCols.BatchName.ToString()).ToLower().Equals(eanCode.ToLower())).
                    Select(x => x.GetBooleanTValue("ApplyComboSchemes").Equals(true)).ToList();

                count = comboResult.Count();
            }
            else
            {
                // Without barcode matching, every row of the product counts, across all batches.
                dd = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.ProductName.ToString()).Id.Equals(productId)).Sum(x => x.GetDecimalTValue(FCols.Quantity.ToString()));

                var comboResults = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.ProductName.ToString()).Id.Equals(productId)).
                  Select(x => x.GetBooleanTValue("ApplyComboSchemes").Equals(true)).ToList();

                count = comboResults.Count();
            }

            return dd;
        }

        /// <summary>
        /// Remove combo schemes discount when scheme conditon not validated
        /// </summary>
        /// <param name="xele"></param>
        /// <param name="_bodyDataSource"></param>
        private void RemoveDiscWhileCSFailed(XElement  xele, ObservableCollection<FTransDynamicData> _bodyDataSource)
        {
            long productId = 0;
            productId = Convert.ToInt64(xele.Attribute("ProductId").Value);

            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                string eanCode = string.Empty;
                if (xele.Attribute("EANCode") != null)
                    eanCode = xele.Attribute("EANCode").Value;
                
                // The Select lambda writes DiscountAmount 0 as a side effect, and ToList is what
                // forces it to run; without it the deferred query would change nothing.
                _bodyDataSource.Where(x => x.GetCMDTValue(FCols.ProductName.ToString()).Id.Equals(productId) &&
                x.GetStringTValue(FCols.BatchName.ToString()).ToLower().Equals(eanCode.ToLower()))
                      .Select(x => { x.AssignKeyValue(FCols.DiscountAmount.ToString(), 0M); return x; }).ToList();
            }
            else
                _bodyDataSource.Where(x => x.GetCMDTValue(FCols.ProductName.ToString()).Id.Equals(productId))
                     .Select(x => { x.AssignKeyValue(FCols.DiscountAmount.ToString(), 0M); return x; }).ToList();
        }

        /// <summary>
        /// Apply least Mrp discount schemes
        /// </summary>
        /// <param name="data"></param>
        /// <param name="_sms"></param>
        /// <param name="configData"></param>
        public void ApplyLeastMRPDiscSchemes(FTransDynamicData data, SMSchemesTypes _sms, FTransFeaturesData configData)
        {
            // The whole routine does nothing unless product-wise schemes are enabled for the
            // logged-in user.
            if (Constants.LoginUserOptions.EnableProductWiseSchemes)
            {
                // Rows that are null or have zero or negative Quantity get no scheme processing.
                if (data != null && data.GetDecimalTValue(FCols.Quantity.ToString()) > 0)
                {
                    // Every exception below is swallowed, including parse errors in the XML or
                    // attributes, so the row keeps whatever discounts were written before the
                    // failure.
                    try
                    {
                        if (!string.IsNullOrEmpty(_sms.lMRPSchemeData) && data.GetCMDTValue(FCols.ProductName.ToString()).Id > 0)
                        {
                            var xele = XElement.Parse(_sms.lMRPSchemeData);
                            // Scheme groups are the grandchildren of the root element; each
                            // group's own children are the product elements tested below.
                            var root = xele.Elements().Elements().ToList();
                            // Groups without SchemeProType are skipped. The rest are ordered by
                            // its numeric value, so type One groups are applied before Two and
                            // Three.
                            var sortedSchemeProductsByType = root.Where(x => x.Attribute("SchemeProType") != null).OrderBy(x => Convert.ToDecimal(x.Attribute("SchemeProType").Value)).ToList();

                            if (sortedSchemeProductsByType != null && sortedSchemeProductsByType.Count > 0)
                            {
                                foreach (var item in sortedSchemeProductsByType)
                                {
                                    var schemeNo = 0;
                                    var isAll = false;
                                    // SelectAll 1 applies the group to every branch; a missing
                                    // attribute leaves schemeNo 0, and a non-integer value throws.
                                    if (item.Attribute("SelectAll") != null)
                                        schemeNo = Convert.ToInt32(item.Attribute("SelectAll").Value);

                                    if (schemeNo == 1)
                                        isAll = true;

                                    // k counts matching product elements within this group and is
                                    // passed on as schemeNo, so values above 1 mark second and
                                    // later matches, for which several resets are skipped.
                                    var k = 0;
                                    foreach (var items in item.Elements())
                                    {
                                        // Branch validation runs per element only until it first
                                        // succeeds; after that isAll stays true for the rest of
                                        // the group.
                                        if (isAll == false)
                                            isAll = BranchValidationForSchemesAndOffers(item, items, configData._headerData.GetCMDTValue(FCols.Branch.ToString()).Id);

                                        if (isAll)
                                        {
                                            // Elements lacking ProductId, Qty or FreeQty, or a
                                            // group lacking SchemeProType, are ignored.
                                            if (items.Attribute("ProductId") != null && items.Attribute("Qty") != null && items.Attribute("FreeQty") != null && item.Attribute("SchemeProType") != null)
                                            {
                                                // Type One compares ProductId with the row's
                                                // ProductName id, type Two with its StockID id and
                                                // type Three with its ProductNumber id, each also
                                                // checked by the barcode validation.
                                                if (data.GetCMDTValue(FCols.ProductName.ToString()).Id.Equals(Convert.ToInt64(items.Attribute("ProductId").Value)) && ValidationToCheckIsBarcodeWiseSchemes(items, data) && Convert.ToInt32(item.Attribute("SchemeProType").Value).Equals((int)SchemeOffersPropertyTypes.One))
                                                {
                                                    k += 1;
                                                    ApplyLeastMRPDiscSchemeBasedOnProType(data, items, k, (int)SchemeOffersPropertyTypes.One, configData);
                                                    continue;
                                                }
                                                else if (data.GetCMDTValue(FCols.StockID.ToString()).Id.Equals(Convert.ToInt64(items.Attribute("ProductId").Value)) && ValidationToCheckIsBarcodeWiseSchemes(items, data) && Convert.ToInt32(item.Attribute("SchemeProType").Value).Equals((int)SchemeOffersPropertyTypes.Two))
                                                {
                                                    k += 1;
                                                    ApplyLeastMRPDiscSchemeBasedOnProType(data, items, k, (int)SchemeOffersPropertyTypes.Two,configData);
                                                    continue;
                                                }

                                                else if (data.GetCMDTValue(FCols.ProductNumber.ToString()).Id.Equals(Convert.ToInt64(items.Attribute("ProductId").Value)) && ValidationToCheckIsBarcodeWiseSchemes(items, data) && Convert.ToInt32(item.Attribute("SchemeProType").Value).Equals((int)SchemeOffersPropertyTypes.Three))
                                                {
                                                    k += 1;
                                                    ApplyLeastMRPDiscSchemeBasedOnProType(data, items, k, (int)SchemeOffersPropertyTypes.Three,configData);
                                                    continue;
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }
                    catch
                    { }
                }
            }

        }
        /// <summary>
        /// Apply least Mrp discount schemes based on product type
        /// </summary>
        /// <param name="data"></param>
        /// <param name="xele"></param>
        /// <param name="schemeNo"></param>
        /// <param name="schemeProType"></param>
        /// <param name="configData"></param>
        private void ApplyLeastMRPDiscSchemeBasedOnProType(FTransDynamicData data, XElement xele, int schemeNo, int schemeProType, FTransFeaturesData configData)
        {
            var bFlag = false;
            string resultBarCode = string.Empty;

            // Discounts are computed and written against this Product body collection, not against
            // data alone, so every row of the matched group can be changed.
            var dtBFDCmnd = new LandevelDesignerHelper().GetBFD(FTabs.Product.ToString(), configData);
            var bc = _dexHelp.GetBodyDataSource(dtBFDCmnd);

            // qty is the quantity the scheme is measured against; resultBarCode and bFlag are
            // later passed to ValidBarcodeOrProduct to filter rows.
            var qty = GetAvailbleQtyForLeastMRPDiscSchemes(bc, data, xele, out resultBarCode, out bFlag, schemeProType);

            // Qty is the buy quantity and FreeQty the free quantity of one offer cycle; both are
            // parsed with Convert.ToDecimal and throw on bad text.
            var stQty = Convert.ToDecimal(xele.Attribute("Qty").Value);
            var minStQty = Convert.ToDecimal(xele.Attribute("FreeQty").Value);
            var discPer = 0m;
            var disc = 0m;
            if (xele.Attribute("DiscPercentage") != null)
            {
                // A failed TryParse leaves the percentage at 0, so the percentage branch is not
                // taken.
                var res6 = decimal.TryParse(xele.Attribute("DiscPercentage").Value, out discPer);
            }
            if (xele.Attribute("Discount") != null)
            {
                var res3 = decimal.TryParse(xele.Attribute("Discount").Value, out disc);
            }

            var minMRP = 0M;
            // Min throws on an empty sequence, so if no body row matches the element, processing
            // stops and the caller's catch absorbs it.
            if (schemeProType == (int)SchemeOffersPropertyTypes.One)
                minMRP = bc.Where(x => x.GetCMDTValue(FCols.ProductName.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).Min(x => x.GetDecimalTValue(FCols.UOMQty.ToString()));
            else if (schemeProType == (int)SchemeOffersPropertyTypes.Two)
                minMRP = bc.Where(x => x.GetCMDTValue(FCols.StockID.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).Min(x => x.GetDecimalTValue(FCols.UOMQty.ToString()));
            else if (schemeProType == (int)SchemeOffersPropertyTypes.Three)
                minMRP = bc.Where(x => x.GetCMDTValue(FCols.ProductNumber.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).Min(x => x.GetDecimalTValue(FCols.UOMQty.ToString()));
            //Min product price
            decimal multi = 0m;

            var ss = 0;
            var minQty = 0;
            // Cycles are counted only once qty reaches the buy quantity; otherwise ss and minQty
            // stay 0 and no free quantity is granted.
            if (qty >= stQty)
            {
                // Whole cycles are taken from the integer part of the invariant text. E.g. qty 7,
                // Qty 2, FreeQty 1 gives 7/3 = 2.333…, so ss is 2; a zero divisor throws into the
                // caller's catch.
                var ss1 = (qty / (stQty + minStQty)).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                if (ss1 != null)
                    int.TryParse(ss1[0], out ss);
                // minQty is the qty budget that percentage and fixed discounts draw down row by
                // row.
                minQty = Convert.ToInt32(qty);
            }
            // multi is the total free quantity to spread over rows; with the example above, 1 * 2
            // = 2. It is 0 when FreeQty is 0 or no full cycle was reached.
            multi = minStQty * ss;
            List<FTransDynamicData> items = new List<FTransDynamicData>();

            // For types Two and Three, flag 1 takes every row of the stock or number group and
            // flag 2 only rows of the current product; any other value leaves items empty, so
            // nothing is applied.
            var schnewFlag = IsProductExistInList(xele, data.GetCMDTValue(FCols.ProductName.ToString()).Id);

            if (schemeProType == (int)SchemeOffersPropertyTypes.One)
            {
                items = bc.Where(x => x.GetCMDTValue(FCols.ProductName.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).ToList();

            }
            else if (schemeProType == (int)SchemeOffersPropertyTypes.Two)
            {
                if (schnewFlag == 1)
                {
                    items = bc.Where(x => x.GetCMDTValue(FCols.StockID.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).ToList();
                }
                else if (schnewFlag == 2)
                {
                    items = bc.Where(x => x.GetCMDTValue(FCols.StockID.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && x.GetCMDTValue(FCols.ProductName.ToString()).Id.Equals(data.GetCMDTValue(FCols.ProductName.ToString()).Id)).ToList();
                }
            }
            else if (schemeProType == (int)SchemeOffersPropertyTypes.Three)
            {
                if (schnewFlag == 1)
                {
                    items = bc.Where(x => x.GetCMDTValue(FCols.ProductNumber.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).ToList();
                }
                else if (schnewFlag == 2)
                {
                    items = bc.Where(x =>
                                x.GetCMDTValue(FCols.ProductNumber.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))
                                && x.GetCMDTValue(FCols.ProductName.ToString()).Id.Equals(data.GetCMDTValue(FCols.ProductName.ToString()).Id)
                            ).ToList();
                }
            }

            // Ascending UOMQty means the lowest-valued rows absorb the free quantity first.
            items = items.OrderBy(x => x.GetDecimalTValue(FCols.UOMQty.ToString())).ToList();

            foreach (var item in items)
            {
                // Rows failing the barcode or product check are left unchanged.
                if (ValidBarcodeOrProduct(bFlag, xele, item, resultBarCode, schemeProType))
                {

                    if (multi > 0)
                    {
                        AssignAppliedSchemeVar(schemeProType, item, bFlag, bc);

                        // A row large enough takes all remaining free quantity at once. E.g. multi
                        // 1 and a row of qty 3 at UOMQty 80 (not the minimum) gets 1 * 80 = 80.
                        if (item.GetDecimalTValue(FCols.Quantity.ToString()) >= multi)
                        {
                            // When minMRP is 0 neither assignment runs, yet multi is still cleared
                            // below, so later rows get no free-quantity discount.
                            if (minMRP != 0 && minMRP == item.GetDecimalTValue(FCols.UOMQty.ToString()))
                                item.AssignKeyValue(FCols.DiscountAmount.ToString(), multi * minMRP);
                            else if (minMRP != 0 && minMRP != item.GetDecimalTValue(FCols.UOMQty.ToString()))
                            {
                                item.AssignKeyValue(FCols.DiscountAmount.ToString(), 0M);
                                item.AssignKeyValue(FCols.DiscountAmount.ToString(), multi * item.GetDecimalTValue(FCols.UOMQty.ToString()));
                            }

                            // This sets multi to 0, so later rows fall through to the percentage,
                            // fixed or reset branches.
                            multi = multi - multi;
                        }
                        else
                        {
                            // A smaller row is discounted for its whole quantity. E.g. multi 2 and
                            // a row of qty 1 at minMRP 50 gives 50 and leaves multi 1 for the next
                            // row.
                            if (multi > item.GetDecimalTValue(FCols.Quantity.ToString()))
                            {
                                if (minMRP != 0 && minMRP == item.GetDecimalTValue(FCols.UOMQty.ToString()))
                                    item.AssignKeyValue(FCols.DiscountAmount.ToString(), item.GetDecimalTValue(FCols.Quantity.ToString()) * minMRP);
                                else if (minMRP != 0 && minMRP != item.GetDecimalTValue(FCols.UOMQty.ToString()))
                                    item.AssignKeyValue(FCols.DiscountAmount.ToString(), item.GetDecimalTValue(FCols.Quantity.ToString()) * item.GetDecimalTValue(FCols.UOMQty.ToString()));
                                multi = multi - item.GetDecimalTValue(FCols.Quantity.ToString());
                            }
                        }
                    }
                    else if (discPer > 0)
                    {
                        // Reached only when multi is not positive. A row smaller than qty draws
                        // its quantity from minQty and keeps the percentage while the budget stays
                        // non-negative.
                        if (item.GetDecimalTValue(FCols.Quantity.ToString()) < qty)
                        {
                            minQty -= Convert.ToInt32(item.GetDecimalTValue(FCols.Quantity.ToString()));
                            if (!(minQty < 0))
                            {
                                item.AssignKeyValue(FCols.DiscountPercentage.ToString(), discPer);
                                // E.g. qty 3, UOMQty 100 and 10 percent give round(3 * 100 * 10 /
                                // 100, 2) = 30.
                                item.AssignKeyValue(FCols.DiscountAmount.ToString(), Math.Round((item.GetDecimalTValue(FCols.Quantity.ToString()) * item.GetDecimalTValue(FCols.UOMQty.ToString()) * discPer) / 100, 2));
                            }
                            else
                            {
                                item.AssignKeyValue(FCols.DiscountPercentage.ToString(), 0M);
                                item.AssignKeyValue(FCols.DiscountAmount.ToString(), 0M);
                            }
                        }
                        else
                        {

                            // A row holding at least qty gets the percentage on the whole qty, but
                            // only when a full cycle was reached.
                            if (ss > 0)
                            {
                                item.AssignKeyValue(FCols.DiscountPercentage.ToString(), discPer);
                                item.AssignKeyValue(FCols.DiscountAmount.ToString(), Math.Round((qty * item.GetDecimalTValue(FCols.UOMQty.ToString()) * discPer) / 100, 2));
                            }
                            else if (!(schemeNo > 1))
                            {
                                // Clearing happens only for the first matching element, so a
                                // discount written by an earlier element of the group survives.
                                item.AssignKeyValue(FCols.DiscountPercentage.ToString(), 0M);
                                item.AssignKeyValue(FCols.DiscountAmount.ToString(), 0M);
                            }
                        }
                    }
                    else if (disc > 0)
                    {
                        // The fixed per-unit discount uses the same minQty budget as the
                        // percentage branch.
                        if (item.GetDecimalTValue(FCols.Quantity.ToString()) < qty)
                        {
                            minQty -= Convert.ToInt32(item.GetDecimalTValue(FCols.Quantity.ToString()));
                            if (!(minQty < 0))
                            {

                                // When the row's Quantity is not a multiple of Qty and an earlier
                                // element matched, the existing per-unit amount th is added to the
                                // new amount instead of being replaced.
                                if (data.GetDecimalTValue(FCols.Quantity.ToString()) % stQty != 0 && schemeNo > 1)
                                {
                                    // th is the current DiscountAmount of the body row divided by
                                    // the Quantity of the triggering row.
                                    var th = item.GetDecimalTValue(FCols.DiscountAmount.ToString()) / data.GetDecimalTValue(FCols.Quantity.ToString());
                                    if (th > 0)
                                        data.AssignKeyValue(FCols.Quantity.ToString(), -1);
                                    item.AssignKeyValue(FCols.DiscountAmount.ToString(), th + item.GetDecimalTValue(FCols.Quantity.ToString()) * disc);
                                }
                                else
                                {
                                    item.AssignKeyValue(FCols.DiscountAmount.ToString(), item.GetDecimalTValue(FCols.Quantity.ToString()) * disc);
                                }
                            }
                            else
                                item.AssignKeyValue(FCols.DiscountAmount.ToString(), 0M);
                        }
                        else
                        {
                            if (ss > 0)
                            {
                                // Mirrors the carry-over rule above, but scales the fixed discount
                                // by the whole qty and adds the per-unit carry dth.
                                if (data.GetDecimalTValue(FCols.Quantity.ToString()) % stQty != 0 && schemeNo > 1)
                                {
                                    var dth = item.GetDecimalTValue(FCols.DiscountAmount.ToString()) / data.GetDecimalTValue(FCols.Quantity.ToString());
                                    if (dth > 0)
                                        data.AssignKeyValue(FCols.Quantity.ToString(), -1);
                                    // E.g. qty 5, Discount 10 and dth 4 give 5 * 10 + 4 = 54.
                                    item.AssignKeyValue(FCols.DiscountAmount.ToString(), Convert.ToDecimal(qty * disc + dth));
                                }
                                else
                                {
                                    // Fixed discount counts per unit of Qty in each whole offer
                                    // cycle. E.g. ss 2, Qty 3 and Discount 20 gives 120.
                                    item.AssignKeyValue(FCols.DiscountAmount.ToString(), ss * stQty * disc);
                                }
                            }
                            else
                            {
                                // With no full cycle, only the first matching element clears the
                                // amount; later elements keep what earlier ones wrote.
                                if (!(schemeNo > 1))
                                    item.AssignKeyValue(FCols.DiscountAmount.ToString(), 0M);
                            }
                        }
                    }
                    else
                    {
                        // With no free quantity, no valid percentage and no fixed discount, the
                        // first matching element clears the row's amount.
                        if (!(schemeNo > 1))
                            item.AssignKeyValue(FCols.DiscountAmount.ToString(), 0M);
                    }
                }
            }
        }
    }
    #endregion
}
