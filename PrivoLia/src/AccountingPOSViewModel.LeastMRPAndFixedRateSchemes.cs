/*
 * Applies least-MRP (cheapest-item-free), QtyInBase and fixed-rate discount schemes to the bill
 * lines in _bodyDataSource, writing Disc and DiscRate on each line. The scheme definitions arrive
 * as XML strings (lMRPSchemeData, fixedRateSchemeData), which the public entry points parse. They
 * walk scheme groups in ascending SchemeProType order and, for each child element matching the
 * given line's product, brand or category, hand off to a per-type worker. The workers pick the
 * affected lines from _bodyDataSource, work out how many scheme blocks or free units the available
 * quantity earns, and spread that discount across the lines. Shared per-line flags (the IslMRP and
 * IsQtyInBase *WiseApply properties) mark lines already taken by a narrower scheme so broader
 * brand or category schemes skip them. A running schemeNo tells the workers whether they are the
 * first match in a group, which may reset a line's discount, or a later one, which keeps what
 * earlier matches set.
 */
using PrivoLia.Helpers;
using TalleTor;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using TalleTor.FusilEnums;

namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {
        //QtyInBase scheme wise methods

        private void ApplyQtyInBaseDiscSchemesBasedOnProType(AccountingPOSBodyData data, XElement xele, int schemeRNo, int schemeProType)
        {
            // Applies one QtyInBase element to every qualifying line: the discount is earned per
            // full block of the element's Qty. Only lines for the matched product, brand or
            // category that are not free-quantity lines are touched.
            bool isBarcodeWise = false;
            string barcode = string.Empty;
            // The helper returns the quantity that counts towards the scheme and, through the out
            // parameters, the barcode and barcode-wise flag later passed to ValidBarcodeOrProduct;
            // a result of zero or less leaves every line unchanged.
            decimal availableQty = SOH.GetAvailbleQtyForQtyInBaseDiscSchemeOnProType(_bodyDataSource, xele, out barcode, out isBarcodeWise, schemeProType, data.Product.Id);
            if (availableQty > 0)
            {
                // Qty is read without a presence check, while DiscPercentage and Discount are
                // optional and stay 0 when absent or unparsable; a non-zero percentage takes
                // precedence over the flat Discount below.
                decimal schemeQty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                decimal discPercentage = 0;
                decimal discount = 0;
                int byLoopCount = 0;

                if (xele.Attribute("DiscPercentage") != null)
                    decimal.TryParse(xele.Attribute("DiscPercentage").Value, out discPercentage);

                if (xele.Attribute("Discount") != null)
                    decimal.TryParse(xele.Attribute("Discount").Value, out discount);

                // byLoopCount is the whole number of completed blocks, taken from the integer part
                // of the invariant-culture quotient: availableQty 7 and schemeQty 3 give
                // "2.333..." and so 2.
                string[] tempCountArr = (availableQty / schemeQty).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');

                if (tempCountArr != null)
                    int.TryParse(tempCountArr[0], out byLoopCount);

                int eligibleQty = 0;
                // Finds the largest multiple of schemeQty not above availableQty, rounded to an
                // int by Convert.ToInt32: 7 with a block of 3 gives eligibleQty 6; if no k
                // matches, it stays 0.
                for (int k = Convert.ToInt32(availableQty); k > 0; k--)
                {
                    if (k % schemeQty == 0)
                    {
                        eligibleQty = k;
                        break;
                    }
                }

                List<AccountingPOSBodyData> tempBodyDataList = new List<AccountingPOSBodyData>();

                // Only the results 1 and 2 are acted on: with 2, the brand and category lists are
                // narrowed to lines of data's own product; any other value leaves those lists
                // empty, while the Product branch ignores it.
                int productListMatch = SOH.IsProductExistInList(xele, data.Product.Id);
                if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Product))
                {
                    // For a product-level element, the ProductId attribute holds a product id;
                    // lines flagged FreeQtyGiven are never discounted.
                    tempBodyDataList = _bodyDataSource.Where(x => x.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven).ToList();
                }
                else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Brand))
                {
                    if (productListMatch == 1)
                    {
                        // At brand level, the same ProductId attribute is compared with the line's
                        // brand id, and lines already taken by a product-level QtyInBase scheme
                        // are left out so a line is not discounted at two levels.
                        tempBodyDataList = _bodyDataSource.Where(x => x.Brand.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven && !x.IsQtyInBaseProductWiseApply).ToList();
                    }
                    else if (productListMatch == 2)
                    {
                        tempBodyDataList = _bodyDataSource.Where(x => x.Brand.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven && !x.IsQtyInBaseProductWiseApply && x.Product.Id.Equals(data.Product.Id)).ToList();
                    }
                }
                else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Category))
                {
                    if (productListMatch == 1)
                    {
                        // Category level also skips lines taken at brand level, so product beats
                        // brand and brand beats category.
                        tempBodyDataList = _bodyDataSource.Where(x => x.Category.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven && !x.IsQtyInBaseProductWiseApply
                           && !x.IsQtyInBaseBrandWiseApply).ToList();
                    }
                    else if (productListMatch == 2)
                    {
                        tempBodyDataList = _bodyDataSource.Where(x => x.Category.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven && !x.IsQtyInBaseProductWiseApply
                          && !x.IsQtyInBaseBrandWiseApply && x.Product.Id.Equals(data.Product.Id)).ToList();
                    }
                }

                foreach (AccountingPOSBodyData item in tempBodyDataList)
                {
                    // A line is handled only if it passes the barcode or product check for this
                    // element, using the barcode found by the availability helper.
                    if (SOH.ValidBarcodeOrProduct(isBarcodeWise, xele, item, barcode, schemeProType))
                    {
                        // The applied-scheme flags are set before any amount is computed, so a
                        // matching line gets flagged even when its discount ends up unchanged
                        // below.
                        AssignAppliedSchemeVarForQtyInBaseDiscScheme(schemeProType, item, isBarcodeWise);

                        if (discPercentage > 0)
                        {
                            // When the line holds less than the whole available quantity, several
                            // lines share the blocks: each line's Qty is taken from eligibleQty,
                            // and the line is discounted only while that budget stays at or above
                            // zero.
                            if (item.Qty < availableQty)
                            {
                                eligibleQty -= Convert.ToInt32(item.Qty);
                                // In the percentage branch a line that overruns the budget keeps
                                // whatever Disc and DiscRate it already had; the flat branch below
                                // sets it to 0 instead.
                                if (eligibleQty >= 0)
                                {
                                    item.DiscRate = discPercentage;
                                    // Example: Qty 2, Rate 50 and 10 percent give Disc = round(2 *
                                    // 50 * 10 / 100, 2) = 10.00.
                                    item.Disc = Math.Round(((item.Qty * item.Rate) * discPercentage) / 100, 2);
                                }
                            }
                            else
                            {
                                // When one line holds all the available quantity, only completed
                                // blocks are discounted: Qty 7, schemeQty 3 (byLoopCount 2), Rate
                                // 50 and 10 percent give Disc = 6 * 50 * 10 / 100 = 30.00.
                                if (byLoopCount > 0)
                                {
                                    item.DiscRate = discPercentage;
                                    item.Disc = Math.Round(((byLoopCount * schemeQty * item.Rate) * discPercentage) / 100, 2);
                                }
                                else if (schemeRNo <= 1)
                                {
                                    item.DiscRate = 0;
                                    item.Disc = 0;
                                }
                            }
                        }
                        else
                        {
                            if (item.Qty < availableQty)
                            {
                                eligibleQty -= Convert.ToInt32(item.Qty);
                                // A flat Discount is per unit when lines share the quantity: Qty 2
                                // with Discount 5 gives Disc 10.
                                if (eligibleQty >= 0)
                                    item.Disc = item.Qty * discount;
                                else
                                    item.Disc = 0;
                            }
                            else
                            {
                                // For a single line holding everything, the flat Discount is
                                // granted once per completed block: byLoopCount 2 with Discount 5
                                // gives Disc 10, however many units the line holds.
                                if (byLoopCount > 0)
                                    item.Disc = byLoopCount * discount;
                                else if (schemeRNo <= 1)
                                    item.Disc = 0;
                            }
                        }
                    }
                }
            }
        }

        //LeastMRP scheme wise methods
        private void ApplyLeastMRPDiscSchemeBasedOnProType(AccountingPOSBodyData data, XElement xele, int schemeNo, int schemeProType)
        {
            // Applies one least-MRP element: for every full set of Qty plus FreeQty units, FreeQty
            // units are made free, taken from the cheapest matching lines first. Any discount left
            // over is handled by the percentage or flat branches.
            bool isBarcodeWise = false;
            string barcode = string.Empty;
            decimal availableQty = SOH.GetAvailbleQtyForLeastMRPDiscSchemes(_bodyDataSource, data, xele, out barcode, out isBarcodeWise, schemeProType);
            // Qty and FreeQty are read without checks here; ApplyLeastMRPDiscSchemes only calls
            // this method when both attributes exist.
            decimal schemeQty = Convert.ToDecimal(xele.Attribute("Qty").Value);
            decimal schemeFreeQty = Convert.ToDecimal(xele.Attribute("FreeQty").Value);
            decimal discPercentage = 0;
            decimal discount = 0;

            if (xele.Attribute("DiscPercentage") != null)
                decimal.TryParse(xele.Attribute("DiscPercentage").Value, out discPercentage);

            if (xele.Attribute("Discount") != null)
                decimal.TryParse(xele.Attribute("Discount").Value, out discount);

            decimal mrp = 0;

            if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Product))
            {
                // mrp is the lowest Rate among the matching non-free lines. The brand and category
                // filters here are not narrowed by productListMatch, so the minimum spans the
                // whole brand or category. Min on an empty selection throws, and the caller's
                // empty catch then ends the scheme pass.
                mrp = _bodyDataSource.Where(x => x.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven).Min(x => x.Rate);
            }
            else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Brand))
            {
                mrp = _bodyDataSource.Where(x => x.Brand.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven && !x.IslMRPProductWiseApply).Min(x => x.Rate);
            }
            else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Category))
            {
                mrp = _bodyDataSource.Where(x => x.Category.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven && !x.IslMRPBrandWiseApply && !x.IslMRPProductWiseApply).Min(x => x.Rate);
            }

            decimal leastMRPTotAmt = 0;

            int loopCount = 0;
            int freeQtyCount = 0;

            // Example: availableQty 7, Qty 2 and FreeQty 1 give 7 / 3 = 2.33, so loopCount is 2;
            // below Qty, loopCount and freeQtyCount stay 0.
            if (availableQty >= schemeQty)
            {
                string[] tempCountArr = (availableQty / (schemeQty + schemeFreeQty)).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');

                if (tempCountArr != null)
                    int.TryParse(tempCountArr[0], out loopCount);
                // freeQtyCount starts as the whole available quantity, rounded to an int, and is
                // used as the shared budget in the percentage and flat branches.
                freeQtyCount = Convert.ToInt32(availableQty);
            }
            // leastMRPTotAmt counts free units still to hand out rather than money: FreeQty 1
            // times loopCount 2 gives 2 free units.
            leastMRPTotAmt = schemeFreeQty * loopCount;

            List<AccountingPOSBodyData> tempBodyDataList = new List<AccountingPOSBodyData>();

            // Line selection mirrors the QtyInBase method but uses the IslMRP flags, so
            // product-level least-MRP matches exclude lines from brand-level and category-level
            // ones.
            int productListMatch = SOH.IsProductExistInList(xele, data.Product.Id);
            if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Product))
            {
                tempBodyDataList = _bodyDataSource.Where(x => x.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven).ToList();
            }
            else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Brand))
            {
                if (productListMatch == 1)
                {
                    tempBodyDataList = _bodyDataSource.Where(x => x.Brand.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven && !x.IslMRPProductWiseApply).ToList();
                }
                else if (productListMatch == 2)
                {
                    tempBodyDataList = _bodyDataSource.Where(x => x.Brand.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven && !x.IslMRPProductWiseApply && x.Product.Id.Equals(data.Product.Id)).ToList();
                }
            }
            else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Category))
            {
                if (productListMatch == 1)
                {
                    tempBodyDataList = _bodyDataSource.Where(x => x.Category.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven && !x.IslMRPBrandWiseApply
                   && !x.IslMRPProductWiseApply).ToList();
                }
                else if (productListMatch == 2)
                {
                    tempBodyDataList = _bodyDataSource.Where(x => x.Category.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven && !x.IslMRPBrandWiseApply
                 && !x.IslMRPProductWiseApply && x.Product.Id.Equals(data.Product.Id)).ToList();
                }
            }

            // Sorting by ascending Rate makes the cheapest lines absorb the free units first.
            tempBodyDataList = tempBodyDataList.OrderBy(x => x.Rate).ToList();

            foreach (AccountingPOSBodyData item in tempBodyDataList)
            {
                if (SOH.ValidBarcodeOrProduct(isBarcodeWise, xele, item, barcode, schemeProType))
                {
                    // While free units remain, the line is discounted by value instead of by
                    // percentage; once they run out, later lines in the loop fall through to the
                    // percentage and flat branches.
                    if (leastMRPTotAmt > 0)
                    {
                        AssignAppliedSchemeVar(schemeProType, item, isBarcodeWise);

                        // If this line can hold all remaining free units, it takes them all. Both
                        // rate branches give remaining units times the line's Rate, and when mrp
                        // is 0 Disc is left as it was, but the remaining count is zeroed either
                        // way.
                        if (item.Qty >= leastMRPTotAmt)
                        {
                            if (mrp != 0 && mrp == item.Rate)
                            {
                                item.Disc = leastMRPTotAmt * mrp;
                            }
                            else if (mrp != 0 && mrp != item.Rate)
                            {
                                item.Disc = 0;
                                item.Disc = leastMRPTotAmt * item.Rate;
                            }
                            leastMRPTotAmt -= leastMRPTotAmt;
                        }
                        else
                        {
                            // Otherwise the whole line is made free and its Qty is subtracted:
                            // with 2 free units and sorted lines (Rate 40, Qty 1) then (Rate 60,
                            // Qty 5), the first gets Disc 40, leaving 1, and the second gets Disc
                            // 60, leaving 0.
                            if (leastMRPTotAmt > item.Qty)
                            {
                                if (mrp != 0 && mrp == item.Rate)
                                {
                                    item.Disc = item.Qty * mrp;
                                }
                                else if (mrp != 0 && mrp != item.Rate)
                                {
                                    item.Disc = item.Qty * item.Rate;
                                }
                                leastMRPTotAmt -= item.Qty;
                            }
                        }
                    }
                    else if (discPercentage > 0)
                    {
                        // Lines that share the quantity draw on freeQtyCount; once a line overruns
                        // it, that line's discount and rate are set to 0.
                        if (item.Qty < availableQty)
                        {
                            freeQtyCount -= Convert.ToInt32(item.Qty);
                            if (freeQtyCount >= 0)
                            {
                                item.DiscRate = discPercentage;
                                item.Disc = Math.Round(((item.Qty * item.Rate) * discPercentage) / 100, 2);
                            }
                            else
                            {
                                item.DiscRate = 0;
                                item.Disc = 0;
                            }
                        }
                        else
                        {
                            if (loopCount > 0)
                            {
                                item.DiscRate = discPercentage;
                                // A single line holding everything is discounted on the full
                                // availableQty, not only on completed sets.
                                item.Disc = Math.Round(((availableQty * item.Rate) * discPercentage) / 100, 2);
                            }
                            else if (schemeNo <= 1)
                            {
                                item.DiscRate = 0;
                                item.Disc = 0;
                            }
                        }
                    }
                    else if (discount > 0)
                    {
                        if (item.Qty < availableQty)
                        {
                            freeQtyCount -= Convert.ToInt32(item.Qty);
                            if (freeQtyCount >= 0)
                            {
                                // For a later element in the group, when data.Qty is not a
                                // multiple of Qty, the line's existing Disc is averaged per unit
                                // of data.Qty and carried forward. This decrements data.Qty
                                // itself, which is the caller's line object.
                                if (data.Qty % schemeQty != 0 && schemeNo > 1)
                                {
                                    decimal remDisc = (item.Disc / data.Qty);
                                    if (remDisc > 0)
                                        data.Qty -= 1;

                                    // The new discount is that carried per-unit amount plus Qty
                                    // times the flat Discount.
                                    item.Disc = remDisc + (item.Qty * discount);
                                }
                                else
                                {
                                    item.Disc = item.Qty * discount;
                                }
                            }
                            else
                                item.Disc = 0;
                        }
                        else
                        {
                            if (loopCount > 0)
                            {
                                if (data.Qty % schemeQty != 0 && schemeNo > 1)
                                {
                                    decimal remDisc = (item.Disc / data.Qty);

                                    if (remDisc > 0)
                                    {
                                        data.Qty -= 1;
                                    }

                                    item.Disc = remDisc + (availableQty * discount);
                                }
                                else
                                {
                                    // Without the remainder case, the flat Discount is granted
                                    // once per completed set, e.g. loopCount 2 and Discount 5 give
                                    // 10.
                                    item.Disc = loopCount * discount;
                                }
                            }
                            else if (schemeNo <= 1)
                                item.Disc = 0;
                        }
                    }
                    else if (schemeNo <= 1)
                    {
                        // No free units left and no discount configured: the first element of a
                        // group clears Disc, and later ones keep it.
                        item.Disc = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Marks the line, and every line sharing its product, brand or category, as taken by a
        /// least-MRP scheme at that level; the brand and category selections read these flags to
        /// skip claimed lines.
        /// </summary>
        private void AssignAppliedSchemeVar(int schemeProType, AccountingPOSBodyData item, bool isBarcodeWise)
        {
            if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Product))
            {
                item.IslMRPProductWiseApply = true;
                // When barcode-wise, only lines of the same product whose barcode matches
                // case-insensitively are flagged. In every branch the trailing ToList is what runs
                // the deferred Select, so without it no flag would be set.
                if (isBarcodeWise)
                {
                    ((_bodyDataSource.Where(x => x.Product.Id.Equals(item.Product.Id) && x.Barcode.ToLower().Equals(item.Barcode.ToLower()))).Select(x => { x.IslMRPProductWiseApply = true; return x; })).ToList();
                }
                else
                {
                    ((_bodyDataSource.Where(x => x.Product.Id.Equals(item.Product.Id))).Select(x => { x.IslMRPProductWiseApply = true; return x; })).ToList();
                }
            }
            else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Brand))
            {
                // Brand level sets only the brand flag on every line of that brand, leaving
                // product flags alone.
                item.IslMRPBrandWiseApply = true;
                ((_bodyDataSource.Where(x => x.Brand.Id.Equals(item.Brand.Id))).Select(x => { x.IslMRPBrandWiseApply = true; return x; })).ToList();
            }
            else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Category))
            {
                // Category level sets IslMRPCatgoryWiseApply on every line of the category.
                item.IslMRPCatgoryWiseApply = true;
                ((_bodyDataSource.Where(x => x.Category.Id.Equals(item.Category.Id))).Select(x => { x.IslMRPCatgoryWiseApply = true; return x; })).ToList();
            }
        }

        /// <summary>
        /// Runs every applicable least-MRP element against one bill line; all exceptions, from
        /// parsing to conversions, are swallowed, so a failure leaves the discounts computed up to
        /// that point.
        /// </summary>
        public void ApplyLeastMRPDiscSchemes(AccountingPOSBodyData data)
        {
            // Nothing is done unless product-wise schemes are enabled for the user and the line
            // exists with a positive quantity.
            if (TalleTor.Constants.LoginUserOptions.EnableProductWiseSchemes && data != null && data.Qty > 0)
            {
                try
                {
                    if (!string.IsNullOrEmpty(lMRPSchemeData) && data.Product.Id > 0)
                    {
                        XElement tempSchemeEle = XElement.Parse(lMRPSchemeData);
                        // Scheme groups are the grandchildren of the root, and only those with
                        // SchemeProType are kept, ordered by its numeric value so group types are
                        // processed in a fixed order.
                        List<XElement> schemeEleList = tempSchemeEle.Elements().Elements().ToList();
                        List<XElement> tempElements = schemeEleList.Where(x => x.Attribute("SchemeProType") != null).OrderBy(x => Convert.ToDecimal(x.Attribute("SchemeProType").Value)).ToList();

                        if (tempElements != null && tempElements.Count > 0)
                        {
                            foreach (XElement xele in tempElements)
                            {
                                int SelectAll = 0;
                                bool isSchemeAll = false;
                                if (xele.Attribute("SelectAll") != null)
                                    SelectAll = Convert.ToInt32(xele.Attribute("SelectAll").Value);
                                // SelectAll 1 makes the group valid for every branch without a
                                // per-element branch check.
                                if (SelectAll == 1)
                                    isSchemeAll = true;

                                // schemeNo restarts at 0 for each group and counts the elements
                                // matched for this line, so the worker can tell the first match
                                // (1) from later ones.
                                int schemeNo = 0;
                                foreach (XElement ele in xele.Elements())
                                {
                                    // Once an element passes the branch check, isSchemeAll stays
                                    // true for the remaining elements of the same group, which are
                                    // then not checked again.
                                    if (!isSchemeAll)
                                        isSchemeAll = SOH.BranchValidationForSchemesAndOffers(xele, ele, _headerData.Branch.Id);

                                    if (isSchemeAll)
                                    {
                                        // An element is considered only when it has ProductId, Qty
                                        // and FreeQty and its group has SchemeProType.
                                        if (ele.Attribute("ProductId") != null && ele.Attribute("Qty") != null && ele.Attribute("FreeQty") != null && xele.Attribute("SchemeProType") != null)
                                        {
                                            // ProductId is compared with the line's product, brand
                                            // or category id depending on the group's type, and
                                            // the element must also pass the barcode-wise check
                                            // for this line.
                                            if (data.Product.Id.Equals(Convert.ToInt64(ele.Attribute("ProductId").Value)) && SOH.ValidationToCheckIsBarcodeWiseSchemes(ele, data) && Convert.ToInt32(xele.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Product)))
                                            {
                                                // Free-quantity lines never trigger a scheme.
                                                if (!data.FreeQtyGiven)
                                                {
                                                    schemeNo += 1;
                                                    ApplyLeastMRPDiscSchemeBasedOnProType(data, ele, schemeNo, Convert.ToInt32(SchemeOffersPropertyTypes.Product));
                                                }
                                            }
                                            else if (data.Brand.Id.Equals(Convert.ToInt64(ele.Attribute("ProductId").Value)) && SOH.ValidationToCheckIsBarcodeWiseSchemes(ele, data) && Convert.ToInt32(xele.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Brand)))
                                            {
                                                // Brand-level match: the element's ProductId equals
                                                // the line's brand id.
                                                if (!data.FreeQtyGiven)
                                                {
                                                    schemeNo += 1;
                                                    ApplyLeastMRPDiscSchemeBasedOnProType(data, ele, schemeNo, Convert.ToInt32(SchemeOffersPropertyTypes.Brand));
                                                }
                                            }
                                            else if (data.Category.Id.Equals(Convert.ToInt64(ele.Attribute("ProductId").Value)) && SOH.ValidationToCheckIsBarcodeWiseSchemes(ele, data) && Convert.ToInt32(xele.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Category)))
                                            {
                                                // Category-level match: the element's ProductId
                                                // equals the line's category id.
                                                if (!data.FreeQtyGiven)
                                                {
                                                    schemeNo += 1;
                                                    ApplyLeastMRPDiscSchemeBasedOnProType(data, ele, schemeNo, Convert.ToInt32(SchemeOffersPropertyTypes.Category));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Mirrors ApplyLeastMRPDiscSchemes for fixed-rate schemes read from fixedRateSchemeData,
        /// sending each matching element to ApplyFixedRateSchemeBasedOnProType with the same
        /// schemeNo counting and silent exception handling.
        /// </summary>
        public void ApplyFixedRateDiscSchemes(AccountingPOSBodyData data)
        {
            // Same entry guard as the least-MRP pass: feature enabled, line present and Qty above
            // zero.
            if (TalleTor.Constants.LoginUserOptions.EnableProductWiseSchemes && data != null && data.Qty > 0)
            {
                try
                {
                    if (!string.IsNullOrEmpty(fixedRateSchemeData) && data.Product.Id > 0)
                    {
                        XElement tempSchemeEle = XElement.Parse(fixedRateSchemeData);
                        List<XElement> schemeEleList = tempSchemeEle.Elements().Elements().ToList();
                        // Groups are filtered and ordered by SchemeProType in the same way, so
                        // product, brand and category groups run in a fixed order.
                        List<XElement> tempElements = schemeEleList.Where(x => x.Attribute("SchemeProType") != null).OrderBy(x => Convert.ToDecimal(x.Attribute("SchemeProType").Value)).ToList();

                        if (tempElements != null && tempElements.Count > 0)
                        {
                            foreach (XElement xele in tempElements)
                            {
                                int SelectAll = 0;
                                bool isSchemeAll = false;
                                if (xele.Attribute("SelectAll") != null)
                                    SelectAll = Convert.ToInt32(xele.Attribute("SelectAll").Value);

                                if (SelectAll == 1)
                                    isSchemeAll = true;


                                int schemeNo = 0;
                                foreach (XElement ele in xele.Elements())
                                {
                                    // As above, one element passing the branch check enables the
                                    // rest of its group.
                                    if (!isSchemeAll)
                                        isSchemeAll = SOH.BranchValidationForSchemesAndOffers(xele, ele, _headerData.Branch.Id);

                                    if (isSchemeAll)
                                    {
                                        // A fixed-rate element needs ProductId, FromValue and
                                        // ToValue plus at least one of FixedRate, Discount or
                                        // DiscPercentage, and its group must have SchemeProType.
                                        if (ele.Attribute("ProductId") != null && ele.Attribute("FromValue") != null && ele.Attribute("ToValue") != null
                                            && (ele.Attribute("FixedRate") != null || ele.Attribute("Discount") != null || ele.Attribute("DiscPercentage") != null) && xele.Attribute("SchemeProType") != null)
                                        {
                                            // Product-level match on the line's product id, after
                                            // the barcode-wise check.
                                            if (data.Product.Id.Equals(Convert.ToInt64(ele.Attribute("ProductId").Value)) && SOH.ValidationToCheckIsBarcodeWiseSchemes(ele, data) && Convert.ToInt32(xele.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Product)))
                                            {
                                                if (!data.FreeQtyGiven)
                                                {
                                                    schemeNo += 1;
                                                    ApplyFixedRateSchemeBasedOnProType(data, ele, schemeNo, Convert.ToInt32(SchemeOffersPropertyTypes.Product));
                                                }
                                            }
                                            else if (data.Brand.Id.Equals(Convert.ToInt64(ele.Attribute("ProductId").Value)) && SOH.ValidationToCheckIsBarcodeWiseSchemes(ele, data) && Convert.ToInt32(xele.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Brand)))
                                            {
                                                // Brand-level match: the element's ProductId equals
                                                // the line's brand id, and free-quantity lines are
                                                // skipped.
                                                if (!data.FreeQtyGiven)
                                                {
                                                    schemeNo += 1;
                                                    ApplyFixedRateSchemeBasedOnProType(data, ele, schemeNo, Convert.ToInt32(SchemeOffersPropertyTypes.Brand));
                                                }
                                            }
                                            else if (data.Category.Id.Equals(Convert.ToInt64(ele.Attribute("ProductId").Value)) && SOH.ValidationToCheckIsBarcodeWiseSchemes(ele, data) && Convert.ToInt32(xele.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Category)))
                                            {
                                                // Category-level match uses the line's category id;
                                                // schemeNo is raised only for elements that actually
                                                // reach the worker.
                                                if (!data.FreeQtyGiven)
                                                {
                                                    schemeNo += 1;
                                                    ApplyFixedRateSchemeBasedOnProType(data, ele, schemeNo, Convert.ToInt32(SchemeOffersPropertyTypes.Category));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }
    }
}
