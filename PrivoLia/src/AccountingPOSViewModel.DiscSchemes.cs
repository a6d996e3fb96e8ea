/*
 * Applies quantity-driven discount schemes, held as XML text in discSchemeData and
 * qtyBaseDiscSchemeData, to the POS body lines in _bodyDataSource. ApplyDiscSchemes and
 * ApplyQtyBaseDiscSchemes each parse their XML, walk every scheme and its child entries, and match
 * each entry to the given line by product, brand or category. Product matches are priced in place.
 * Brand and category matches go to a per-type helper. Before pricing, the covered lines are marked
 * with applied-scheme flags, and the brand and category helper skips lines a narrower scheme
 * already marked. Results are written straight into each line's Disc and, in the helper, DiscRate.
 */
using PrivoLia.Helpers;
using TalleTor;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {
        #region Discount Schemes
        /// <summary>
        /// To Apply Discount Schemes in POS
        /// AS an On Schemes of PO
        /// </summary>
        public void ApplyDiscSchemes(AccountingPOSBodyData data)
        {
            // Nothing changes unless the logged-in user's options enable product-wise schemes.
            // With the option off, Disc values already on the lines stay as they are.
            if (TalleTor.Constants.LoginUserOptions.EnableProductWiseSchemes)
            {
                // A null line, or a line whose quantity is zero or negative, is skipped without
                // touching any discount.
                if (data != null && data.Qty > 0)
                {
                    // The empty catch at the end swallows any exception raised inside, such as
                    // malformed XML, a non-numeric attribute or a Qty attribute of 0 in a
                    // division. Lines updated before the failure keep their new Disc values.
                    try
                    {
                        // An empty scheme string, or a line without a positive product id, makes
                        // the call do nothing.
                        if (!string.IsNullOrEmpty(this.discSchemeData) && data.Product.Id > 0)
                        {
                            // The scheme text must parse as one well-formed XML element.
                            // SOH.GetFinalList turns it into the scheme elements to walk. Their
                            // child elements carry the ProductId, Qty and discount attributes read
                            // below.
                            XElement stockElement = XElement.Parse(this.discSchemeData);
                            List<XElement> schemeList = new List<XElement>();
                            schemeList = SOH.GetFinalList(stockElement);

                            // A null or empty scheme list means no scheme applies, and no line is
                            // changed.
                            if (schemeList != null && schemeList.Count > 0)
                            {
                                foreach (XElement xele in schemeList)
                                {
                                    // SelectAll set to 1 makes every child of this scheme eligible
                                    // without a branch check. Any other value, or a missing
                                    // attribute, falls back to the per-child branch check below.
                                    int selectAll = 0;
                                    bool isAvailbleForMultiple = false;
                                    if (xele.Attribute("SelectAll") != null)
                                        selectAll = Convert.ToInt32(xele.Attribute("SelectAll").Value);
                                    if (selectAll == 1)
                                        isAvailbleForMultiple = true;

                                    // schemeNo counts the matching entries seen so far within this
                                    // one scheme and restarts at 0 for each scheme. The pricing
                                    // code uses "schemeNo <= 1" to decide whether a line below one
                                    // block is reset to 0 or keeps what an earlier entry set.
                                    int schemeNo = 0;
                                    foreach (XElement ele in xele.Elements())
                                    {
                                        // Once SOH.BranchValidationForSchemesAndOffers passes for
                                        // one child with the branch id from _headerData, the flag
                                        // stays true for the rest of this scheme's children, so
                                        // they are not checked again.
                                        if (!isAvailbleForMultiple)
                                            isAvailbleForMultiple = SOH.BranchValidationForSchemesAndOffers(xele, ele, _headerData.Branch.Id);

                                        if (isAvailbleForMultiple)
                                        {
                                            // An entry is used only when ProductId, Qty and
                                            // DiscPercentage are all present, even for a
                                            // fixed-amount entry. Discount is optional and reads
                                            // as 0 when absent.
                                            if (ele.Attribute("ProductId") != null && ele.Attribute("Qty") != null && ele.Attribute("DiscPercentage") != null)
                                            {
                                                // This is a product match when the entry's ProductId
                                                // equals the line's product id and
                                                // SOH.ValidationToCheckIsBarcodeWiseSchemes accepts
                                                // the line. The scheme must either have no
                                                // SchemeProType or have the Product type, so a
                                                // scheme without a type is treated as product-wise.
                                                if (data.Product.Id.Equals(Convert.ToInt64(ele.Attribute("ProductId").Value)) && SOH.ValidationToCheckIsBarcodeWiseSchemes(ele, data) &&
                                                    (xele.Attribute("SchemeProType") == null ||
                                                    (xele.Attribute("SchemeProType") != null && Convert.ToInt32(xele.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Product)))))
                                                {
                                                    // Applying Qty Base Schemes to Product Wise
                                                    if (!data.FreeQtyGiven)
                                                    {
                                                        schemeNo++;
                                                        bool isBarcodeWise = false;
                                                        string barcode = string.Empty;
                                                        // SOH.GetAvailbleQtyForQtyBaseScheme gives the
                                                        // quantity in _bodyDataSource counted toward this
                                                        // entry. Its out values report whether the entry is
                                                        // tied to one barcode and which one, and that
                                                        // barcode narrows the lines priced below.
                                                        decimal qty = SOH.GetAvailbleQtyForQtyBaseScheme(this._bodyDataSource, ele, out barcode, out isBarcodeWise);

                                                        // schemeQty is the quantity of the line passed in,
                                                        // while qty is the counted quantity from the helper.
                                                        // The two differ when the product is spread over
                                                        // several lines.
                                                        decimal schemeQty = data.Qty;
                                                        decimal eleQty = Convert.ToDecimal(ele.Attribute("Qty").Value);
                                                        // If DiscPercentage does not parse, it stays 0 and
                                                        // pricing takes the fixed Discount path. When both
                                                        // values are above 0, the percentage wins.
                                                        decimal DiscPercentage = 0;
                                                        decimal Discount = 0;
                                                        if (ele.Attribute("DiscPercentage") != null)
                                                        {
                                                            Decimal.TryParse(ele.Attribute("DiscPercentage").Value, out DiscPercentage);
                                                        }
                                                        if (ele.Attribute("Discount") != null)
                                                        {
                                                            Decimal.TryParse(ele.Attribute("Discount").Value, out Discount);
                                                        }

                                                        // When qty is below the entry's Qty, result and
                                                        // totalApplicableCount both stay 0. A
                                                        // positive-quantity line on the item.Qty < qty path
                                                        // then overruns the budget and gets 0. On the other
                                                        // path it is reset to 0 only while schemeNo is 1.
                                                        int result = 0;
                                                        int totalApplicableCount = 0;
                                                        if (qty >= eleQty)
                                                        {
                                                            // Truncates qty / eleQty to a whole count by
                                                            // splitting its text at '.'. For qty 10 and eleQty 4
                                                            // the text is "2.5", so result is 2. The text is
                                                            // written in the invariant number format, so '.'
                                                            // is always its decimal point.
                                                            string[] strCost = (qty / eleQty).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                                            if (strCost != null)
                                                                int.TryParse(strCost[0], out result);

                                                            // totalApplicableCount starts at qty, rounded to the
                                                            // nearest whole number by Convert.ToInt32. It acts
                                                            // as a budget that each line smaller than qty draws
                                                            // down, in list order.
                                                            totalApplicableCount = Convert.ToInt32(qty);
                                                        }
                                                        // Every non-free line of the entry's product is
                                                        // priced, not only the line passed in. For a
                                                        // barcode-wise entry, the barcode must also match,
                                                        // compared case-insensitively.
                                                        foreach (AccountingPOSBodyData item in _bodyDataSource)
                                                        {
                                                            if (!item.FreeQtyGiven && (isBarcodeWise ? item.Product.Id.Equals(Convert.ToInt64(ele.Attribute("ProductId").Value)) && item.Barcode.ToLower().Equals(barcode.ToLower()) :
                                                                item.Product.Id.Equals(Convert.ToInt64(ele.Attribute("ProductId").Value))))
                                                            {
                                                                // Marks the covered lines as product-wise discounted
                                                                // before pricing. ApplyDiscSchemesBasedOnProType
                                                                // later reads this flag to keep brand and category
                                                                // entries off these lines.
                                                                AssignAppliedSchemeVarForDiscScheme(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Product), item, isBarcodeWise);
                                                                if (DiscPercentage > 0)
                                                                {
                                                                    // item.Qty < qty means the counted quantity is
                                                                    // spread over several lines. Example: qty 10 from
                                                                    // lines of 6 and 4 with a Qty attribute of 4 gives a
                                                                    // budget of 10. The 6-line drops it to 4 and the
                                                                    // 4-line to 0, so both get Qty × Rate ×
                                                                    // DiscPercentage / 100, rounded to 2 places.
                                                                    if (item.Qty < qty)
                                                                    {
                                                                        totalApplicableCount -= Convert.ToInt32(item.Qty);
                                                                        if (totalApplicableCount >= 0)
                                                                            item.Disc = Math.Round((item.Qty * item.Rate * DiscPercentage) / 100, 2);
                                                                        else
                                                                            item.Disc = 0;
                                                                    }
                                                                    else
                                                                    {
                                                                        // A line holding all of qty gets the percentage on
                                                                        // the whole qty once at least one block of the
                                                                        // entry's Qty is reached. Example: qty 10, Rate 50
                                                                        // and 10 percent give Disc 50.00. Below one block,
                                                                        // Disc is reset only for the first matching entry.
                                                                        if (result > 0)
                                                                            item.Disc = Math.Round((qty * item.Rate * DiscPercentage) / 100, 2);
                                                                        else if (schemeNo <= 1)
                                                                            item.Disc = 0;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // On the fixed-amount path, Discount is an amount
                                                                    // per unit. It follows the same budget rule as the
                                                                    // percentage path and is not rounded.
                                                                    if (item.Qty < qty)
                                                                    {
                                                                        totalApplicableCount -= Convert.ToInt32(item.Qty);
                                                                        if (totalApplicableCount >= 0)
                                                                        {
                                                                            // If the line passed in is not a whole multiple of
                                                                            // the entry's Qty and an earlier entry in this
                                                                            // scheme already matched, the discount is charged on
                                                                            // the whole qty instead of this line's quantity.
                                                                            // Example: schemeQty 5, Qty 4, schemeNo 2, qty 8 and
                                                                            // Discount 3 give 24.
                                                                            if (schemeQty % eleQty != 0 && schemeNo > 1)
                                                                            {
                                                                                item.Disc = qty * Discount;
                                                                            }
                                                                            else
                                                                            {
                                                                                item.Disc = item.Qty * Discount;
                                                                            }
                                                                        }
                                                                        else
                                                                            item.Disc = 0;
                                                                    }
                                                                    else
                                                                    {
                                                                        // Both branches below give qty × Discount, so a line
                                                                        // holding all of qty gets the per-unit amount on the
                                                                        // whole qty once a block is reached. Example: qty 10
                                                                        // and Discount 2 give Disc 20.
                                                                        if (result > 0)
                                                                        {
                                                                            if (schemeQty % eleQty != 0 && schemeNo > 1)
                                                                            {
                                                                                item.Disc = qty * Discount;
                                                                            }
                                                                            else
                                                                            {
                                                                                item.Disc = qty * Discount;
                                                                            }
                                                                        }
                                                                        else if (schemeNo <= 1)
                                                                            item.Disc = 0;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (data.Brand != null && data.Brand.Id.Equals(Convert.ToInt64(ele.Attribute("ProductId").Value)) && SOH.ValidationToCheckIsBarcodeWiseSchemes(ele, data) && xele.Attribute("SchemeProType") != null &&
                                                Convert.ToInt32(xele.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Brand)))
                                                {
                                                    // Applying Qty Base Schemes to Brand Wise
                                                    if (!data.FreeQtyGiven)
                                                    {
                                                        // This is a brand match when the entry's ProductId
                                                        // equals the line's brand id and the scheme carries
                                                        // the Brand SchemeProType. Pricing goes to
                                                        // ApplyDiscSchemesBasedOnProType with the running
                                                        // schemeNo.
                                                        schemeNo++;
                                                        ApplyDiscSchemesBasedOnProType(data, ele, schemeNo, Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Brand));
                                                    }
                                                }
                                                else if (data.Category != null && data.Category.Id.Equals(Convert.ToInt64(ele.Attribute("ProductId").Value)) && SOH.ValidationToCheckIsBarcodeWiseSchemes(ele, data) && xele.Attribute("SchemeProType") != null &&
                                                Convert.ToInt32(xele.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Category)))
                                                {
                                                    // Applying Qty Base Schemes to Category Wise
                                                    if (!data.FreeQtyGiven)
                                                    {
                                                        // A category match works the same way, using the
                                                        // line's category id and the Category type. The
                                                        // branches are chained with else, so an entry prices
                                                        // the line as at most one of product, brand or
                                                        // category.
                                                        schemeNo++;
                                                        ApplyDiscSchemesBasedOnProType(data, ele, schemeNo, Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Category));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// To Assign CheckingVar Applied in BodyData For Disc Schemes
        /// </summary>
        /// <param name="schemeProType"></param>
        /// <param name="item"></param>
        /// <param name="isBarcodeWise"></param>
        private void AssignAppliedSchemeVarForDiscScheme(int schemeProType, AccountingPOSBodyData item, bool isBarcodeWise)
        {
            // Sets the matching discount-applied flag on item and on every body line sharing its
            // product (and its barcode, case-insensitively, when barcode-wise), its brand or its
            // category. ApplyDiscSchemesBasedOnProType reads these flags to keep brand entries off
            // product-marked lines, and category entries off product- or brand-marked lines. This
            // method only sets flags and never clears them. Any other schemeProType changes
            // nothing.
            if (schemeProType == Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Product))
            {
                item.IsDiscProductWiseApply = true;
                if (isBarcodeWise)
                {
                    // The Select lambda sets the flag as a side effect. ToList forces the deferred
                    // query to run, and without it no line would be marked. The returned list is
                    // discarded.
                    this._bodyDataSource.Where(x=>x.Product.Id.Equals(item.Product.Id) && x.Barcode.ToLower().Equals(item.Barcode.ToLower())).Select(x =>
                    {
                        x.IsDiscProductWiseApply = true;
                        return x;
                    }).ToList();
                }
                else
                {
                    this._bodyDataSource.Where(x => x.Product.Id.Equals(item.Product.Id)).Select(x =>
                    {
                        x.IsDiscProductWiseApply = true;
                        return x;
                    }).ToList();
                }
            }
            else if (schemeProType == Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Brand))
            {
                item.IsDiscBrandWiseApply = true;
                // Every body line's Brand is read here, so a line with a null Brand throws. The
                // caller's catch then ends the pass.
                this._bodyDataSource.Where(x => x.Brand.Id.Equals(item.Brand.Id)).Select(x =>
                {
                    x.IsDiscBrandWiseApply = true;
                    return x;
                }).ToList();
            }
            else if (schemeProType == Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Category))
            {
                item.IsDiscCatgoryWiseApply = true;
                // As with brands, every body line's Category must be non-null for this lookup to
                // complete.
                this._bodyDataSource.Where(x => x.Category.Id.Equals(item.Category.Id)).Select(x =>
                {
                    x.IsDiscCatgoryWiseApply = true;
                    return x;
                }).ToList();
            }
        }

        /// <summary>
        /// To Apply Discount Schemes Based On The Prototype
        /// i.e Product , Brand or Category
        /// </summary>
        private void ApplyDiscSchemesBasedOnProType(AccountingPOSBodyData data, XElement xele, int schemeNo, int schemeProType)
        {
            // Prices one brand or category entry, where xele is a child entry and not a scheme,
            // across the body lines it covers. SOH.GetAvailbleQtyForDiscSchemeOnProType supplies
            // the counted quantity and the barcode scope. The same block-and-budget rules as
            // ApplyDiscSchemes then apply, with DiscRate also written on the percentage path. A
            // counted quantity of 0 or less leaves every line unchanged.
            bool isBarcodeWise = false;
            string barcode = string.Empty;
            decimal qty = SOH.GetAvailbleQtyForDiscSchemeOnProType(this._bodyDataSource, data, xele, out barcode, out isBarcodeWise, schemeProType);
            if (qty > 0)
            {
                decimal schemeQty = data.Qty;
                // The caller has already checked that Qty is present, but a non-numeric value
                // still throws, and the caller's catch handles it.
                decimal eleQty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                decimal DiscPercentage = 0;
                decimal Discount = 0;
                if (xele.Attribute("DiscPercentage") != null)
                {
                    Decimal.TryParse(xele.Attribute("DiscPercentage").Value, out DiscPercentage);
                }
                if (xele.Attribute("Discount") != null)
                {
                    Decimal.TryParse(xele.Attribute("Discount").Value, out Discount);
                }

                // When qty is below the entry's Qty, result and totalApplicableCount stay 0. This
                // has the same effect on pricing as in ApplyDiscSchemes.
                int result = 0;
                int totalApplicableCount = 0;
                if (qty >= eleQty)
                {
                    // Worked example: qty 7, eleQty 3 gives 2.333..., so result is 2. The text is
                    // written in the invariant number format, so '.' is always its decimal point.
                    string[] strCost = (qty / eleQty).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                    if (strCost != null)
                        int.TryParse(strCost[0], out result);

                    totalApplicableCount = Convert.ToInt32(qty);
                }

                List<AccountingPOSBodyData> colProducts = new List<AccountingPOSBodyData>();
                // SOH.IsProductExistInList sets the scope. A value of 1 takes every eligible line
                // of the brand or category, and 2 takes only lines of the passed-in line's
                // product. Any other value leaves colProducts empty, so nothing is priced.
                int isProductExistInList = SOH.IsProductExistInList(xele, data.Product.Id);
                if (schemeProType == Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Product))
                {
                    // ApplyDiscSchemes passes only Brand or Category, so it never reaches the
                    // Product case. This case selects non-free lines of the entry's product.
                    colProducts = this._bodyDataSource.Where(x => x.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven).ToList();
                }
                else if (schemeProType == Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Brand))
                {
                    // Brand candidates are non-free lines of the brand not already marked
                    // product-wise, so a product entry takes precedence over a brand entry on the
                    // same line.
                    if (isProductExistInList == 1)
                        colProducts = this._bodyDataSource.Where(x => x.Brand.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven && !x.IsDiscProductWiseApply).ToList();
                    else if (isProductExistInList == 2)
                        colProducts = this._bodyDataSource.Where(x => x.Brand.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven && !x.IsDiscProductWiseApply && x.Product.Id.Equals(data.Product.Id)).ToList();
                }
                else if (schemeProType == Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Category))
                {
                    // Category candidates also exclude brand-marked lines, which gives the
                    // precedence order product, then brand, then category.
                    if (isProductExistInList == 1)
                        colProducts = this._bodyDataSource.Where(x => x.Category.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven && !x.IsDiscProductWiseApply && !x.IsDiscBrandWiseApply).ToList();
                    else if (isProductExistInList == 2)
                        colProducts = this._bodyDataSource.Where(x => x.Category.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven && !x.IsDiscProductWiseApply && !x.IsDiscBrandWiseApply && x.Product.Id.Equals(data.Product.Id)).ToList();
                }

                foreach (AccountingPOSBodyData item in colProducts)
                {
                    // SOH.ValidBarcodeOrProduct checks each candidate against the barcode scope
                    // reported above before any flag or discount is written.
                    if (SOH.ValidBarcodeOrProduct(isBarcodeWise, xele, item, barcode, schemeProType))
                    {
                        AssignAppliedSchemeVarForDiscScheme(schemeProType, item, isBarcodeWise);
                        if (DiscPercentage > 0)
                        {
                            if (item.Qty < qty)
                            {
                                totalApplicableCount -= Convert.ToInt32(item.Qty);
                                if (totalApplicableCount >= 0)
                                {
                                    // Unlike ApplyDiscSchemes, this also records the percentage in
                                    // DiscRate. In the count-exceeded branch below it, both Disc
                                    // and DiscRate are cleared.
                                    item.DiscRate = DiscPercentage;
                                    item.Disc = Math.Round((item.Qty * item.Rate * DiscPercentage) / 100, 2);
                                }
                                else
                                {
                                    item.DiscRate = 0;
                                    item.Disc = 0;
                                }
                            }
                            else
                            {
                                // A line holding all of qty gets the percentage on the whole qty,
                                // with DiscRate set, once a block is reached. Below one block,
                                // Disc and DiscRate are reset only for the first matching entry.
                                if (result > 0)
                                {
                                    item.DiscRate = DiscPercentage;
                                    item.Disc = Math.Round((qty * item.Rate * DiscPercentage) / 100, 2);
                                }
                                else if (schemeNo <= 1)
                                {
                                    item.DiscRate = 0;
                                    item.Disc = 0;
                                }
                            }
                        }
                        else
                        {
                            // The fixed-amount path never writes DiscRate, so a rate left by an
                            // earlier percentage entry stays on the line.
                            if (item.Qty < qty)
                            {
                                totalApplicableCount -= Convert.ToInt32(item.Qty);
                                if (totalApplicableCount >= 0)
                                {
                                    // If the line passed in is not a whole multiple of Qty and an
                                    // earlier entry in this scheme matched, the Disc already on
                                    // the line is spread per unit of schemeQty and kept on top of
                                    // the new amount. Example: Disc 20 and schemeQty 5 give 4, so
                                    // Disc becomes 4 + item.Qty × Discount. schemeQty then drops
                                    // to 4 for the next line.
                                    if (schemeQty % eleQty != 0 && schemeNo > 1)
                                    {
                                        decimal freediscvalue = item.Disc / schemeQty;
                                        if (freediscvalue > 0)
                                            schemeQty -= 1;
                                        item.Disc = (freediscvalue + item.Qty * Discount);
                                    }
                                    else
                                    {
                                        item.Disc = item.Qty * Discount;
                                    }
                                }
                                else
                                    item.Disc = 0;
                            }
                            else
                            {
                                // A line holding all of qty follows the same rule, with qty in
                                // place of its own quantity. Below one block, Disc is reset to 0
                                // only for the first matching entry.
                                if (result > 0)
                                {
                                    if (schemeQty % eleQty != 0 && schemeNo > 1)
                                    {
                                        decimal freediscvalue = item.Disc / schemeQty;
                                        if (freediscvalue > 0)
                                            schemeQty -= 1;
                                        item.Disc = (freediscvalue + qty * Discount);
                                    }
                                    else
                                    {
                                        item.Disc = qty * Discount;
                                    }
                                }
                                else if (schemeNo <= 1)
                                    item.Disc = 0;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Qty In Base Discount Schemes

        /// <summary>
        /// Uses the same walk and matching as ApplyDiscSchemes, over qtyBaseDiscSchemeData, but a
        /// single line holding all of qty earns discount only on whole blocks of the entry's Qty.
        /// The percentage applies to result × Qty units, and a fixed Discount is given once per
        /// block rather than per unit. Lines get the separate QtyInBase flags. Brand and category
        /// entries go to ApplyQtyInBaseDiscSchemesBasedOnProType.
        /// </summary>
        public void ApplyQtyBaseDiscSchemes(AccountingPOSBodyData data)
        {
            if (TalleTor.Constants.LoginUserOptions.EnableProductWiseSchemes)
            {
                if (data != null && data.Qty > 0)
                {
                    try
                    {
                        // This method reads qtyBaseDiscSchemeData, not discSchemeData. An empty
                        // string, or a line without a positive product id, leaves every line
                        // unchanged.
                        if (!string.IsNullOrEmpty(this.qtyBaseDiscSchemeData) && data.Product.Id > 0)
                        {
                            XElement stockElement = XElement.Parse(this.qtyBaseDiscSchemeData);
                            List<XElement> schemeList = new List<XElement>();
                            schemeList = SOH.GetFinalList(stockElement);

                            if (schemeList != null && schemeList.Count > 0)
                            {
                                foreach (XElement xele in schemeList)
                                {
                                    int selectAll = 0;
                                    bool isAvailbleForMultiple = false;
                                    if (xele.Attribute("SelectAll") != null)
                                        selectAll = Convert.ToInt32(xele.Attribute("SelectAll").Value);
                                    if (selectAll == 1)
                                        isAvailbleForMultiple = true;

                                    // schemeNo again restarts for each scheme. Through schemeNo <=
                                    // 1, it decides whether a line below one block is reset to 0.
                                    int schemeNo = 0;
                                    foreach (XElement ele in xele.Elements())
                                    {
                                        // As in ApplyDiscSchemes, once one child passes the branch
                                        // check, the flag stays set for the later children of this
                                        // scheme.
                                        if (!isAvailbleForMultiple)
                                            isAvailbleForMultiple = SOH.BranchValidationForSchemesAndOffers(xele, ele, _headerData.Branch.Id);

                                        if (isAvailbleForMultiple)
                                        {
                                            // DiscPercentage must be present even for fixed-amount
                                            // entries. A missing Discount reads as 0.
                                            if (ele.Attribute("ProductId") != null && ele.Attribute("Qty") != null && ele.Attribute("DiscPercentage") != null)
                                            {
                                                // A scheme without a SchemeProType counts as
                                                // product-wise here too.
                                                if (data.Product.Id.Equals(Convert.ToInt64(ele.Attribute("ProductId").Value)) && SOH.ValidationToCheckIsBarcodeWiseSchemes(ele, data) &&
                                                    (xele.Attribute("SchemeProType") == null ||
                                                    (xele.Attribute("SchemeProType") != null && Convert.ToInt32(xele.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Product)))))
                                                {
                                                    // Applying Qty Base Schemes to Product Wise
                                                    if (data.FreeQtyGiven == false)
                                                    {
                                                        schemeNo++;
                                                        bool isBarcodeWise = false;
                                                        string barcode = string.Empty;
                                                        decimal qty = SOH.GetAvailbleQtyForQtyBaseScheme(this._bodyDataSource, ele, out barcode, out isBarcodeWise);
                                                        decimal eleQty = Convert.ToDecimal(ele.Attribute("Qty").Value);
                                                        // Percentage is checked first when pricing. A zero
                                                        // or unparsable value falls through to the per-block
                                                        // Discount.
                                                        decimal Percentage = 0;
                                                        decimal Discount = 0;
                                                        if (ele.Attribute("DiscPercentage") != null)
                                                        {
                                                            Decimal.TryParse(ele.Attribute("DiscPercentage").Value, out Percentage);
                                                        }
                                                        if (ele.Attribute("Discount") != null)
                                                        {
                                                            Decimal.TryParse(ele.Attribute("Discount").Value, out Discount);
                                                        }

                                                        int result = 0;
                                                        // Unlike ApplyDiscSchemes, this runs even when qty
                                                        // is below the entry's Qty. The text then starts
                                                        // with "0", so result is 0. A Qty attribute of 0
                                                        // throws here. Example: qty 10 and Qty 4 give "2.5",
                                                        // so result is 2.
                                                        string[] strCost = (qty / eleQty).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                                        if (strCost != null)
                                                            int.TryParse(strCost[0], out result);
                                                        int totalApplicableCount = 0;
                                                        // The budget is the largest multiple of the entry's
                                                        // Qty not above qty rounded to a whole number, found
                                                        // by counting down. Example: qty 10 and Qty 4 try 10
                                                        // and 9, then stop at 8. If no multiple exists, as
                                                        // for qty 3 with Qty 4, the budget stays 0.
                                                        for (int i = Convert.ToInt32(qty); i > 0; i--)
                                                        {
                                                            if (i % eleQty == 0)
                                                            {
                                                                totalApplicableCount = i;
                                                                break;
                                                            }
                                                        }

                                                        // Based On QtyInBase
                                                        foreach (AccountingPOSBodyData item in _bodyDataSource)
                                                        {
                                                            // Every non-free line of the entry's product is
                                                            // priced. For a barcode-wise entry, the barcode must
                                                            // also match, compared case-insensitively.
                                                            if (!item.FreeQtyGiven && (isBarcodeWise ? item.Product.Id.Equals(Convert.ToInt64(ele.Attribute("ProductId").Value)) && item.Barcode.ToLower().Equals(barcode.ToLower()) :
                                                                item.Product.Id.Equals(Convert.ToInt64(ele.Attribute("ProductId").Value))))
                                                            {
                                                                // Marks lines with the QtyInBase flags, not the
                                                                // IsDisc flags set by ApplyDiscSchemes.
                                                                AssignAppliedSchemeVarForQtyInBaseDiscScheme(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Product), item, isBarcodeWise);
                                                                if (Percentage > 0)
                                                                {
                                                                    // Example: lines of 6 and 4 for qty 10 with Qty 4
                                                                    // give a budget of 8. The 6-line leaves 2 and is
                                                                    // discounted on its own 6 units. The 4-line drives
                                                                    // the budget to -2 and gets 0. Lines are consumed in
                                                                    // list order.
                                                                    if (item.Qty < qty)
                                                                    {
                                                                        totalApplicableCount -= Convert.ToInt32(item.Qty);
                                                                        if (totalApplicableCount >= 0)
                                                                            item.Disc = Math.Round((item.Qty * item.Rate * Percentage) / 100, 2);
                                                                        else
                                                                            item.Disc = 0;
                                                                    }
                                                                    else
                                                                    {
                                                                        // A single line holding all of qty is discounted
                                                                        // only on whole blocks. Example: qty 10, Qty 4, Rate
                                                                        // 50 and 10 percent give result 2. The discount then
                                                                        // covers 8 units, so Disc is 40.00 rather than
                                                                        // 50.00.
                                                                        if (result > 0)
                                                                            item.Disc = Math.Round(((result * eleQty) * item.Rate * Percentage) / 100, 2);
                                                                        else if (schemeNo <= 1)
                                                                            item.Disc = 0;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // On the fixed-amount path, lines smaller than qty
                                                                    // get the per-unit Discount × their own quantity
                                                                    // while the budget holds, and 0 once it is overrun.
                                                                    if (item.Qty < qty)
                                                                    {
                                                                        totalApplicableCount -= Convert.ToInt32(item.Qty);
                                                                        if (totalApplicableCount >= 0)
                                                                            item.Disc = item.Qty * Discount;
                                                                        else
                                                                            item.Disc = 0;
                                                                    }
                                                                    else
                                                                    {
                                                                        // A single line earns Discount once per block, not
                                                                        // per unit. Example: result 2 and Discount 15 give
                                                                        // Disc 30. Below one block, Disc is reset to 0 only
                                                                        // for the first matching entry.
                                                                        if (result > 0)
                                                                            item.Disc = (result * Discount);
                                                                        else if (schemeNo <= 1)
                                                                            item.Disc = 0;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (data.Brand != null && data.Brand.Id.Equals(Convert.ToInt64(ele.Attribute("ProductId").Value)) && SOH.ValidationToCheckIsBarcodeWiseSchemes(ele, data) && xele.Attribute("SchemeProType") != null &&
                                                Convert.ToInt32(xele.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Brand)))
                                                {
                                                    // Applying Qty Base Schemes to Brand Wise
                                                    if (!data.FreeQtyGiven)
                                                    {
                                                        // Brand entries are compared with the line's brand
                                                        // id, and category entries below with its category
                                                        // id. Each needs the matching SchemeProType.
                                                        schemeNo++;
                                                        ApplyQtyInBaseDiscSchemesBasedOnProType(data, ele, schemeNo, Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Brand));
                                                    }
                                                }
                                                else if (data.Category != null && data.Category.Id.Equals(Convert.ToInt64(ele.Attribute("ProductId").Value)) && SOH.ValidationToCheckIsBarcodeWiseSchemes(ele, data) && xele.Attribute("SchemeProType") != null &&
                                                Convert.ToInt32(xele.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Category)))
                                                {
                                                    // Applying Qty Base Schemes to Category Wise
                                                    if (!data.FreeQtyGiven)
                                                    {
                                                        schemeNo++;
                                                        ApplyQtyInBaseDiscSchemesBasedOnProType(data, ele, schemeNo, Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Category));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Does the same job as AssignAppliedSchemeVarForDiscScheme for the QtyInBase flags. It
        /// marks item and every body line sharing its product (and barcode when barcode-wise), its
        /// brand or its category. It only sets flags. Any other schemeProType changes nothing.
        /// </summary>
        private void AssignAppliedSchemeVarForQtyInBaseDiscScheme(int schemeProType, AccountingPOSBodyData item, bool isBarcodeWise)
        {
            if (schemeProType == Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Product))
            {
                item.IsQtyInBaseProductWiseApply = true;
                if (isBarcodeWise)
                {
                    // ToList is what runs the Select, so the flag-setting lambda executes. The
                    // returned list is discarded.
                    this._bodyDataSource.Where(x => x.Product.Id.Equals(item.Product.Id) && x.Barcode.ToLower().Equals(item.Barcode.ToLower())).Select(x =>
                    {
                        x.IsQtyInBaseProductWiseApply = true;
                        return x;
                    }).ToList();
                }
                else
                {
                    this._bodyDataSource.Where(x => x.Product.Id.Equals(item.Product.Id)).Select(x =>
                    {
                        x.IsQtyInBaseProductWiseApply = true;
                        return x;
                    }).ToList();
                }
            }
            else if (schemeProType == Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Brand))
            {
                item.IsQtyInBaseBrandWiseApply = true;
                // Every body line's Brand must be non-null, or this lookup throws and the caller's
                // catch ends the pass.
                this._bodyDataSource.Where(x => x.Brand.Id.Equals(item.Brand.Id)).Select(x =>
                {
                    x.IsQtyInBaseBrandWiseApply = true;
                    return x;
                }).ToList();
            }
            else if (schemeProType == Convert.ToInt32(TalleTor.LandevelEnums.SchemeOffersPropertyTypes.Category))
            {
                item.IsQtyInBaseCatgoryWiseApply = true;
                // Every body line's Category must likewise be non-null for this lookup to
                // complete.
                this._bodyDataSource.Where(x => x.Category.Id.Equals(item.Category.Id)).Select(x =>
                {
                    x.IsQtyInBaseCatgoryWiseApply = true;
                    return x;
                }).ToList();
            }
        }

        #endregion
    }
}
