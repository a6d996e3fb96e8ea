/*
 * Applies promotional schemes to the bill lines in _viewModel._bodyDataSource and manages the bill
 * discount rate field of the POS summary. Three scheme routines each parse an XML string
 * (comboSchemeData, schemeData, discSchemeData) whose child elements carry attributes such as
 * ProductId and Qty, and write Disc plus marker flags onto matching lines. The markers are shared:
 * combo lines (Iscomboapplied) are left out when the free-goods routine builds its quantities, and
 * the FreeQtyGiven and TempFreeQty values it leaves decide how much of a line the percentage
 * routine still counts, so results depend on the order the routines run in. The remaining handlers
 * stop keyboard edits of txtBillDiscRate from changing the rate unless a rights-verification
 * window approves it, count visible summary panels, and move focus to a dialog's OK button on
 * Enter.
 */
using PrivoLia;
using GarlaRex.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TalleTor;
using System.Xml.Linq;
using GarlaRex.ControlFactory;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccountingPOSAdvancedUC.xaml
    /// </summary>
    public partial class AccountingPOSAdvancedUC : UserControl
    {
        /// <summary>
        /// Applies combo-scheme discounts: for each batch number in the list from GetValidBatches,
        /// every XML element whose Batch attribute matches gives a ProductId, Qty and per-unit
        /// Discount, and each bill line of that product gets Disc = line Qty × Discount,
        /// Iscomboapplied = true and ComboQty = the element's Qty. For example a line of 4 units
        /// against a Discount of 2.5 gets Disc 10. Any exception is swallowed, so lines already
        /// updated keep their changes and the rest stay as they were.
        /// </summary>
        private void SetComboSchemesNew()
        {
            try
            {
                if (!string.IsNullOrEmpty(comboSchemeData) && _viewModel._bodyDataSource.Count() > 0)
                {
                    var xDocument = XElement.Parse(comboSchemeData);
                    // GetValidBatches receives the parsed root element; a null or empty list
                    // leaves every line unchanged.
                    List<int> validBatches = GetValidBatches(xDocument);
                    if (validBatches != null && validBatches.Count > 0)
                    {
                        foreach (var bn in validBatches)
                        {
                            // Batch values are compared as exact text against bn.ToString(); an
                            // element without a Batch attribute throws and ends the whole method
                            // through the empty catch.
                            var xelements = xDocument.Elements().Where(x => x.Attribute("Batch").Value.Equals(bn.ToString())).ToList();
                            foreach (var xele in xelements)
                            {
                                var productId = Convert.ToInt64(xele.Attribute("ProductId").Value);
                                var qty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                                var disc = Convert.ToDecimal(xele.Attribute("Discount").Value);
                                // The Select lambda mutates each matching line and ToList forces
                                // it to run, since the deferred query would otherwise never
                                // execute. When several elements name the same product, the last
                                // one processed decides the final Disc and ComboQty.
                                _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(productId)).Select(x => { x.Disc = x.Qty * disc; x.Iscomboapplied = true; x.ComboQty = qty; return x; }).ToList();
                            }
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Applies free-goods schemes from schemeData in four stages: same-product offers are
        /// settled line by line, then quantities of products named in cross-product offers
        /// (IsSameProduct 0) are totalled, the offers consume those totals into a per-product free
        /// quantity, and finally that free quantity is handed out over the bill lines as a
        /// full-rate discount. Lines marked Iscomboapplied are left out of the first two stages.
        /// Any exception ends the method silently and keeps the changes made so far.
        /// </summary>
        private void SetNormalSchemesNew()
        {
            try
            {
                if (!string.IsNullOrEmpty(schemeData) && _viewModel._bodyDataSource.Count() > 0)
                {
                    // productqty holds the still unused quantity per product for cross-product
                    // offers; crossProducts is every product id, bought or free, that appears in
                    // such an offer.
                    var productqty = new Dictionary<long, decimal>();
                    var crossProducts = new HashSet<long>();
                    var xDocument = XElement.Parse(schemeData);
                    foreach (var xele in xDocument.Elements())
                    {
                        // Elements missing any of the five attributes are ignored in this pass;
                        // the later pass over the same elements reads them without this check, so
                        // a missing attribute there throws and ends the method.
                        if (xele.Attribute("ProductId") != null && xele.Attribute("Qty") != null && xele.Attribute("IsSameProduct") != null && xele.Attribute("FreeProduct") != null && xele.Attribute("FreeQty") != null)
                        {
                            long productId = Convert.ToInt64(xele.Attribute("ProductId").Value);
                            decimal qty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                            int issameProduct = Convert.ToInt32(xele.Attribute("IsSameProduct").Value);
                            long freeProduct = Convert.ToInt64(xele.Attribute("FreeProduct").Value);
                            decimal freeQty = Convert.ToDecimal(xele.Attribute("FreeQty").Value);
                            // A cross-product offer registers both the bought and the free
                            // product, so both get their quantities totalled below.
                            if (issameProduct == 0)
                            {
                                crossProducts.Add(productId);
                                crossProducts.Add(freeProduct);
                            }
                            foreach (var data in _viewModel._bodyDataSource)
                            {
                                if (!data.Iscomboapplied)
                                {
                                    if (issameProduct > 0)
                                    {
                                        // A same-product offer is checked against each line alone,
                                        // not against a total across lines: a line needs at least
                                        // Qty + FreeQty units, and then exactly FreeQty units are
                                        // made free however many multiples it holds. With Qty 2
                                        // and FreeQty 1, a line of 7 units gets Disc = Rate × 1.
                                        if (data.Product.Id == productId && data.Qty >= (qty + freeQty))
                                        {
                                            data.Disc = data.Rate * freeQty;
                                            data.IsNCApplied = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Totals the quantity per product over lines whose product is in
                    // crossProducts, skipping combo lines and lines that already got a
                    // same-product offer; TryGetValue leaves value at 0 for a product's first
                    // line.
                    foreach (var data in _viewModel._bodyDataSource)
                    {
                        if (!data.Iscomboapplied && !data.IsNCApplied && crossProducts.Contains(data.Product.Id))
                        {
                            decimal value;
                            productqty.TryGetValue(data.Product.Id, out value);
                            productqty[data.Product.Id] = value + data.Qty;
                        }
                    }
                    if (productqty != null && productqty.Count() > 0)
                    {
                        var discountProduct = new Dictionary<long, decimal>();
                        foreach (var xele in xDocument.Elements())
                        {
                            // An offer is processed only if its bought product still has a total
                            // and, for a cross-product offer, its free product has one too. A
                            // same-product offer reaches here only when its product also appears
                            // in some cross-product offer, since only those products have totals.
                            // Offers run in document order and each one reduces the totals later
                            // offers see.
                            if (productqty.Keys.Contains(Convert.ToInt64(xele.Attribute("ProductId").Value)) && (xele.Attribute("IsSameProduct").Value == "1" || productqty.Keys.Contains(Convert.ToInt64(xele.Attribute("FreeProduct").Value))))
                            {
                                // Where(...).Sum(...) yields the stored value, or 0 when the key
                                // is absent. productQty and freeproductQty are the remaining
                                // totals of the bought and free product; freeproductQty1 is the
                                // free quantity already granted to the free product by earlier
                                // offers.
                                decimal productQty = productqty.Where(x => x.Key.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).Sum(x => x.Value);
                                decimal freeproductQty = productqty.Where(x => x.Key.Equals(Convert.ToInt64(xele.Attribute("FreeProduct").Value))).Sum(x => x.Value);
                                decimal freeproductQty1 = discountProduct.Where(x => x.Key.Equals(Convert.ToInt64(xele.Attribute("FreeProduct").Value))).Sum(x => x.Value);
                                if(xele.Attribute("IsSameProduct").Value != "1")
                                {
                                    // A cross-product offer needs at least Qty units of the bought
                                    // product and FreeQty units of the free product on the bill.
                                    if (productQty >= Convert.ToDecimal(xele.Attribute("Qty").Value) && freeproductQty >= Convert.ToDecimal(xele.Attribute("FreeQty").Value))
                                    {
                                        int computedqty = 0;
                                        // The integer part of FreeQty × bought / Qty is taken by
                                        // formatting the decimal with the invariant culture and
                                        // keeping the text before the '.'. For Qty 2, FreeQty 1
                                        // and 5 units bought: 1 × 5 / 2 = 2.5, giving 2 free
                                        // units.
                                        var computedValidqtysplit = ((Convert.ToDecimal(xele.Attribute("FreeQty").Value) * productQty) / Convert.ToDecimal(xele.Attribute("Qty").Value)).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                        if (computedValidqtysplit != null && computedValidqtysplit.Count() > 0)
                                        {
                                            // A result below 1 is raised to 1, and text that does
                                            // not parse as an Int32, such as a value out of its
                                            // range, also leaves 0 and becomes 1. The count is
                                            // then capped at the free product's units on the bill,
                                            // Convert.ToInt32 rounding a fractional total to the
                                            // nearest integer.
                                            Int32.TryParse(computedValidqtysplit[0], out computedqty);
                                            if (computedqty == 0)
                                                computedqty = 1;
                                            if (freeproductQty < computedqty)
                                                computedqty = Convert.ToInt32(freeproductQty);
                                            freeproductQty = freeproductQty - computedqty;
                                            // Continuing the example with 3 units of the free
                                            // product on the bill: free total 3 − 2 = 1, bought
                                            // total 5 − 2 × 2 / 1 = 1, and 2 units are added to
                                            // the free product's granted quantity.
                                            productQty = productQty - (computedqty * Convert.ToDecimal(xele.Attribute("Qty").Value) / Convert.ToDecimal(xele.Attribute("FreeQty").Value));
                                            freeproductQty1 = freeproductQty1 + computedqty;
                                        }
                                        // Remove followed by Add overwrites each entry, so the
                                        // reduced totals and the granted quantity are what later
                                        // offers read.
                                        productqty.Remove(Convert.ToInt64(xele.Attribute("FreeProduct").Value));
                                        productqty.Add(Convert.ToInt64(xele.Attribute("FreeProduct").Value), freeproductQty);
                                        productqty.Remove(Convert.ToInt64(xele.Attribute("ProductId").Value));
                                        productqty.Add(Convert.ToInt64(xele.Attribute("ProductId").Value), productQty);
                                        discountProduct.Remove(Convert.ToInt64(xele.Attribute("FreeProduct").Value));
                                        discountProduct.Add(Convert.ToInt64(xele.Attribute("FreeProduct").Value), freeproductQty1);
                                    }
                                }
                                else
                                {
                                    // A same-product offer here needs at least Qty + FreeQty units
                                    // in the product's cross-offer total.
                                    if (productQty >= (Convert.ToDecimal(xele.Attribute("Qty").Value) + Convert.ToDecimal(xele.Attribute("FreeQty").Value)))
                                    {
                                        freeproductQty1 = discountProduct.Where(x => x.Key.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).Sum(x => x.Value);
                                        int computedqty = 0;
                                        // Complete Qty + FreeQty sets are counted by the same
                                        // truncation, raised to at least 1 and capped at the
                                        // total; each set removes Qty + FreeQty units and grants
                                        // FreeQty. With Qty 2, FreeQty 1 and 7 units: 7 / 3 = 2.33
                                        // gives 2 sets, leaving 7 − 2 − 4 = 1 and granting 2 free
                                        // units.
                                        var computedValidqtysplit = (productQty / (Convert.ToDecimal(xele.Attribute("Qty").Value) + Convert.ToDecimal(xele.Attribute("FreeQty").Value))).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                        if (computedValidqtysplit != null && computedValidqtysplit.Count() > 0)
                                        {
                                            Int32.TryParse(computedValidqtysplit[0], out computedqty);
                                            if (computedqty == 0)
                                                computedqty = 1;
                                            if (productQty < computedqty)
                                                computedqty = Convert.ToInt32(productQty);
                                            productQty = productQty - (computedqty * Convert.ToDecimal(xele.Attribute("FreeQty").Value)) - (computedqty * Convert.ToDecimal(xele.Attribute("Qty").Value));
                                            freeproductQty1 = freeproductQty1 + (computedqty * Convert.ToDecimal(xele.Attribute("FreeQty").Value));
                                        }
                                        productqty.Remove(Convert.ToInt64(xele.Attribute("ProductId").Value));
                                        productqty.Add(Convert.ToInt64(xele.Attribute("ProductId").Value), productQty);
                                        discountProduct.Remove(Convert.ToInt64(xele.Attribute("ProductId").Value));
                                        discountProduct.Add(Convert.ToInt64(xele.Attribute("ProductId").Value), freeproductQty1);
                                    }
                                }
                            }
                        }
                        // Hands out each product's granted free quantity over its bill lines in
                        // list order. A line already marked FreeQtyGiven is skipped, so the
                        // remaining free units pass on to the next line of that product.
                        if (discountProduct != null && discountProduct.Count() > 0)
                        {
                            foreach (var data in _viewModel._bodyDataSource)
                            {
                                if (discountProduct.Keys.Contains(data.Product.Id))
                                {
                                    decimal productQty = discountProduct.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value);                                    
                                    if (productQty > 0)
                                    {
                                        if (!data.FreeQtyGiven)
                                        {
                                            // When the line holds fewer units than remain free,
                                            // the whole line becomes free: DiscRate is saved in
                                            // TemporaryDiscRate and zeroed, Disc = Rate × Qty, and
                                            // the remainder goes on to later lines. For 5 free
                                            // units over lines of 3 and 4 units, the first line is
                                            // fully free and 2 remain.
                                            if (data.Qty < productQty)
                                            {
                                                data.TemporaryDiscRate = data.DiscRate;
                                                data.DiscRate = 0;
                                                data.Disc = data.Rate * data.Qty;
                                                productQty = productQty - data.Qty;
                                                discountProduct.Remove(data.Product.Id);
                                                discountProduct.Add(data.Product.Id, productQty);
                                                data.TempFreeQty = 0;
                                                data.FreeQtyGiven = true;
                                                if (productQty <= 0)
                                                    discountProduct.Remove(data.Product.Id);
                                            }
                                            else
                                            {
                                                // Otherwise only the remaining free units are
                                                // discounted and TempFreeQty records the units of
                                                // this line still charged; continuing the example,
                                                // the 4-unit line gets Disc = Rate × 2 and
                                                // TempFreeQty 2, and the product's entry is removed.
                                                data.TemporaryDiscRate = data.DiscRate;
                                                data.DiscRate = 0;
                                                data.Disc = (decimal)(data.Rate * (productQty));
                                                data.TempFreeQty = data.Qty - productQty;
                                                productQty = productQty - (productQty);
                                                discountProduct.Remove(data.Product.Id);
                                                discountProduct.Add(data.Product.Id, productQty);
                                                data.FreeQtyGiven = true;
                                                if (productQty <= 0)
                                                    discountProduct.Remove(data.Product.Id);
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
        /// Applies percentage-discount schemes from discSchemeData: it totals the eligible quantity
        /// per product, cuts each total down to whole multiples of the element's Qty, and spreads
        /// that many units over the product's lines with Disc taken from DiscPercentage. Every line
        /// that receives a share is marked FreeQtyGiven. Any exception ends the method silently and
        /// keeps the changes made so far.
        /// </summary>
        private void SetDiscSchemesNew()
        {
            try
            {
                if (!string.IsNullOrEmpty(discSchemeData) && _viewModel._bodyDataSource.Count() > 0)
                {
                    var productqty = new Dictionary<long, decimal>();
                    var xDocument = XElement.Parse(discSchemeData);
                    foreach (var xele in xDocument.Elements())
                    {
                        if (xele.Attribute("ProductId") != null && xele.Attribute("Qty") != null && xele.Attribute("DiscPercentage") != null)
                        {
                            foreach (var data in _viewModel._bodyDataSource)
                            {
                                if (data.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)))
                                {
                                    // A line not yet marked FreeQtyGiven adds its whole Qty; a
                                    // marked line adds only its TempFreeQty, the part an earlier
                                    // scheme left charged, and adds nothing when that is 0.
                                    if (!data.FreeQtyGiven)
                                    {
                                        // Remove then Add replaces the running total for the
                                        // product.
                                        if (productqty.Keys.Contains(data.Product.Id))
                                        {
                                            decimal value = productqty.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value);
                                            value = value + data.Qty;
                                            productqty.Remove(data.Product.Id);
                                            productqty.Add(data.Product.Id, value);
                                        }
                                        else
                                        {
                                            productqty.Add(data.Product.Id, data.Qty);
                                        }
                                    }
                                    else
                                    {
                                        if (data.TempFreeQty > 0)
                                        {
                                            if (productqty.Keys.Contains(data.Product.Id))
                                            {
                                                decimal value = productqty.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value);
                                                value = value + data.TempFreeQty;
                                                productqty.Remove(data.Product.Id);
                                                productqty.Add(data.Product.Id, value);
                                            }
                                            else
                                            {
                                                productqty.Add(data.Product.Id, data.TempFreeQty);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (productqty != null && productqty.Count() > 0)
                    {
                        var eligibility = new Dictionary<long, decimal>();
                        // Every key in productqty comes from some element's ProductId, so one pass
                        // over the elements reaches and removes each key and the while loop ends
                        // after that pass. A later element with an id already removed is not
                        // counted again.
                        while (productqty.Count() > 0)
                        {
                            foreach (var xele in xDocument.Elements())
                            {
                                if (productqty.Keys.Contains(Convert.ToInt64(xele.Attribute("ProductId").Value)))
                                {
                                    decimal productQty = productqty.Where(x => x.Key.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).Sum(x => x.Value);
                                    int computedqty = 0;
                                    // Eligible units are the total truncated to whole multiples of
                                    // Qty by the same text split as above, and a total below Qty
                                    // gives 0. For Qty 3 and 7 units: 7 / 3 = 2.33, so 2 × 3 = 6
                                    // units get the discount.
                                    var computedValidqtysplit = (productQty / Convert.ToDecimal(xele.Attribute("Qty").Value)).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                    if (computedValidqtysplit != null && computedValidqtysplit.Count() > 0)
                                    {
                                        Int32.TryParse(computedValidqtysplit[0], out computedqty);
                                    }
                                    productqty.Remove(Convert.ToInt64(xele.Attribute("ProductId").Value));
                                    // Each id is added at most once, because the key is removed
                                    // from productqty in the same step.
                                    eligibility.Add(Convert.ToInt64(xele.Attribute("ProductId").Value), computedqty * Convert.ToDecimal(xele.Attribute("Qty").Value));
                                }
                            }
                        }
                        if (eligibility != null && eligibility.Count() > 0)
                        {
                            // Nothing is applied unless at least one product has eligible units.
                            if(eligibility.Sum(x => x.Value) > 0)
                            {
                                foreach (var xele in xDocument.Elements())
                                {
                                    if (xele.Attribute("ProductId") != null && xele.Attribute("Qty") != null && xele.Attribute("DiscPercentage") != null)
                                    {
                                        foreach (var data in _viewModel._bodyDataSource)
                                        {
                                            if (data.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && eligibility.Keys.Contains(data.Product.Id))
                                            {
                                                decimal productQty = eligibility.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value);
                                                if (productQty > 0)
                                                {
                                                    if (!data.FreeQtyGiven)
                                                    {
                                                        // For an unmarked line holding fewer units than
                                                        // remain eligible, all of it is discounted: Disc is
                                                        // set to Qty × Rate × DiscPercentage / 100, rounded
                                                        // to 2 places, and the rest carries on. A positive
                                                        // DiscRate is copied to TemporaryDiscRate while
                                                        // DiscRate itself is kept.
                                                        if (data.Qty < productQty)
                                                        {
                                                            if (data.DiscRate > 0)
                                                                data.TemporaryDiscRate = data.DiscRate;
                                                            data.Disc = Math.Round(((data.Qty * data.Rate) * Convert.ToDecimal(xele.Attribute("DiscPercentage").Value) / 100), 2);
                                                            data.TempFreeQty = 0;
                                                            productQty = productQty - data.Qty;
                                                            eligibility.Remove(data.Product.Id);
                                                            eligibility.Add(data.Product.Id, productQty);
                                                            if (productQty <= 0)
                                                                eligibility.Remove(data.Product.Id);
                                                            data.FreeQtyGiven = true;
                                                        }
                                                        else
                                                        {
                                                            // Otherwise only the remaining eligible units are
                                                            // discounted and added to Disc, and TempFreeQty
                                                            // keeps the undiscounted units. With 6 eligible
                                                            // units over lines of 4 and 5 at Rate 10 and 5 %:
                                                            // the first line gets Disc 2.00 and 2 units remain;
                                                            // the second adds 1.00 and keeps TempFreeQty 3.
                                                            if (data.DiscRate > 0)
                                                                data.TemporaryDiscRate = data.DiscRate;
                                                            data.Disc = data.Disc + Math.Round(((productQty * data.Rate) * Convert.ToDecimal(xele.Attribute("DiscPercentage").Value) / 100), 2);
                                                            data.TempFreeQty = (data.Qty - productQty);
                                                            productQty = productQty - (productQty);
                                                            eligibility.Remove(data.Product.Id);
                                                            eligibility.Add(data.Product.Id, productQty);
                                                            if (productQty <= 0)
                                                                eligibility.Remove(data.Product.Id);
                                                            data.FreeQtyGiven = true;
                                                        }
                                                    }
                                                    else if (data.FreeQtyGiven && data.TempFreeQty > 0)
                                                    {
                                                        // A line marked by an earlier scheme is discounted
                                                        // only on its TempFreeQty units: if those are fewer
                                                        // than the eligible units, all are discounted, Disc
                                                        // is set from them and TempFreeQty drops to 0;
                                                        // otherwise the eligible units are discounted, added
                                                        // to Disc and taken off TempFreeQty.
                                                        if ((data.TempFreeQty) < productQty)
                                                        {
                                                            if (data.DiscRate > 0)
                                                                data.TemporaryDiscRate = data.DiscRate;
                                                            data.Disc = Math.Round((data.TempFreeQty * data.Rate * Convert.ToDecimal(xele.Attribute("DiscPercentage").Value) / 100), 2);
                                                            productQty = productQty - data.TempFreeQty;
                                                            data.TempFreeQty = 0;
                                                            eligibility.Remove(data.Product.Id);
                                                            eligibility.Add(data.Product.Id, productQty);
                                                            if (productQty <= 0)
                                                                eligibility.Remove(data.Product.Id);
                                                            data.FreeQtyGiven = true;
                                                        }
                                                        else
                                                        {
                                                            if (data.DiscRate > 0)
                                                                data.TemporaryDiscRate = data.DiscRate;
                                                            data.Disc = data.Disc + Math.Round((productQty * data.Rate * Convert.ToDecimal(xele.Attribute("DiscPercentage").Value) / 100), 2);
                                                            data.TempFreeQty = (data.TempFreeQty - productQty);
                                                            productQty = productQty - (productQty);
                                                            eligibility.Remove(data.Product.Id);
                                                            eligibility.Add(data.Product.Id, productQty);
                                                            if (productQty <= 0)
                                                                eligibility.Remove(data.Product.Id);
                                                            data.FreeQtyGiven = true;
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
        private void txtBillDiscRate_KeyDown(object sender, KeyEventArgs e)
        {
        }
        /// <summary>
        /// Returns how many children of wpSummary are visible. The foreach casts every child to
        /// StackPanel, so a child of another type throws InvalidCastException; Hidden and Collapsed
        /// panels are both left out of the count.
        /// </summary>
        private int SummeryHSCount()
        {
            int i = 0;
            foreach (StackPanel item in wpSummary.Children)
            {
                if (item.Visibility == Visibility.Visible)
                {
                    i = i + 1;
                }
            }
            return i;
        }
        /// <summary>
        /// When bill-discount authentication is enabled, every key released in txtBillDiscRate puts
        /// BillDiscAfterNet and the box text back to the stored TempBillDiscAfterNet, so typed,
        /// pasted or cut text never changes the rate on its own.
        /// </summary>
        private void txtBillDiscRate_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (TalleTor.Constants.LoginUserOptions.EnableBillDiscRateAuthenticationInSM)
            {
                // Ctrl+V and Ctrl+X depend on isCtrlKeyDown, which this handler only clears; after
                // reverting, the verification window is the route to a new rate.
                if (isCtrlKeyDown && (e.Key == Key.V || e.Key == Key.X))
                {
                    _viewModel._summaryData.BillDiscAfterNet = _viewModel._summaryData.TempBillDiscAfterNet;
                    txtBillDiscRate.Text = _viewModel._summaryData.TempBillDiscAfterNet.ToString();
                    BillDiscRateRightsVerification();
                    isCtrlKeyDown = false;
                }
                else if (e.Key == Key.Space || e.Key == Key.Back || e.Key == Key.Delete || e.Key == Key.D0 || e.Key == Key.D1 || e.Key == Key.D2 || e.Key  == Key.D3 || e.Key == Key.D4 || e.Key == Key.D5 || e.Key == Key.D6 || e.Key == Key.D7 || e.Key == Key.D8 || e.Key == Key.D9 || e.Key == Key.NumPad0 || e.Key == Key.NumPad1 || e.Key == Key.NumPad2 || e.Key == Key.NumPad3 || e.Key == Key.NumPad4 || e.Key == Key.NumPad5 || e.Key == Key.NumPad6 || e.Key == Key.NumPad7 || e.Key == Key.NumPad8 || e.Key == Key.NumPad9)
                {
                    // Editing keys (digits, space, backspace, delete) also open the verification
                    // window after reverting.
                    _viewModel._summaryData.BillDiscAfterNet = _viewModel._summaryData.TempBillDiscAfterNet;
                    txtBillDiscRate.Text = _viewModel._summaryData.TempBillDiscAfterNet.ToString();
                    BillDiscRateRightsVerification();
                }
                else
                {
                    // Any other key, such as an arrow or Tab, only reverts the value without
                    // asking for verification.
                    _viewModel._summaryData.BillDiscAfterNet = _viewModel._summaryData.TempBillDiscAfterNet;
                    txtBillDiscRate.Text = _viewModel._summaryData.TempBillDiscAfterNet.ToString();
                }
            }
        }
        /// <summary>
        /// The modify button opens verification only when authentication is enabled; otherwise the
        /// click does nothing.
        /// </summary>
        private void billdiscRateModify_Click(object sender, RoutedEventArgs e)
        {
            if (TalleTor.Constants.LoginUserOptions.EnableBillDiscRateAuthenticationInSM)
            {
                BillDiscRateRightsVerification();
            }
        }
        /// <summary>
        /// Opens the rights-verification window and reads its result as soon as the constructor
        /// returns, so the outcome must already be set by then. On OK with valid rights, the
        /// window's BillDiscRate becomes both the summary's BillDiscRate and the stored
        /// TempBillDiscAfterNet that later key presses restore; otherwise BillDiscRate falls back
        /// to the stored value.
        /// </summary>
        private void BillDiscRateRightsVerification()
        {
            UserDeleteRightsVerificationWindow passwrd = new UserDeleteRightsVerificationWindow(true);
            if (passwrd._cwin.OKClicked && passwrd.isDeleteValid)
            {
                _viewModel._summaryData.BillDiscRate = passwrd._headerData.BillDiscRate;
                _viewModel._summaryData.TempBillDiscAfterNet = passwrd._headerData.BillDiscRate;
            }
            else
                _viewModel._summaryData.BillDiscRate = _viewModel._summaryData.TempBillDiscAfterNet;
        }

        /// <summary>
        /// On Enter in a TextBox, moves focus to the OK button of the enclosing CustomWindow found
        /// by DataGridHelper.TryFindParent; nothing happens when the sender is another control or
        /// no such window encloses it.
        /// </summary>
        private void tb_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (sender is TextBox)
                {
                    CustomWindow w = DataGridHelper.TryFindParent<CustomWindow>(((TextBox)sender));
                    if (w != null)
                    {
                        w.btnOk.Focus();
                    }
                }
            }
        }
    }
}
