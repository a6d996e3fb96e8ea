/*
 * Applies two kinds of product-wise discount scheme to the bill lines in _bodyDataSource, and
 * refills a voucher's header from XML when an existing voucher is copied. ApplyDiscSchemes reads
 * quantity schemes from discSchemeData and recomputes Disc on every line of the product whose line
 * was just changed. ApplyComboSchemes reads bundle schemes from comboSchemeDataNew, counts how
 * many complete bundles the bill holds with GetAvailbleQtyForComboSchemes, then adds a per-unit
 * discount to each bundled line or clears discounts through RemoveDiscWhileCSFailed. Both scheme
 * methods need LoginUserOptions.EnableProductWiseSchemes and swallow any exception, so a failure
 * leaves the lines changed up to that point. FillValuesOfTheTransactionForTheCopyVNo sends the
 * Header, Products and Collections sections of a copied voucher to their own filling methods.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class RetailPOSViewModel
    {
        #region FUNCTIONS
        /// <summary>
        /// Recomputes Disc for the lines of the product in data, using every quantity scheme whose
        /// item names that product. A scheme gives either a percentage of Rate or a flat amount per
        /// unit, and only when the product's available quantity reaches the scheme's Qty.
        /// </summary>
        public void ApplyDiscSchemes(RetailPOSBodyData data)
        {
            // With the option off or data null the method does nothing, so existing line discounts
            // stay as they are.
            if (LoginUserOptions.EnableProductWiseSchemes && data != null)
            {
                try
                {
                    // A line without a positive product id can't match any scheme item, so parsing
                    // is skipped.
                    if (!string.IsNullOrEmpty(discSchemeData) && data.Product.Id > 0)
                    {
                        XElement xele = XElement.Parse(discSchemeData);

                        // Scheme elements sit two levels under the root, and each one's children
                        // are its product items.
                        foreach (XElement xele1 in xele.Elements().Elements())
                        {
                            // selectAll and userCondition are reset for each scheme, so one
                            // scheme's branch result never carries into the next.
                            int selectAll = 0;
                            bool userCondition = false;

                            if (xele1.Attribute("SelectAll") != null)
                                selectAll = Convert.ToInt32(xele1.Attribute("SelectAll").Value);

                            if (selectAll == 1) userCondition = true;

                            // productCount counts the items of this one scheme that matched the
                            // product. Later branches use it to tell the first matching item from
                            // any repeat of the same product in the scheme.
                            int productCount = 0;

                            foreach (XElement xele2 in xele1.Elements())
                            {
                                // Once the branch check passes for one item, it is not called
                                // again for the rest of this scheme's items.
                                if (!userCondition) userCondition = BranchValidationForSchemesAndOffers(xele1, xele2);

                                if (userCondition)
                                {
                                    // ProductId, Qty and DiscPercentage must all be present.
                                    // Discount is optional and stays 0 when absent.
                                    if (xele2.Attribute("ProductId") != null && xele2.Attribute("Qty") != null && xele2.Attribute("DiscPercentage") != null)
                                    {
                                        if (data.Product.Id.Equals(Convert.ToInt64(xele2.Attribute("ProductId").Value)) && ValidationForApplyDiscSchemes(xele2, data))
                                        {
                                            // Lines already flagged FreeQtyGiven are left alone,
                                            // so a free-quantity line never triggers this scheme.
                                            if (!data.FreeQtyGiven)
                                            {
                                                productCount++;

                                                bool isBarcodeWise = false;
                                                string productBarcode = string.Empty;

                                                // Qty is the product's available quantity across the
                                                // bill as reported by the helper. The out values
                                                // decide whether lines are also matched by barcode
                                                // below.
                                                decimal Qty = GetAvailbleQtyForQtyBaseScheme(xele2, out productBarcode, out isBarcodeWise);

                                                // quantity keeps the triggering line's own Qty. The
                                                // flat-discount branches divide by it and reduce it
                                                // as they walk the lines.
                                                decimal quantity = data.Qty;
                                                decimal DiscQty = Convert.ToDecimal(xele2.Attribute("Qty").Value);
                                                decimal DiscPercentage = 0, Discount = 0;

                                                if (xele2.Attribute("DiscPercentage") != null)
                                                {
                                                    // A failed parse leaves DiscPercentage at 0, so the
                                                    // item is treated as a flat Discount scheme.
                                                    Decimal.TryParse(xele2.Attribute("DiscPercentage").Value, out DiscPercentage);
                                                }

                                                if (xele2.Attribute("Discount") != null)
                                                {
                                                    Decimal.TryParse(xele2.Attribute("Discount").Value, out Discount);
                                                }

                                                int count = 0;
                                                int Qty_ = 0;
                                                // Below the threshold, count and Qty_ stay 0. For
                                                // example, Qty 2 and DiscQty 3 leave Qty_ at 0, so a
                                                // matching line of 1 drives it to -1 and gets Disc
                                                // 0.
                                                if (Qty >= DiscQty)
                                                {
                                                    // Integer part of Qty / DiscQty, taken from the text
                                                    // before the decimal point. For example, Qty 7 and
                                                    // DiscQty 3 give 2.333…, so count is 2. The quotient
                                                    // is written in the invariant number format, so '.'
                                                    // is always its decimal point.
                                                    string[] strValues = (Qty / DiscQty).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                                    if (strValues != null) int.TryParse(strValues[0], out count);
                                                    // Convert.ToInt32 rounds a fractional Qty to the
                                                    // nearest whole number, with halves going to the
                                                    // even one, so Qty_ is a whole-unit budget.
                                                    Qty_ = Convert.ToInt32(Qty);
                                                }

                                                // Every line of the bill is walked, not only data,
                                                // so all lines of the product get their Disc
                                                // rewritten together.
                                                foreach (RetailPOSBodyData model in _bodyDataSource)
                                                {
                                                    // Barcode matching ignores case. Lines without
                                                    // barcode-wise mode match on product id alone.
                                                    // Lines flagged FreeQtyGiven are skipped, as they
                                                    // are left out of Qty.
                                                    if (!model.FreeQtyGiven && (isBarcodeWise ? model.Product.Id.Equals(Convert.ToInt64(xele2.Attribute("ProductId").Value)) && model.Barcode.ToLower().Equals(productBarcode.ToLower()) :
                                                                        model.Product.Id.Equals(Convert.ToInt64(xele2.Attribute("ProductId").Value))))
                                                    {

                                                        // A positive percentage takes priority over any flat
                                                        // Discount on the same item.
                                                        if (DiscPercentage > 0)
                                                        {
                                                            // A line smaller than the total shares the budget
                                                            // with other lines, which are walked in bill order.
                                                            // For example, Qty 5 split into lines of 2 and 3
                                                            // gives Qty_ 5, then 3, then 0, so both lines get a
                                                            // discount. A later line that drives Qty_ below 0
                                                            // gets none.
                                                            if (model.Qty < Qty)
                                                            {
                                                                Qty_ -= Convert.ToInt32(model.Qty);

                                                                // For example, 2 units at Rate 100 with 10 percent
                                                                // give Math.Round(2 * 100 * 10 / 100, 2) = 20.
                                                                if (Qty_ >= 0)
                                                                    model.Disc = Math.Round(model.Qty * model.Rate * DiscPercentage / 100M, 2);
                                                                else
                                                                    model.Disc = 0;
                                                            }
                                                            else
                                                            {
                                                                // When one line holds the whole quantity, the
                                                                // percentage applies to all of Qty, not only to the
                                                                // full blocks. Qty 7, DiscQty 3, Rate 100 and 10
                                                                // percent give 70. With count 0, Disc is cleared
                                                                // only for the first matching item of the scheme,
                                                                // and a later item keeps what an earlier one set.
                                                                if (count > 0)
                                                                    model.Disc = Math.Round(Qty * model.Rate * DiscPercentage / 100M, 2);
                                                                else if (productCount <= 1) model.Disc = 0;
                                                            }

                                                        }
                                                        else
                                                        {
                                                            // Flat per-unit branch. The budget walk over Qty_
                                                            // works as in the percentage branch above.
                                                            if (model.Qty < Qty)
                                                            {
                                                                Qty_ -= Convert.ToInt32(model.Qty);

                                                                if (Qty_ >= 0)
                                                                {
                                                                    // This branch is taken when the triggering line's
                                                                    // quantity is not a multiple of DiscQty and the
                                                                    // product has already matched an earlier item of
                                                                    // this scheme. The line's current Disc is then
                                                                    // spread per unit and carried into the new value.
                                                                    if (quantity % DiscQty != 0 && productCount > 1)
                                                                    {
                                                                        // For example, Disc 30 and quantity 3 give dummyDisc
                                                                        // 10 and leave quantity at 2. A line of 2 units with
                                                                        // Discount 5 then gets 10 + 2 * 5 = 20.
                                                                        decimal dummyDisc = model.Disc / quantity;

                                                                        if (dummyDisc > 0) quantity -= 1;

                                                                        model.Disc = dummyDisc + (model.Qty * Discount);
                                                                    }
                                                                    else
                                                                    {
                                                                        // Here the flat amount covers every unit of the
                                                                        // line, not only the units in full blocks.
                                                                        model.Disc = (model.Qty * Discount);
                                                                    }
                                                                }
                                                                else
                                                                    model.Disc = 0;

                                                            }
                                                            else
                                                            {
                                                                // When one line holds the whole quantity, only count
                                                                // full blocks earn the flat Discount. count 0 clears
                                                                // Disc just for the first matching item, as in the
                                                                // percentage branch.
                                                                if (count > 0)
                                                                {
                                                                    if (quantity % DiscQty != 0 && productCount > 1)
                                                                    {
                                                                        decimal dummyDisc = model.Disc / quantity;

                                                                        if (dummyDisc > 0) quantity -= 1;

                                                                        // The carried per-unit value is added to the amount
                                                                        // for the full blocks, in the same way as the
                                                                        // partial-line branch above.
                                                                        model.Disc = dummyDisc + (count * DiscQty * Discount);
                                                                    }
                                                                    else
                                                                    {
                                                                        // The flat Discount is given per unit in the full
                                                                        // blocks. For example, DiscQty 3, Discount 10 and 7
                                                                        // units give count 2, so Disc is 2 * 3 * 10 = 60.
                                                                        model.Disc = (count * DiscQty * Discount);
                                                                    }
                                                                }
                                                                else if (productCount <= 1) model.Disc = 0;

                                                            }
                                                        }
                                                    }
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

        /// <summary>
        /// Finds every combo scheme that has an item for bodyData's product and checks whether the
        /// bill holds at least one full bundle of it. Each complete bundle adds the item's per-unit
        /// Discount to the lines of its products. A scheme whose bundle is incomplete clears Disc
        /// on the lines of its items.
        /// </summary>
        public void ApplyComboSchemes(RetailPOSBodyData bodyData)
        {
            try
            {
                if (LoginUserOptions.EnableProductWiseSchemes && bodyData != null)
                {
                    // An empty bill or missing scheme XML skips the whole pass.
                    if (!string.IsNullOrEmpty(this.comboSchemeDataNew) && _bodyDataSource.Count() > 0)
                    {
                        XElement xeleCombo = XElement.Parse(comboSchemeDataNew);

                        // isToContinue is declared once for all schemes, and each item check below
                        // overwrites it.
                        bool isToContinue = false;
                        List<XElement> xeleItems = new List<XElement>();

                        // Root children group the schemes. Each grandchild is one scheme, and its
                        // children are the items of the bundle.
                        foreach (XElement xele1 in xeleCombo.Elements())
                        {
                            foreach (XElement xele2 in xele1.Elements())
                            {

                                int selectAll = 0;
                                bool userCondition = false;

                                if (xele2.Attribute("SelectAll") != null)
                                    selectAll = Convert.ToInt32(xele2.Attribute("SelectAll").Value);

                                if (selectAll == 1) userCondition = true;

                                foreach (XElement xele3 in xele2.Elements())
                                {
                                    // As in ApplyDiscSchemes, once the branch check passes, later
                                    // items of the scheme skip it.
                                    if (!userCondition) userCondition = BranchValidationForSchemesAndOffers(xele2, xele3);
                                    // Only items that carry a Discount can make a scheme match.
                                    // The bundle checks further down need ProductId and Qty alone.
                                    if (userCondition && xele3.Attribute("ProductId") != null && xele3.Attribute("Qty") != null && xele3.Attribute("Discount") != null)
                                    {
                                        if (bodyData.Product.Id.Equals(Convert.ToInt64(xele3.Attribute("ProductId").Value)) && ValidationForApplyDiscSchemes(xele3, bodyData))
                                        {
                                            // The whole scheme is collected once for each of its
                                            // items that matches, so a scheme listing the product
                                            // twice is evaluated twice.
                                            xeleItems.Add(xele2);
                                        }
                                    }
                                }
                            }
                        }

                        if (xeleItems != null && xeleItems.Count > 0)
                        {

                            foreach (XElement xeleMain in xeleItems)
                            {
                                // Maps each item's ProductId to the quantity of that product still
                                // free for bundling in the bill.
                                Dictionary<long, decimal> numberValidationForComboSchemes = new Dictionary<long, decimal>();

                                foreach (XElement xele in xeleMain.Elements())
                                {
                                    if (xele.Attribute("ProductId") != null && xele.Attribute("Qty") != null)
                                    {
                                        int count = 0;

                                        // The helper also sets ApplyComboSchemes on the matching
                                        // lines, even if this scheme then fails.
                                        decimal qty = GetAvailbleQtyForComboSchemes(xele, out count);

                                        // A product with no line, or with less than one bundle's
                                        // Qty, stops the check at once with isToContinue false.
                                        if (count <= 0 || qty < Convert.ToDecimal(xele.Attribute("Qty").Value))
                                        {
                                            isToContinue = false;
                                            break;
                                        }
                                        else
                                            isToContinue = true;

                                        // Dictionary.Add throws if a scheme lists the same
                                        // ProductId twice. The outer catch then ends the whole
                                        // pass.
                                        numberValidationForComboSchemes.Add(Convert.ToInt64(xele.Attribute("ProductId").Value), qty);
                                    }
                                }

                                // A failing item leaves isToContinue false through the break, so
                                // true here means every item covered at least one bundle.
                                if (isToContinue && numberValidationForComboSchemes != null && numberValidationForComboSchemes.Count > 0)
                                {
                                    Dictionary<long, decimal> contExe = new Dictionary<long, decimal>();

                                    // Each round subtracts every collected item's Qty from the
                                    // available pool and adds the same Qty to contExe. It stops
                                    // once some product cannot cover its Qty, so only complete
                                    // bundles are counted. For example, items A×1 and B×2 with 3 A
                                    // and 4 B available give A 2/B 2, then A 1/B 0, so contExe is
                                    // A 2, B 4. Only the items of xeleMain are walked.
                                    while (!numberValidationForComboSchemes.Values.Contains(0) && xeleMain.Elements().Where(e => e.Attribute("ProductId") != null && e.Attribute("Qty") != null).All(e => numberValidationForComboSchemes[Convert.ToInt64(e.Attribute("ProductId").Value)] >= Convert.ToDecimal(e.Attribute("Qty").Value)))
                                    {
                                        // One pass takes one bundle: for each item, its Qty moves
                                        // from the pool to contExe.
                                        foreach (XElement xele in xeleMain.Elements())
                                        {
                                            if (xele.Attribute("ProductId") != null && xele.Attribute("Qty") != null)
                                            {
                                                // Removing and re-adding the key replaces its value,
                                                // and the Sum over a single key just reads it.
                                                if (numberValidationForComboSchemes.Keys.Contains(Convert.ToInt64(xele.Attribute("ProductId").Value)))
                                                {
                                                    decimal tempQty = numberValidationForComboSchemes.Where(x => x.Key.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).Sum(x => x.Value);
                                                    tempQty -= Convert.ToDecimal(xele.Attribute("Qty").Value);

                                                    if (tempQty < 0)
                                                    {
                                                        tempQty = 0;
                                                        numberValidationForComboSchemes.Remove(Convert.ToInt64(xele.Attribute("ProductId").Value));
                                                        numberValidationForComboSchemes.Add(Convert.ToInt64(xele.Attribute("ProductId").Value), tempQty);
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        numberValidationForComboSchemes.Remove(Convert.ToInt64(xele.Attribute("ProductId").Value));
                                                        numberValidationForComboSchemes.Add(Convert.ToInt64(xele.Attribute("ProductId").Value), tempQty);
                                                    }
                                                }

                                                // contExe adds up each product's Qty over the
                                                // bundles taken. Its values are the units per
                                                // product that the discount may cover.
                                                if (contExe.Keys.Contains(Convert.ToInt64(xele.Attribute("ProductId").Value)))
                                                {
                                                    decimal tempQty = contExe.Where(x => x.Key.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).Sum(x => x.Value);
                                                    tempQty += Convert.ToDecimal(xele.Attribute("Qty").Value);

                                                    contExe.Remove((Convert.ToInt64(xele.Attribute("ProductId").Value)));
                                                    contExe.Add(Convert.ToInt64(xele.Attribute("ProductId").Value), tempQty);
                                                }
                                                else
                                                    contExe.Add(Convert.ToInt64(xele.Attribute("ProductId").Value), Convert.ToDecimal(xele.Attribute("Qty").Value));
                                            }
                                        }
                                    }

                                    // A zero total means no bundle was taken, so no line is
                                    // touched.
                                    if (contExe.Sum(x => x.Value) != 0)
                                    {
                                        foreach (RetailPOSBodyData data in _bodyDataSource)
                                        {
                                            // This is the bundled unit count for the line's
                                            // product, and 0 for a product outside the scheme.
                                            decimal dummyDisc = contExe.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value);
                                            decimal dummyExisting = 0;
                                            // The Discount comes from the first matching item
                                            // across all collected schemes, in collection order,
                                            // which may belong to a scheme other than xeleMain.
                                            foreach (XElement xele in xeleItems.Elements())
                                            {
                                                if (xele.Attribute("ProductId") != null && xele.Attribute("Discount") != null)
                                                {
                                                    if (xele.Attribute("ProductId").Value.Equals(data.Product.Id.ToString()))
                                                    {
                                                        dummyExisting = Convert.ToDecimal(xele.Attribute("Discount").Value);
                                                        break;
                                                    }
                                                }
                                            }

                                            // The ApplyComboSchemes flag was set on this line by
                                            // GetAvailbleQtyForComboSchemes for one of the
                                            // scheme's products.
                                            if (dummyDisc > 0 && dummyExisting > 0 && data.ApplyComboSchemes)
                                            {
                                                // The first time, the combo amount is added on top
                                                // of the existing Disc. It is capped by the line's
                                                // Qty and skipped if the total would exceed Gross.
                                                // For example, 4 bundled units at Discount 5 add 3 *
                                                // 5 = 15 to a 3-unit line and 4 * 5 = 20 to a 6-unit
                                                // line.
                                                if (!data.IsComboSchemeApplied)
                                                {
                                                    if (data.Qty < dummyDisc)
                                                    {
                                                        if (data.Disc + (data.Qty * dummyExisting) <= data.Gross)
                                                        {
                                                            data.Disc += (data.Qty * dummyExisting);
                                                            data.IsComboSchemeApplied = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (data.Disc + (dummyDisc * dummyExisting) <= data.Gross)
                                                        {
                                                            data.Disc += (dummyDisc * dummyExisting);
                                                            data.IsComboSchemeApplied = true;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // After the first time, Disc is overwritten rather
                                                    // than added to, so calling this again doesn't stack
                                                    // the combo discount. The Gross check then looks at
                                                    // the new amount alone.
                                                    if (data.Qty < dummyDisc)
                                                    {
                                                        if ((data.Qty * dummyExisting) <= data.Gross)
                                                        {
                                                            data.Disc = (data.Qty * dummyExisting);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((dummyDisc * dummyExisting) <= data.Gross)
                                                        {
                                                            data.Disc = (dummyDisc * dummyExisting);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A failed scheme clears Disc for the items of every collected
                                    // scheme, not only xeleMain.
                                    foreach (var xeleScheme in xeleItems)
                                    {
                                        foreach (var xele in xeleScheme.Elements())
                                        {
                                            if (xele.Attribute("ProductId") != null && xele.Attribute("Qty") != null)
                                            {
                                                RemoveDiscWhileCSFailed(xele);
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

        /// <summary>
        /// Returns the total Qty of the item's product on non-free lines, matching the barcode as
        /// well when IsBarcodeWise is "1". The out count is the number of matching lines.
        /// </summary>
        private decimal GetAvailbleQtyForComboSchemes(XElement xele, out int count)
        {
            decimal decimalvalue = 0;

            long productId = 0;
            productId = Convert.ToInt64(xele.Attribute("ProductId").Value);
            count = 0;

            // Barcode matching ignores case through ToLower on both sides.
            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                decimal dummy = 0;
                string eanCode = string.Empty;
                if (xele.Attribute("EANCode") != null) eanCode = xele.Attribute("EANCode").Value;
                dummy = _bodyDataSource.Where(x => x.Product.Id.Equals(productId) &&
                                                   x.Barcode.ToLower().Equals(eanCode.ToLower()) && !x.FreeQtyGiven).Sum(x => x.Qty);
                decimalvalue = dummy;
                // The select assigns ApplyComboSchemes = true to each match, and ToList forces the
                // query to run so those assignments happen. count includes FreeQtyGiven lines,
                // while the returned quantity leaves them out.
                count = (from x in _bodyDataSource where x.Product.Id.Equals(productId) && x.Barcode.ToLower().Equals(eanCode.ToLower()) select x.ApplyComboSchemes = true).ToList().Count();
            }
            else
            {
                // Product-only matching: every line of the product counts, whatever its barcode.
                decimalvalue = _bodyDataSource.Where(x => x.Product.Id.Equals(productId) && !x.FreeQtyGiven).Sum(x => x.Qty);
                count = (from x in _bodyDataSource where x.Product.Id.Equals(productId) select x.ApplyComboSchemes = true).ToList().Count();
            }

            return decimalvalue;
        }

        /// <summary>
        /// Sets Disc to 0 on the non-free lines of the item's product, also matching the barcode
        /// when IsBarcodeWise is "1". Free-quantity lines keep their Disc.
        /// </summary>
        private void RemoveDiscWhileCSFailed(XElement xele)
        {
            long productId = 0;
            // The item must carry ProductId. The caller checks for it before each call.
            productId = Convert.ToInt64(xele.Attribute("ProductId").Value);

            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                string eanCode = string.Empty;
                if (xele.Attribute("EANCode") != null) eanCode = xele.Attribute("EANCode").Value;
                (from x in _bodyDataSource where x.Product.Id.Equals(productId) && x.Barcode.ToLower().Equals(eanCode.ToLower()) && !x.FreeQtyGiven select x.Disc = 0).ToList();
            }
            else
            {
                (from x in _bodyDataSource where x.Product.Id.Equals(productId) && !x.FreeQtyGiven select x.Disc = 0).ToList();
            }
        }

        /// <summary>
        /// Walks the sections of a copied voucher and sends each by its element name. A section
        /// with any other name is ignored.
        /// </summary>
        public void FillValuesOfTheTransactionForTheCopyVNo(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement xele in editedDataXEle.Elements())
            {
                foreach (XElement xele2 in xele.Elements())
                {
                    // The header is filled only while _copyVNoDataSource is empty. Otherwise the
                    // current header stays.
                    if (xele2.Name.ToString() == "Header" && _copyVNoDataSource.Count == 0)
                    {
                        HeaderFillingValuesForCopyVNo(xele2);
                    }
                    else if (xele2.Name.ToString() == "Products")
                    {
                        // Products are loaded from the copied voucher only when copying by
                        // available stock is off. UpdateSummaryData runs right after each such
                        // load.
                        if (!LoginUserOptions.EnableCopyVNoBasedOnAvailableStock)
                        {
                            BodyFillingValuesForCopyVNO(xele2);
                            UpdateSummaryData();
                        }
                    }
                    else if (xele2.Name.ToString() == "Collections")
                    {
                        CollectionValuesFillingProcessForCustomerDetails(xele2);
                    }
                }
            }
        }
        #endregion

        #region FILLING DATA FOR COPY V.NO
        /// <summary>
        /// Copies each header element's attributes into _headerData and one flag into _summaryData.
        /// With several elements, later ones overwrite earlier values.
        /// </summary>
        private void HeaderFillingValuesForCopyVNo(XElement headerXEle)
        {
            foreach (XElement xele in headerXEle.Elements())
            {
                if (xele.Attribute("TransId") != null)
                {
                    _headerData.CopyVNoTransId = Convert.ToInt64(xele.Attribute("TransId").Value);
                }

                // BranchId, LocationId and Remarks are read with no null check, and nothing here
                // catches errors. A header element without any of them throws to the caller.
                CommonMstData cmd2 = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(cmd2, BranchList);
                _headerData.Location = lh.GetCommonMstData(xele.Attribute("LocationId").Value);
                // A StorageBin set from BinId can be replaced below by the project lookup.
                if (xele.Attribute("BinId") != null) _headerData.StorageBin = lh.GetCommonMstData(xele.Attribute("BinId").Value);
                // A missing or non-numeric MenuItemId leaves menuId 0 for the lookup.
                if (LoginUserOptions.ReserveStockInProformaSales && LoginUserOptions.EnableRMA)
                {
                    int menuId = 0;
                    if (xele.Attribute("MenuItemId") != null)
                    {
                        int.TryParse(xele.Attribute("MenuItemId").Value, out menuId);
                    }
                    LandevelMenuItemData _landevelMenuItemData = lh.GetLandevelMenuItemData(menuId);
                    if (_landevelMenuItemData != null)
                    {
                        // The project rule holds when either the menu item itself or its base menu
                        // item is the proforma POS item.
                        if(_landevelMenuItemData.MenuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.PosProilform) ||
                            _landevelMenuItemData.BaseMenuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.PosProilform))
                        {
    // Under proforma with RMA, ProjectId is looked up in StorageBinList and stored as the
    // StorageBin.
    if (xele.Attribute("ProjectId") != null) _headerData.StorageBin = lh.GetCommonMstDataByGivenList(xele.Attribute("ProjectId").Value, StorageBinList);
                        }                       
                    }                   
                }
                // Party and SalesAccount are checked against their lists through the database
                // lookup. A non-numeric id makes Convert.ToInt64 throw.
                if (xele.Attribute("AccountId") != null && Convert.ToInt64(xele.Attribute("AccountId").Value) > 0)
                {
                    CommonMstData cmd1 = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("AccountId").Value);
                    _headerData.Party = lh.ValidateWithGivenIdAndList(cmd1, PartyList);
                }
                if (xele.Attribute("ContraAccountId") != null && Convert.ToInt64(xele.Attribute("ContraAccountId").Value) > 0)
                {
                    CommonMstData cmd = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ContraAccountId").Value);
                    _headerData.SalesAccount = lh.ValidateWithGivenIdAndList(cmd, SalesAccountList);
                }
                // Ids of 0 or below leave the field unchanged.
                if (xele.Attribute("ExecutiveId") != null && Convert.ToInt64(xele.Attribute("ExecutiveId").Value) > 0) _headerData.Executive = lh.GetCommonMstDataByGivenList(xele.Attribute("ExecutiveId").Value, ExecutiveList);
                if (xele.Attribute("TaxClassId") != null && Convert.ToInt64(xele.Attribute("TaxClassId").Value) > 0) _headerData.TaxClass = lh.GetCommonMstDataByGivenList(xele.Attribute("TaxClassId").Value, TaxClassList);
                if (xele.Attribute("PriceListId") != null && Convert.ToInt64(xele.Attribute("PriceListId").Value) > 0) _headerData.PriceList = lh.GetCommonMstDataByGivenList(xele.Attribute("PriceListId").Value, PriceListList);
                _headerData.Remarks = xele.Attribute("Remarks").Value;
                if (xele.Attribute("RefBillNo") != null) _headerData.RefBillNo = xele.Attribute("RefBillNo").Value;
                // Convert.ToDateTime parses with the current culture, so the stored text must
                // match its date format.
                if (xele.Attribute("RefBillDate") != null) _headerData.RefBillDate = Convert.ToDateTime(xele.Attribute("RefBillDate").Value);
                if (xele.Attribute("LRNo") != null) _headerData.LRNo = xele.Attribute("LRNo").Value;
                if (xele.Attribute("LRDate") != null) _headerData.LRDate = Convert.ToDateTime(xele.Attribute("LRDate").Value);
                // Broker, Waybill, Vehicle and Driver are stored in Address1, Address2, Address3
                // and Email respectively.
                if (xele.Attribute("Broker") != null)
                {
                    _headerData.Address1 = xele.Attribute("Broker").Value;
                }
                if (xele.Attribute("Waybill") != null)
                {
                    _headerData.Address2 = xele.Attribute("Waybill").Value;
                }
                if (xele.Attribute("Vehicle") != null)
                {
                    _headerData.Address3 = xele.Attribute("Vehicle").Value;
                }
                if (xele.Attribute("Driver") != null)
                {
                    _headerData.Email = xele.Attribute("Driver").Value;
                }
                // A positive OrderVNoId sets Inclusive true, and 0 or below sets it false. Without
                // the attribute, Inclusive keeps its current value.
                if (xele.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(xele.Attribute("OrderVNoId").Value) > 0)
                    {
                        _summaryData.Inclusive = true;
                    }
                    else
                    {
                        _summaryData.Inclusive = false;
                    }
                }
                if (xele.Attribute("CurrencyId") != null && Convert.ToInt64(xele.Attribute("CurrencyId").Value) > 0) _headerData.Currency = lh.GetCommonMstData(xele.Attribute("CurrencyId").Value);
                if (xele.Attribute("ExchangeRateTypeId") != null && Convert.ToInt64(xele.Attribute("ExchangeRateTypeId").Value) > 0) _headerData.ExchangeRateType = lh.GetCommonMstData(xele.Attribute("ExchangeRateTypeId").Value);
                // ExchangeRate is copied whenever present, even without a CurrencyId.
                if (xele.Attribute("ExchangeRate") != null) _headerData.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                if (xele.Attribute("AgentId") != null && Convert.ToInt64(xele.Attribute("AgentId").Value) > 0) _headerData.Agent = lh.GetCommonMstDataByGivenList(xele.Attribute("AgentId").Value, AgentList);
                if (xele.Attribute("VoucherTypeId") != null && Convert.ToInt64(xele.Attribute("VoucherTypeId").Value) > 0) _headerData.VoucherType = lh.GetCommonMstDataByGivenList(xele.Attribute("VoucherTypeId").Value, VoucherTypeList);
                // TransporterId is matched against CashAccountList and stored as the CashAccount.
                if (xele.Attribute("TransporterId") != null && Convert.ToInt64(xele.Attribute("TransporterId").Value) > 0)
                {
                    _headerData.CashAccount = lh.GetCommonMstDataByGivenList(xele.Attribute("TransporterId").Value, CashAccountList);
                }
            }
        }
        #endregion
    }
}
