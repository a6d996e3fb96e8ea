/*
 * Applies quantity-based discount schemes to the point-of-sale lines and drives the screen's print
 * and edit flows. Scheme definitions come as XML in discSchemeData. SetDiscSchemes walks them
 * three times: it totals the eligible quantity per product, cuts each total down to whole
 * multiples of the scheme Qty, then spreads a percentage or flat discount over matching lines
 * until that quantity is used up. Lines carry their progress in FreeQtyGiven, TempFreeQty,
 * DiscApply and ApplyDiscSchemes, which GetAvailbleQtyForComboSchemes also reads to count what is
 * still unused. Printing applies schemes, saves and prints only after a successful save, while
 * editing asks for a voucher series and number and runs validity, cancellation, pending and OTP
 * checks first.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ValdaVio;
using FenlaTra;
using ZendaVan;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public partial class AccountingPOSAdvancedUC
    {
        /// <summary>
        /// Returns the quantity of the element's product still usable by a combo scheme: the Qty of
        /// lines with FreeQtyGiven false plus the TempFreeQty of lines with FreeQtyGiven true.
        /// count receives the number of matching lines, and each of those lines gets
        /// ApplyComboSchemes set to true as a side effect. Example: an untouched line of 3 and a
        /// touched line with 2 left in TempFreeQty give 5, with a count of 2.
        /// </summary>
        private decimal GetAvailbleQtyForComboSchemes(XElement xele, out int count)
        {
            decimal availableQty = decimal.Zero;
            long productId = 0;
            count = 0;
            // ProductId is required; a missing attribute throws here, and a non-numeric value
            // throws from Convert.ToInt64.
            productId = Convert.ToInt64(xele.Attribute("ProductId").Value);

            // Only the exact text "1" switches to barcode matching; any other value or a missing
            // attribute matches on product alone.
            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                decimal qty = decimal.Zero;
                decimal freeQty = decimal.Zero;
                string skuCode = string.Empty;
                string eanCode = string.Empty;
                string pluCode = string.Empty;
                if (xele.Attribute("SKUCode") != null)
                    skuCode = xele.Attribute("SKUCode").Value;
                if (xele.Attribute("EANCode") != null)
                    eanCode = xele.Attribute("EANCode").Value;
                if (xele.Attribute("PLUCode") != null)
                    pluCode = xele.Attribute("PLUCode").Value;
                // Codes missing from the element stay empty, and every comparison lower-cases both
                // sides. A line whose EANCode is null never matches, because Equals(null) is false
                // even against an empty code.
                qty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(productId) &&
                    x.SKUCode.ToLower().Equals(skuCode.ToLower()) &&
                    eanCode.ToLower().Equals(x.EANCode?.ToLower()) &&
                    x.PLUCode.ToLower().Equals(pluCode.ToLower()) && x.FreeQtyGiven == false).Sum(x => x.Qty);
                // Lines already touched by a scheme contribute only their leftover TempFreeQty,
                // not their full Qty, so quantity already used is not counted twice.
                freeQty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(productId) &&
                    x.SKUCode.ToLower().Equals(skuCode.ToLower()) &&
                    eanCode.ToLower().Equals(x.EANCode?.ToLower()) &&
                    x.PLUCode.ToLower().Equals(pluCode.ToLower()) && x.FreeQtyGiven == true).Sum(x => x.TempFreeQty);
                availableQty = qty + freeQty;
                // The Select assigns ApplyComboSchemes = true on each matching line, and ToList
                // forces that to run for all of them before Count is taken.
                count = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(productId) &&
                    x.SKUCode.ToLower().Equals(skuCode.ToLower()) &&
                    eanCode.ToLower().Equals(x.EANCode?.ToLower()) &&
                    x.PLUCode.ToLower().Equals(pluCode.ToLower())).Select(x => x.ApplyComboSchemes = true).ToList().Count();
            }
            else
            {
                // Same split as the barcode branch without the code filters: every line of the
                // product counts, untouched ones by Qty and touched ones by TempFreeQty.
                availableQty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(productId) && x.FreeQtyGiven == false).Sum(x => x.Qty)
                    + _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(productId) && x.FreeQtyGiven == true).Sum(x => x.TempFreeQty);
                // As in the barcode branch, this marks every line of the product for combo schemes
                // while counting them.
                count = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(productId)).Select(x => x.ApplyComboSchemes = true).ToList().Count();
            }
            return availableQty;
        }

        /// <summary>
        /// Applies the disc schemes in three passes over the same parsed XML. Pass one sums
        /// eligible quantity per product into productDic. Pass two rounds each sum down to a whole
        /// multiple of the scheme Qty in productDic2. Pass three consumes productDic2 line by line
        /// while adding discount to Disc. An empty catch wraps everything, so a bad attribute or a
        /// zero Qty ends the method silently and leaves lines already changed as they are.
        /// </summary>
        private void SetDiscSchemes()
        {
            try
            {
                // Nothing happens when there is no scheme data or the body has no lines.
                if (!string.IsNullOrEmpty(discSchemeData) && _viewModel._bodyDataSource.Count() > 0)
                {
                    Dictionary<long, decimal> productDic = new Dictionary<long, decimal>();
                    // Malformed XML throws here and is absorbed by the empty catch, leaving every
                    // line unchanged.
                    XElement allelements = XElement.Parse(discSchemeData);

                    // Schemes sit two levels below the root; each scheme's children are its
                    // product lines.
                    foreach (XElement xele in allelements.Elements().Elements())
                    {
                        int selectAll = 0;
                        bool selectAllTrue = false;
                        // A SelectAll of 1 makes every product line of the scheme eligible without
                        // branch checks; a non-numeric value throws.
                        if (xele.Attribute("SelectAll") != null)
                            selectAll = Convert.ToInt32(xele.Attribute("SelectAll").Value);
                        if (selectAll == 1)
                            selectAllTrue = true;
                        foreach (XElement xele2 in xele.Elements())
                        {
                            // Without SelectAll, BranchValidationForSchemesAndOffers is asked for
                            // each product line until it returns true once. From then on the flag
                            // stays true, so later lines of the same scheme are not checked again.
                            if (selectAllTrue == false)
                                selectAllTrue = BranchValidationForSchemesAndOffers(xele, xele2);

                            if (selectAllTrue == true)
                            {
                                // Pass one only uses product lines that carry ProductId, Qty and
                                // DiscPercentage.
                                if (xele2.Attribute("ProductId") != null && xele2.Attribute("Qty") != null && xele2.Attribute("DiscPercentage") != null)
                                {

                                    foreach (var data in _viewModel._bodyDataSource)
                                    {
                                        // ValidationForApplyDiscSchemes also stores
                                        // ApplyDiscSchemes on the line, and pass three requires
                                        // that flag to be true.
                                        if (data.Product.Id.Equals(Convert.ToInt64(xele2.Attribute("ProductId").Value)) && ValidationForApplyDiscSchemes(xele2, data))
                                        {
                                            // Untouched lines add their full Qty. Lines already
                                            // marked FreeQtyGiven add only the TempFreeQty they
                                            // still have, and those with none left add nothing.
                                            if (data.FreeQtyGiven == false)
                                            {
                                                // An existing total is replaced by remove-and-add
                                                // with the new sum. A product listed on several
                                                // eligible scheme lines has its body lines added
                                                // once for each of those scheme lines.
                                                if (productDic.Keys.Contains(data.Product.Id))
                                                {
                                                    decimal previousQty = productDic.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value);
                                                    previousQty += data.Qty;
                                                    productDic.Remove(data.Product.Id);
                                                    productDic.Add(data.Product.Id, previousQty);
                                                }
                                                else
                                                    productDic.Add(data.Product.Id, data.Qty);
                                            }
                                            else if (data.FreeQtyGiven == true && data.TempFreeQty > decimal.Zero)
                                            {
                                                // Same accumulation as for untouched lines, using
                                                // the leftover TempFreeQty instead of Qty.
                                                if (productDic.Keys.Contains(data.Product.Id))
                                                {
                                                    decimal previousQty = productDic.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value);
                                                    previousQty += data.TempFreeQty;
                                                    productDic.Remove(data.Product.Id);
                                                    productDic.Add(data.Product.Id, previousQty);
                                                }
                                                else
                                                    productDic.Add(data.Product.Id, data.TempFreeQty);
                                            }
                                        }

                                    }

                                }
                            }
                        }
                    }
                    // Pass two turns each product total into the largest whole multiple of its
                    // scheme Qty.
                    if (productDic != null && productDic.Count() > 0)
                    {
                        Dictionary<long, decimal> productDic2 = new Dictionary<long, decimal>();
                        // Each sweep over the schemes moves a product from productDic to
                        // productDic2 when an eligible line with ProductId and Qty names it; the
                        // while loop repeats until productDic is empty.
                        while (productDic.Count > 0)
                        {
                            foreach (XElement xele in allelements.Elements().Elements())
                            {
                                int selectAll = 0;
                                bool selectAllTrue = false;
                                if (xele.Attribute("SelectAll") != null)
                                    selectAll = Convert.ToInt32(xele.Attribute("SelectAll").Value);
                                if (selectAll == 1)
                                    selectAllTrue = true;
                                foreach (XElement xele2 in xele.Elements())
                                {
                                    if (selectAllTrue == false)
                                        selectAllTrue = BranchValidationForSchemesAndOffers(xele, xele2);

                                    if (selectAllTrue == true)
                                    {
                                        if (xele2.Attribute("ProductId") != null && xele2.Attribute("Qty") != null)
                                        {
                                            // The product leaves productDic as soon as it is
                                            // handled, so only the first eligible scheme line for
                                            // a product sets its multiple, and productDic2.Add
                                            // never sees the same key twice.
                                            if (productDic.Keys.Contains(Convert.ToInt64(xele2.Attribute("ProductId").Value)))
                                            {
                                                decimal currentValue = productDic.Where(x => x.Key.Equals(Convert.ToInt64(xele2.Attribute("ProductId").Value))).Sum(x => x.Value);
                                                int val = 0;

                                                // The quotient is formatted with the invariant
                                                // culture, so the separator is always a dot and the
                                                // text before it is the whole number of scheme
                                                // units. Example: a total of 7 with Qty 3 gives
                                                // 2.333..., so val is 2 and 6 units get the
                                                // discount.
                                                string[] qty = (currentValue / Convert.ToDecimal(xele2.Attribute("Qty").Value)).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                                if (qty != null && qty.Count() > 0)
                                                {
                                                    // If the integer part does not fit in an int,
                                                    // TryParse leaves val at 0 and the product gets no
                                                    // discountable quantity.
                                                    int.TryParse(qty[0], out val);
                                                }

                                                productDic.Remove(Convert.ToInt64(xele2.Attribute("ProductId").Value));
                                                productDic2.Add(Convert.ToInt64(xele2.Attribute("ProductId").Value), val * Convert.ToDecimal(xele2.Attribute("Qty").Value));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (productDic2 != null && productDic2.Count() > 0)
                        {
                            // Pass three runs only if at least one product has a non-zero
                            // multiple; a total below the scheme Qty, such as 2 against 3, gives
                            // 0.
                            if (productDic2.Sum(x => x.Value) > decimal.Zero)
                            {
                                foreach (XElement xele in allelements.Elements().Elements())
                                {
                                    int selectAll = 0;
                                    bool selectAllTrue = false;
                                    if (xele.Attribute("SelectAll") != null)
                                        selectAll = Convert.ToInt32(xele.Attribute("SelectAll").Value);
                                    if (selectAll == 1)
                                        selectAllTrue = true;
                                    foreach (XElement xele2 in xele.Elements())
                                    {
                                        if (selectAllTrue == false)
                                            selectAllTrue = BranchValidationForSchemesAndOffers(xele, xele2);

                                        if (selectAllTrue == true)
                                        {
                                            if (xele2.Attribute("ProductId") != null && xele2.Attribute("Qty") != null && xele2.Attribute("DiscPercentage") != null)
                                            {

                                                foreach (var data in _viewModel._bodyDataSource)
                                                {
                                                    // Only lines whose product still holds quantity in
                                                    // productDic2 and that pass one flagged are changed.
                                                    // Once a product's quantity reaches zero it is
                                                    // removed, so later lines and later scheme lines for
                                                    // it are skipped.
                                                    if (data.Product.Id.Equals(Convert.ToInt64(xele2.Attribute("ProductId").Value)) && productDic2.Keys.Contains(data.Product.Id) && data.ApplyDiscSchemes == true)
                                                    {
                                                        decimal currentValue = productDic2.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value);

                                                        if (currentValue > decimal.Zero)
                                                        {
                                                            decimal reqQty = decimal.Zero;
                                                            decimal DiscPercentage = decimal.Zero;
                                                            decimal Disc = decimal.Zero;
                                                            // Missing or unparsable values leave reqQty,
                                                            // DiscPercentage and Disc at zero.
                                                            if (xele2.Attribute("Qty") != null)
                                                            {
                                                                decimal.TryParse(xele2.Attribute("Qty").Value, out reqQty);
                                                            }
                                                            if (xele2.Attribute("DiscPercentage") != null)
                                                            {
                                                                decimal.TryParse(xele2.Attribute("DiscPercentage").Value, out DiscPercentage);
                                                            }
                                                            if (xele2.Attribute("Discount") != null)
                                                            {
                                                                decimal.TryParse(xele2.Attribute("Discount").Value, out Disc);
                                                            }

                                                            // Untouched lines take the discountable quantity
                                                            // from Qty. Lines already discounted by a scheme
                                                            // take the other branch and use only their
                                                            // TempFreeQty.
                                                            if (data.FreeQtyGiven == false && data.DiscApply == false)
                                                            {
                                                                // The whole line fits within the remaining quantity,
                                                                // so its full Qty is discounted and nothing is left
                                                                // for later schemes.
                                                                if (data.Qty < currentValue)
                                                                {
                                                                    // Any existing DiscRate is kept in TemporaryDiscRate
                                                                    // before Disc is set.
                                                                    if (data.DiscRate > decimal.Zero)
                                                                        data.TemporaryDiscRate = data.DiscRate;
                                                                    if (DiscPercentage > decimal.Zero)
                                                                    {
                                                                        // A percentage takes precedence over the flat
                                                                        // Discount, and this assignment replaces whatever
                                                                        // Disc the line had. Example: Qty 4, Rate 50 and 10
                                                                        // percent give a Disc of 20.00.
                                                                        data.Disc = Math.Round(data.Qty * data.Rate * (Convert.ToDecimal(xele2.Attribute("DiscPercentage").Value) / 100), 2);
                                                                    }
                                                                    else
                                                                    {
                                                                        // Flat mode scales Discount by the line's share of
                                                                        // the scheme Qty, with no rounding. Example: a
                                                                        // Discount of 30 for every 2 units on a line of 4
                                                                        // gives 60. A zero reqQty throws, and the outer
                                                                        // catch stops the method.
                                                                        decimal reqRatio = data.Qty / reqQty;
                                                                        data.Disc = reqRatio * Disc;
                                                                    }
                                                                    data.TempFreeQty = decimal.Zero;
                                                                    // The remaining quantity shrinks by the line's Qty
                                                                    // and the dictionary entry is replaced; it is
                                                                    // dropped at zero or below.
                                                                    currentValue -= data.Qty;
                                                                    productDic2.Remove(data.Product.Id);
                                                                    productDic2.Add(data.Product.Id, currentValue);

                                                                    if (currentValue <= decimal.Zero)
                                                                        productDic2.Remove(data.Product.Id);
                                                                    // These flags mark the line as used. TempFreeQty is
                                                                    // zero here, so a later scheme line for the same
                                                                    // product passes it by.
                                                                    data.FreeQtyGiven = true;
                                                                    data.DiscApply = true;
                                                                }
                                                                else
                                                                {
                                                                    // The remaining quantity is smaller than or equal to
                                                                    // the line, so only currentValue units are
                                                                    // discounted, and that discount is added to Disc
                                                                    // rather than replacing it.
                                                                    if (data.DiscRate > decimal.Zero)
                                                                        data.TemporaryDiscRate = data.DiscRate;
                                                                    if (DiscPercentage > decimal.Zero)
                                                                    {
                                                                        data.Disc = data.Disc + Math.Round(currentValue * data.Rate * (Convert.ToDecimal(xele2.Attribute("DiscPercentage").Value) / 100), 2);
                                                                    }
                                                                    else
                                                                    {
                                                                        decimal reqRatio = currentValue / reqQty;
                                                                        data.Disc += reqRatio * Disc;
                                                                    }
                                                                    // The undiscounted rest of the line goes into
                                                                    // TempFreeQty for a later scheme to use, and the
                                                                    // product's quantity is used up. Example: a line of
                                                                    // 3 with 2 remaining gets 2 units discounted and
                                                                    // keeps 1 in TempFreeQty.
                                                                    data.TempFreeQty = data.Qty - currentValue;
                                                                    currentValue -= currentValue;
                                                                    productDic2.Remove(data.Product.Id);
                                                                    productDic2.Add(data.Product.Id, currentValue);

                                                                    if (currentValue <= decimal.Zero)
                                                                        productDic2.Remove(data.Product.Id);
                                                                    data.FreeQtyGiven = true;
                                                                    data.DiscApply = true;

                                                                }
                                                            }
                                                            else if (data.FreeQtyGiven == true && data.TempFreeQty > decimal.Zero)
                                                            {

                                                                // A previous scheme left this line partly
                                                                // undiscounted, so only TempFreeQty is available.
                                                                // DiscApply is already true from that scheme and is
                                                                // not touched here.
                                                                if (data.TempFreeQty < currentValue)
                                                                {
                                                                    if (data.DiscRate > decimal.Zero)
                                                                        data.TemporaryDiscRate = data.DiscRate;
                                                                    if (DiscPercentage > decimal.Zero)
                                                                    {
                                                                        // The discount is worked out on the leftover
                                                                        // quantity alone and is added to the line's earlier
                                                                        // Disc.
                                                                        data.Disc = data.Disc + Math.Round(data.TempFreeQty * data.Rate * (Convert.ToDecimal(xele2.Attribute("DiscPercentage").Value) / 100), 2);
                                                                    }
                                                                    else
                                                                    {
                                                                        decimal reqRatio = data.TempFreeQty / reqQty;
                                                                        data.Disc += reqRatio * Disc;
                                                                    }
                                                                    // The whole leftover is used, so TempFreeQty becomes
                                                                    // zero and the line no longer meets the TempFreeQty
                                                                    // > 0 condition for later scheme lines.
                                                                    currentValue -= data.TempFreeQty;
                                                                    data.TempFreeQty = decimal.Zero;
                                                                    productDic2.Remove(data.Product.Id);
                                                                    productDic2.Add(data.Product.Id, currentValue);

                                                                    if (currentValue <= decimal.Zero)
                                                                        productDic2.Remove(data.Product.Id);
                                                                    data.FreeQtyGiven = true;
                                                                }
                                                                else
                                                                {
                                                                    // The leftover covers what remains, so currentValue
                                                                    // units are discounted and the discount is added to
                                                                    // the existing Disc.
                                                                    if (data.DiscRate > decimal.Zero)
                                                                        data.TemporaryDiscRate = data.DiscRate;
                                                                    if (DiscPercentage > decimal.Zero)
                                                                    {
                                                                        data.Disc = data.Disc + Math.Round(currentValue * data.Rate * (Convert.ToDecimal(xele2.Attribute("DiscPercentage").Value) / 100), 2);
                                                                    }
                                                                    else
                                                                    {
                                                                        decimal reqRatio = currentValue / reqQty;
                                                                        data.Disc += reqRatio * Disc;
                                                                    }
                                                                    // The unused part of the leftover stays for later
                                                                    // schemes. Example: a leftover of 5 with 2 remaining
                                                                    // leaves 3.
                                                                    data.TempFreeQty = data.TempFreeQty - currentValue;
                                                                    currentValue -= currentValue;
                                                                    productDic2.Remove(data.Product.Id);
                                                                    productDic2.Add(data.Product.Id, currentValue);

                                                                    if (currentValue <= decimal.Zero)
                                                                        productDic2.Remove(data.Product.Id);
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
                }
            }
            catch { }
        }

        /// <summary>
        /// Decides whether a body line matches a scheme product line and records the answer in the
        /// line's ApplyDiscSchemes. Unless IsBarcodeWise is "1", every line passes, because the
        /// caller has already matched the product.
        /// </summary>
        private bool ValidationForApplyDiscSchemes(XElement xele, AccountingPOSAdvancedBodyData data)
        {
            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                // Codes absent from the scheme stay empty and must then match an empty code on the
                // line; a null code on the line never matches.
                string skuCode = string.Empty;
                string eanCode = string.Empty;
                string pluCode = string.Empty;
                if (xele.Attribute("SKUCode") != null)
                    skuCode = xele.Attribute("SKUCode").Value;
                if (xele.Attribute("EANCode") != null)
                    eanCode = xele.Attribute("EANCode").Value;
                if (xele.Attribute("PLUCode") != null)
                    pluCode = xele.Attribute("PLUCode").Value;
                // SKU, PLU and EAN comparisons lower-case both sides, so case is ignored.
                if (skuCode.ToLower().Equals(data.SKUCode?.ToLower()) && pluCode.ToLower().Equals(data.PLUCode?.ToLower()) && eanCode.ToLower().Equals(data.EANCode?.ToLower()))
                {
                    data.ApplyDiscSchemes = true;
                    return true;
                }
                else
                {
                    // The flag is written on both outcomes, so the last check made for a line
                    // decides whether pass three of SetDiscSchemes may change it.
                    data.ApplyDiscSchemes = false;
                    return false;
                }
            }
            else
            {
                data.ApplyDiscSchemes = true;
                return true;
            }
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            Print();
        }

        /// <summary>
        /// ApplySchemes runs before the save and print, and focus returns to the entry field
        /// whether or not the save succeeded.
        /// </summary>
        private void Print()
        {
            ApplySchemes();
            PrintTransaction();
            SetFocusToBarcode();
        }

        /// <summary>
        /// Focuses the first visible entry control in the order barcode, splitable barcode, short
        /// description; if none is visible, focus is left where it is. Selecting the text lets the
        /// next scan or typing replace the old value.
        /// </summary>
        private void SetFocusToBarcode()
        {
            if (spBarcode.Visibility == Visibility.Visible)
            {
                txtBarcode.Focus();
                txtBarcode.SelectAll();
            }
            else if (spSplitableBarcode.Visibility == Visibility.Visible)
            {
                txtSplitableBarcode.Focus();
                txtSplitableBarcode.SelectAll();
            }
            else if (spShortDesc.Visibility == Visibility.Visible)
            {
                comboShortDesc.Focus();
            }
        }

        /// <summary>
        /// Printing with variation 1 happens only when TransSaveProcess reports a successful save.
        /// </summary>
        private void PrintTransaction()
        {
            if (TransSaveProcess())
            {
                PrintMechanism(1);
            }
        }

        /// <summary>
        /// Gathers the header, line, charge and exchange collections and hands them to
        /// NewPrintHelper. RefreshTransaction runs only when printing succeeds, and the print
        /// result is returned.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            // This removal happens before the email and print settings are applied and whether or
            // not printing then succeeds.
            if (_viewModel._chargesDeductionDataSource.Count > 0)
                _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);

            // Variation 2 recomputes NoOfItems for each line before the summary is updated.
            // Products whose serial-number type is IMEI count as one item; all others count as
            // their Qty converted to int.
            if (printVariation == 2)
            {
                foreach (var data in _viewModel._bodyDataSource)
                {
                    MstBaseUnitData obj = mph.GetMstBaseUnitDataByGivenId(data.Product.Id);
                    if (obj != null && obj.IsSerialNoProduct.Equals((long)BarcodeTypeId.IMEI))
                    {
                        data.NoOfItems = 1;
                    }
                    else
                    {
                        // Convert.ToInt32 rounds half to even, so a Qty of 2.5 gives 2 and 3.5
                        // gives 4.
                        data.NoOfItems = Convert.ToInt32(data.Qty); ;
                    }
                }
                _viewModel.UpdateSummaryData();
            }

            // Each collection is handed over with a name, and the body lines are registered under
            // both "POS" and "Body1".
            List<PrintingDataObjects> sourceList = new List<PrintingDataObjects>();
            sourceList.Add(new PrintingDataObjects() { Name = "POS", ObjList = _viewModel._bodyDataSource });

            sourceList.Add(new PrintingDataObjects() { Name = "Body1", ObjList = _viewModel._bodyDataSource });
            sourceList.Add(new PrintingDataObjects() { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource });
            sourceList.Add(new PrintingDataObjects() { Name = "Exchange", ObjList = _viewModel._exchangebodyDataSource });

            bool result = false;
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            // The combined series-and-number text from GetVoucherSeriesNoWithCharacter is stored
            // in the header and, when emailing, is also passed as the email voucher number.
            _viewModel._headerData.VoucherSeriesNo = vdh.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);
            NewPrintHelper printHelper = new NewPrintHelper(_fmData.MenuItemId);
            _viewModel._summaryData.RowCount = _viewModel._bodyDataSource.Count;
            // When sendEmail is set, the helper is switched to email mode with the voucher text
            // and the party's email address.
            if (sendEmail)
            {
                printHelper._emailPrintHelper = true;
                printHelper._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                printHelper._toMailId = _viewModel._headerData.PartyEmail;
            }
            result = printHelper.PrintProcess(_viewModel._headerData, sourceList, _viewModel._summaryData, true, printVariation);

            if (result)
            { RefreshTransaction(); }
            return result;
        }

        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            // editDone blocks a second edit from starting while one is running, for example a
            // click during the modal dialog; it is cleared when EditTransaction returns.
            if (!editDone)
            {
                editDone = true;
                EditTransaction();
                editDone = false;
            }
        }

        public void EditTransaction()
        {
            // The series offered in the dialog is worked out from the menu item, header date,
            // branch, executive and voucher type texts and the manual voucher setting, with the
            // current _voucherSeries passed in; the result replaces _voucherSeries.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty,
                    _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);

            NewEditTransactionWindow _newEditTransactionWindow = new NewEditTransactionWindow(_voucherSeries, true);
            _newEditTransactionWindow.txtVoucherSeries.Focus();
            // ShowDialog blocks until the window closes, and only an OK leads on to EditMechanism.
            _newEditTransactionWindow.cwin.ShowDialog();

            if (_newEditTransactionWindow.cwin.OKClicked)
            {
                EditMechanism(_newEditTransactionWindow.VoucherSeries, _newEditTransactionWindow.VoucherNo);
            }
        }

        /// <summary>
        /// Checks run in order: the id must be valid, the transaction must not be cancelled, and
        /// the pending check must return 0. Only then is an OTP requested, and the edit runs only
        /// when that succeeds. A zero number or an empty series reopens the edit dialog.
        /// </summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string voucherSeries_Edit = editVoucherSeries;
                int voucherNo_Edit = editVoucherNo;

                if (ch.GivenIdIsValid(voucherSeries_Edit, voucherNo_Edit, menuItemId))
                {
                    // A false result means the transaction is cancelled, as the message in the
                    // else branch shows.
                    if (ch.CheckForVoucherCancellation(voucherSeries_Edit, voucherNo_Edit, menuItemId))
                    {
                        // Any non-zero result skips the edit and creates a
                        // GetLinkedTransactionWindowUC for the voucher text instead.
                        int pendingStatusResult = ch.CheckPendingsExecuted(voucherSeries_Edit, voucherNo_Edit, menuItemId);
                        if (pendingStatusResult == 0)
                        {
                            if (ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries_Edit, voucherNo_Edit, _fmData, false, _viewModel._headerData, _viewModel._summaryData))
                            {
                                DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
                            }
                        }
                        else
                        {
                            string voucherSeriesNo = vdh.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                            var result = new GetLinkedTransactionWindowUC(voucherSeriesNo, true, menuItemId);
                        }
                    }
                    else
                    {
                        string voucherSeriesNo = vdh.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                        msh.MessageBox(MessageType.Message, "Transaction '" + voucherSeriesNo + "' is Cancelled");
                    }
                }
                else
                {
                    string voucherSeriesNo = vdh.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                    msh.MessageBox(MessageType.Message, "Transaction '" + voucherSeriesNo + "' can not be edited");
                }
            }
            else
            {
                // Invalid input brings the dialog back, so the edit loop continues until a valid
                // pair is entered or the dialog is closed without OK.
                EditTransaction();
            }
        }

        /// <summary>
        /// Runs EditProcess and shows any exception as an error message. An empty message from
        /// EditProcess clears editMode and reopens the edit dialog; a non-empty one ends here with
        /// no further action.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                string message = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                if (!string.IsNullOrEmpty(message))
                {
                }
                else //If has to stop
                {
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
    }
}
