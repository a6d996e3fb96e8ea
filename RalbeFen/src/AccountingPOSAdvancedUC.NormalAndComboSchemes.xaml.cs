/*
 * Applies promotional schemes, read from two XML strings, to the bill rows in
 * _viewModel._bodyDataSource. SetNormalSchemes first undoes the free-unit changes of an earlier
 * run. It then totals row quantities per buy and free product, works out how many units each
 * scheme gives free, and writes those units onto the rows as a full-rate discount. SetComboSchemes
 * checks that every product of a combo has enough quantity, counts how many times the combo's
 * quantities can be taken out, and adds a per-unit discount for that many units. Both methods
 * limit scheme groups to the current branch through BranchValidationForSchemesAndOffers. A row's
 * FreeQtyGiven and TempFreeQty carry the normal-scheme result into the combo step, which then
 * discounts only the TempFreeQty units of rows that already received free units.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using TalleTor;
using ValdaVio;
using FenlaTra;
using ZendaVan;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using System.Xml.Linq;
using BrivaVio;

namespace RalbeFen
{
    public partial class AccountingPOSAdvancedUC : UserControl
    {
        #region Scheme process

        /// <summary>
        /// Supplies the bill rows (_bodyDataSource) that both methods read and change, and the
        /// header whose Branch.Id decides branch-limited schemes.
        /// </summary>
        AccountingPOSAdvancedViewModel _viewModel;
        /// <summary>
        /// XML text for normal and combo schemes, parsed again on each call. When it is null or
        /// empty the matching method leaves the rows alone, except that SetNormalSchemes still
        /// performs its reset first.
        /// </summary>
        string schemeData, comboSchemeData;
        /// <summary>
        /// Works in three phases over the parsed schemeData. It totals the quantities of each buy
        /// and free product named by an available scheme, turns those totals into free units per
        /// product, then spends the free units across the rows in list order. The dictionaries are
        /// keyed by product id, so all rows of one product share one pool.
        /// </summary>
        private void SetNormalSchemes()
        {
            // Parsing and every Convert call sit inside this try. A malformed document or a
            // non-numeric attribute ends the run silently, and the row changes made before that
            // point are kept.
            try
            {
                // This is a Select with a side effect, forced by ToList. Rows still holding a
                // saved discount rate from a previous run get DiscApply cleared before that rate
                // is put back.
                _viewModel._bodyDataSource.Select(x => { if (x.TemporaryDiscRate > 0) x.DiscApply = false; return x; }).ToList();
                // Undoes the previous run so the method can be called again. The saved DiscRate
                // comes back only where one was saved, while TemporaryDiscRate, TempFreeQty and
                // FreeQtyGiven are cleared on every row. Disc is not touched here.
                _viewModel._bodyDataSource.Select(y => { if (y.TemporaryDiscRate > 0) y.DiscRate = y.TemporaryDiscRate; y.TemporaryDiscRate = 0; y.TempFreeQty = 0; y.FreeQtyGiven = false; return y; }).ToList();
                if (!string.IsNullOrEmpty(schemeData) && _viewModel._bodyDataSource.Count() > 0)
                {
                    Dictionary<long, decimal> dict = new Dictionary<long, decimal>();
                    XElement xEle = XElement.Parse(schemeData);
                    // Grandchildren of the root are scheme groups. Each group's children are
                    // product entries and, optionally, a Branch element listing branch ids.
                    foreach (XElement xele in xEle.Elements().Elements())
                    {
                        int selectAll = 0; bool isAvailable = false;
                        if (xele.Attribute("SelectAll") != null)
                            selectAll = Convert.ToInt32(xele.Attribute("SelectAll").Value);
                        // A SelectAll of 1 makes the group apply in every branch without looking
                        // at the Branch element.
                        if (selectAll == 1)
                            isAvailable = true;
                        foreach (XElement schemeEle in xele.Elements())
                        {
                            // Once true, isAvailable stays true for the rest of the group. Without
                            // SelectAll, entries before the Branch element get false and are
                            // skipped, so only entries after a matching Branch element are
                            // counted. A group with no Branch element is available from its first
                            // entry.
                            if (!isAvailable)
                                isAvailable = BranchValidationForSchemesAndOffers(xele, schemeEle);
                            if (isAvailable)
                            {
                                // Entries missing any of these five attributes are ignored in this
                                // totalling pass.
                                if (schemeEle.Attribute("ProductId") != null && schemeEle.Attribute("Qty") != null && schemeEle.Attribute("IsSameProduct") != null && schemeEle.Attribute("FreeProduct") != null && schemeEle.Attribute("FreeQty") != null)
                                {
                                    foreach (var data in _viewModel._bodyDataSource)
                                    {
                                        // A product gets a single total, taken from the first
                                        // entry that names it; later entries naming the same
                                        // product leave it unchanged.
                                        if (!dict.Keys.Contains(data.Product.Id))
                                        {
                                            // The call also sets the row's ApplyNormalSchemes
                                            // flag, which both the buy-product sum and the final
                                            // spending phase filter on.
                                            if (ValidationForApplyNormalSchemes(schemeEle, data))
                                            {
                                                // For the buy product, this sums Qty over rows of
                                                // that product whose ApplyNormalSchemes flag is true
                                                // at that moment, so barcode-mismatched rows add
                                                // nothing. For the free product, the sum covers all
                                                // its rows with no flag filter. Example: flagged
                                                // rows of one product with Qty 3 and 2 give a total
                                                // of 5.
                                                if (data.Product.Id.Equals(Convert.ToInt64(schemeEle.Attribute("ProductId").Value)))
                                                    dict.Add(data.Product.Id, _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) && x.ApplyNormalSchemes).Sum(x => x.Qty));
                                                else
                                                    if (data.Product.Id.Equals(Convert.ToInt64(schemeEle.Attribute("FreeProduct").Value)))
                                                    dict.Add(data.Product.Id, _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.Qty));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // A second pass over the same groups. Each available entry consumes quantity
                    // from dict and records the free units it grants, so entries sharing a product
                    // draw on one remaining amount in document order.
                    if (dict != null && dict.Count() > 0)
                    {
                        // Maps a product id to the free units granted for it so far. For
                        // same-product schemes the key is the buy product itself.
                        Dictionary<long, decimal> givenFreeQtyDict = new Dictionary<long, decimal>();
                        foreach (XElement xele in xEle.Elements().Elements())
                        {
                            int selectAll = 0; bool isAvailable = false;
                            if (xele.Attribute("SelectAll") != null)
                                selectAll = Convert.ToInt32(xele.Attribute("SelectAll").Value);
                            if (selectAll == 1)
                                isAvailable = true;
                            foreach (XElement xEle1 in xele.Elements())
                            {
                                if (!isAvailable)
                                    isAvailable = BranchValidationForSchemesAndOffers(xele, xEle1);
                                if (isAvailable)
                                {
                                    if (xEle1.Attribute("ProductId") != null)
                                    {
                                        // Both products need a total from the first pass, except
                                        // in a same-product scheme, where only the buy product is
                                        // needed.
                                        if (dict.Keys.Contains(Convert.ToInt64(xEle1.Attribute("ProductId").Value)) && (xEle1.Attribute("IsSameProduct").Value == "1" || dict.Keys.Contains(Convert.ToInt64(xEle1.Attribute("FreeProduct").Value))))
                                        {
                                            // Where followed by Sum yields the stored value, or 0
                                            // when the key is absent.
                                            decimal qty = dict.Where(x => x.Key.Equals(Convert.ToInt64(xEle1.Attribute("ProductId").Value))).Sum(x => x.Value);
                                            decimal originalFreeProdQty = dict.Where(x => x.Key.Equals(Convert.ToInt64(xEle1.Attribute("FreeProduct").Value))).Sum(x => x.Value);
                                            // Free units already granted for the free product by
                                            // earlier entries; this grant is added to it below.
                                            decimal availableFreeProdQty = givenFreeQtyDict.Where(x => x.Key.Equals(Convert.ToInt64(xEle1.Attribute("FreeProduct").Value))).Sum(x => x.Value);
                                            // Different free product: the bill must hold at least
                                            // Qty units of the buy product and at least FreeQty
                                            // units of the free product.
                                            if (xEle1.Attribute("IsSameProduct").Value != "1")
                                            {
                                                if (qty >= Convert.ToDecimal(xEle1.Attribute("Qty").Value) && originalFreeProdQty >= Convert.ToDecimal(xEle1.Attribute("FreeQty").Value))
                                                {
                                                    // Free units scale with the bought quantity and are
                                                    // truncated by cutting the invariant-culture text at
                                                    // the decimal point. Example: Qty 2, FreeQty 1 and
                                                    // qty 5 give 2.5, so 2 free units.
                                                    int freeQty = 0; var strFreeQty = (Convert.ToDecimal(xEle1.Attribute("FreeQty").Value) * qty / Convert.ToDecimal(xEle1.Attribute("Qty").Value)).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                                    if (strFreeQty != null && strFreeQty.Count() > 0)
                                                    {
                                                        int.TryParse(strFreeQty[0], out freeQty);
                                                        // A result below one unit, which is possible when
                                                        // FreeQty is fractional, is raised to one.
                                                        if (freeQty == 0)
                                                            freeQty = 1;
                                                        // The grant cannot exceed the free product's
                                                        // quantity on the bill. With 3 such units and a
                                                        // computed 5, freeQty becomes 3.
                                                        if (originalFreeProdQty < freeQty)
                                                            freeQty = Convert.ToInt32(originalFreeProdQty);
                                                        originalFreeProdQty = originalFreeProdQty - freeQty;
                                                        // Takes off the bought quantity that the grant used
                                                        // up. With Qty 2, FreeQty 1 and 2 free units, 4 of 5
                                                        // bought units are used, leaving 1 for later
                                                        // entries.
                                                        qty = qty - (freeQty * Convert.ToDecimal(xEle1.Attribute("Qty").Value) / Convert.ToDecimal(xEle1.Attribute("FreeQty").Value));
                                                        availableFreeProdQty = availableFreeProdQty + freeQty;
                                                    }

                                                    // Each Remove followed by Add overwrites the entry.
                                                    // This stores the leftovers for later entries and
                                                    // keeps the running total of granted units.
                                                    dict.Remove(Convert.ToInt64(xEle1.Attribute("FreeProduct").Value));
                                                    dict.Add(Convert.ToInt64(xEle1.Attribute("FreeProduct").Value), originalFreeProdQty);
                                                    dict.Remove(Convert.ToInt64(xEle1.Attribute("ProductId").Value));
                                                    dict.Add(Convert.ToInt64(xEle1.Attribute("ProductId").Value), qty);
                                                    givenFreeQtyDict.Remove(Convert.ToInt64(xEle1.Attribute("FreeProduct").Value));
                                                    givenFreeQtyDict.Add(Convert.ToInt64(xEle1.Attribute("FreeProduct").Value), availableFreeProdQty);
                                                }
                                            }
                                            else
                                            {
                                                // Same product: one set is Qty bought plus FreeQty
                                                // free, and at least one full set must be on the
                                                // bill.
                                                if (qty >= (Convert.ToDecimal(xEle1.Attribute("Qty").Value) + Convert.ToDecimal(xEle1.Attribute("FreeQty").Value)))
                                                {
                                                    // The granted total is read under the buy product id
                                                    // here, since that product is also the free one.
                                                    availableFreeProdQty = givenFreeQtyDict.Where(x => x.Key.Equals(Convert.ToInt64(xEle1.Attribute("ProductId").Value))).Sum(x => x.Value);
                                                    // Here freeQty counts whole sets, not units.
                                                    // Example: Qty 2, FreeQty 1 and qty 7 give 7 / 3 =
                                                    // 2.33, so 2 sets.
                                                    int freeQty = 0; var strFreeQty = (qty / (Convert.ToDecimal(xEle1.Attribute("Qty").Value) + Convert.ToDecimal(xEle1.Attribute("FreeQty").Value))).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                                    if (strFreeQty != null && strFreeQty.Count() > 0)
                                                    {
                                                        int.TryParse(strFreeQty[0], out freeQty);
                                                        if (freeQty == 0)
                                                            freeQty = 1;
                                                        if (qty < freeQty)
                                                            freeQty = Convert.ToInt32(qty);
                                                        // Each set uses Qty + FreeQty units, so 7 - 2*1 -
                                                        // 2*2 leaves 1. The next line adds 2*1 = 2 free
                                                        // units to the granted total.
                                                        qty = qty - (freeQty * Convert.ToDecimal(xEle1.Attribute("FreeQty").Value)) - (freeQty * Convert.ToDecimal(xEle1.Attribute("Qty").Value));
                                                        availableFreeProdQty = availableFreeProdQty + (freeQty * Convert.ToDecimal(xEle1.Attribute("FreeQty").Value));
                                                    }

                                                    dict.Remove(Convert.ToInt64(xEle1.Attribute("ProductId").Value));
                                                    dict.Add(Convert.ToInt64(xEle1.Attribute("ProductId").Value), qty);
                                                    givenFreeQtyDict.Remove(Convert.ToInt64(xEle1.Attribute("ProductId").Value));
                                                    givenFreeQtyDict.Add(Convert.ToInt64(xEle1.Attribute("ProductId").Value), availableFreeProdQty);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Third phase: spends each product's granted free units across its flagged
                        // rows in list order.
                        if (givenFreeQtyDict != null && givenFreeQtyDict.Count() > 0)
                        {

                            foreach (var data in _viewModel._bodyDataSource)
                            {
                                // Rows whose ApplyNormalSchemes flag is false, such as barcode
                                // mismatches, receive no free units even when their product has
                                // some.
                                if ((givenFreeQtyDict.Keys.Contains(data.Product.Id)) && data.ApplyNormalSchemes)
                                {
                                    decimal availableFreeProdQty = givenFreeQtyDict.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value);
                                    if (availableFreeProdQty > 0)
                                    {
                                        // FreeQtyGiven was cleared in the reset, so each row is
                                        // given free units at most once per call.
                                        if (!data.FreeQtyGiven)
                                        {
                                            // When the row is smaller than the remaining grant,
                                            // the whole row becomes free and the rest carries to
                                            // the next row. Example: 2 free units and a row of Qty
                                            // 1 leave 1 for the next row of that product.
                                            if (data.Qty < availableFreeProdQty)
                                            {
                                                // The discount rate is parked in TemporaryDiscRate
                                                // and zeroed, and the reset at the start of the next
                                                // call restores it. Disc becomes the full value of
                                                // the free units.
                                                data.TemporaryDiscRate = data.DiscRate; data.DiscRate = 0; 
                                                data.Disc = data.Rate * data.Qty;
                                                availableFreeProdQty -= data.Qty;
                                                givenFreeQtyDict.Remove(data.Product.Id);
                                                givenFreeQtyDict.Add(data.Product.Id, availableFreeProdQty);
                                                // No payable units remain on this row, so a later
                                                // combo discount has nothing to add here.
                                                data.TempFreeQty = 0;
                                                data.FreeQtyGiven = true;
                                                // Removing a spent key makes later rows of the
                                                // product fail the Contains check.
                                                if (availableFreeProdQty <= 0)
                                                    givenFreeQtyDict.Remove(data.Product.Id);
                                            }
                                            else
                                            {
                                                // When the row is at least as large as the remaining
                                                // grant, only that many units are free. Example: 1
                                                // unit left and a row of Qty 3 give Disc = Rate * 1
                                                // and TempFreeQty 2.
                                                data.TemporaryDiscRate = data.DiscRate; data.DiscRate = 0; 
                                                data.Disc = data.Rate * availableFreeProdQty;
                                                // TempFreeQty keeps the units still charged.
                                                // SetComboSchemes later reads it as the quantity
                                                // open to a combo discount.
                                                data.TempFreeQty = data.Qty - availableFreeProdQty;
                                                // The grant is now fully spent, so the key is
                                                // removed just after.
                                                availableFreeProdQty = availableFreeProdQty - availableFreeProdQty;
                                                givenFreeQtyDict.Remove(data.Product.Id);
                                                givenFreeQtyDict.Add(data.Product.Id, availableFreeProdQty);

                                                data.FreeQtyGiven = true;
                                                if (availableFreeProdQty <= 0)
                                                    givenFreeQtyDict.Remove(data.Product.Id);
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
        /// Decides whether an entry makes its group available in the current branch; dataXele is
        /// the group and xele one of its children. A group with no Branch element passes every
        /// child. Otherwise only the Branch child itself can pass. It passes when one of its
        /// BranchId values equals the header's branch id, or when it has no children. Any other
        /// child returns false.
        /// </summary>
        private bool BranchValidationForSchemesAndOffers(XElement dataXele, XElement xele)
        {
            bool isAvailable = false;
            if (dataXele.Element("Branch") != null)
            {
                if (xele.Name.ToString() == "Branch")
                {
                    if (xele != null && xele.HasElements)
                    {
                        foreach (XElement branchVal in xele.Elements())
                        {
                            // Children without a BranchId leave the result unchanged, a mismatch
                            // sets false, and the loop stops at the first match.
                            if (branchVal.Attribute("BranchId") != null)
                            {
                                if (_viewModel._headerData.Branch.Id.Equals(Convert.ToInt64(branchVal.Attribute("BranchId").Value)))
                                {
                                    isAvailable = true;
                                    break;
                                }
                                else
                                    isAvailable = false;
                            }
                        }
                    }
                    else
                        isAvailable = true;
                }
            }
            else
                isAvailable = true;
            return isAvailable;
        }

        /// <summary>
        /// Decides whether a row takes part in the entry and sets the row's ApplyNormalSchemes flag
        /// as it does so. A row of the buy product always returns true, with the flag showing
        /// whether its barcodes match. A row of the free product returns true with the flag set.
        /// Any other row returns false with the flag cleared.
        /// </summary>
        private bool ValidationForApplyNormalSchemes(XElement xele, AccountingPOSAdvancedBodyData data)
        {
            if (data.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)))
            {
                // Barcode-wise entries limit the scheme to rows whose SKU, EAN and PLU codes all
                // match the entry.
                if ((xele.Attribute("IsBarcodeWise") != null) && (xele.Attribute("IsBarcodeWise").Value == "1"))
                {
                    // A missing code attribute stays an empty string, which must then equal the
                    // row's code.
                    string sku = string.Empty, ean = string.Empty, plu = string.Empty;
                    if (xele.Attribute("SKUCode") != null)
                        sku = xele.Attribute("SKUCode").Value;
                    if (xele.Attribute("EANCode") != null)
                        ean = xele.Attribute("EANCode").Value;
                    if (xele.Attribute("PLUCode") != null)
                        plu = xele.Attribute("PLUCode").Value;


                    // The comparison ignores case. A null row code leaves null on the right side,
                    // and string Equals never matches null.
                    if (sku.ToLower().Equals(data.SKUCode?.ToLower()) && plu.ToLower().Equals(data.PLUCode?.ToLower()) && ean.ToLower().Equals(data.EANCode?.ToLower()))
                    {
                        data.ApplyNormalSchemes = true;
                        return true;
                    }
                    else
                    {
                        // This still returns true, so the buy product's total gets recorded. The
                        // false flag keeps this row out of the flagged sum and out of free units.
                        data.ApplyNormalSchemes = false;
                        return true;
                    }
                }
                else
                {
                    data.ApplyNormalSchemes = true;
                    return true;
                }
            }
            else
            {
                // Rows of the free product take part whatever their barcodes are.
                if (xele.Attribute("FreeProduct") != null)
                {
                    if (data.Product.Id.Equals(Convert.ToInt64(xele.Attribute("FreeProduct").Value)))
                    {
                        data.ApplyNormalSchemes = true;
                        return true;
                    }
                    else
                    {
                        data.ApplyNormalSchemes = false;
                        return false;
                    }
                }
                else
                {
                    data.ApplyNormalSchemes = false;
                    return false;
                }

            }
        }

        /// <summary>
        /// Validates each top-level combo element by asking GetAvailbleQtyForComboSchemes for every
        /// product's quantity. It then counts how many times the combo quantities fit into what is
        /// available and adds the per-unit Discount to rows of those products. Disc is only added
        /// to here, and IsComboSchemeApplied limits each row to one combo discount.
        /// </summary>
        private void SetComboSchemes()
        {
            // Any exception, from parsing or from a Convert call, ends the run silently, and
            // discounts already written stay on the rows.
            try
            {
                if (!string.IsNullOrEmpty(comboSchemeData) && _viewModel._bodyDataSource.Count() > 0)
                {
                    XElement xEle = XElement.Parse(comboSchemeData);
                    // Both flags and dict are declared outside the loop over top-level elements
                    // and are not reset between them. Once any combo fails, no later element
                    // reaches the discount step, and dict keeps entries from earlier elements.
                    bool validated = false;
                    bool comboFailed = false;
                    Dictionary<long, decimal> dict = new Dictionary<long, decimal>();
                    // The nesting is: root, then top-level elements, then combo entries carrying
                    // SelectAll and an optional Branch element, then product entries with
                    // ProductId, Qty and Discount.
                    foreach (XElement xele in xEle.Elements())
                    {
                        foreach (XElement xEle1 in xele.Elements())
                        {
                            int selectAll = 0; bool isAvailable = false;
                            if (xEle1.Attribute("SelectAll") != null)
                                selectAll = Convert.ToInt32(xEle1.Attribute("SelectAll").Value);
                            if (selectAll == 1)
                                isAvailable = true;
                            foreach (XElement xEle2 in xEle1.Elements())
                            {
                                if (!isAvailable)
                                    isAvailable = BranchValidationForSchemesAndOffers(xEle1, xEle2);
                                // Only product entries with all three attributes are checked; the
                                // Branch element and incomplete entries are passed over.
                                if (xEle2.Attribute("ProductId") != null && xEle2.Attribute("Qty") != null && xEle2.Attribute("Discount") != null)
                                {
                                    int transactionId = 0;
                                    // transactionId is filled by the call. A non-positive id or
                                    // too little quantity fails the combo. The break leaves the
                                    // remaining products of this element unchecked.
                                    decimal availableQty = GetAvailbleQtyForComboSchemes(xEle2, out transactionId);
                                    if (transactionId <= 0 || availableQty < Convert.ToDecimal(xEle2.Attribute("Qty").Value))
                                    {
                                        validated = false;
                                        comboFailed = true;
                                        break;
                                    }
                                    else
                                    {
                                        validated = true;
                                        // A ProductId listed twice keeps a single entry with its
                                        // available quantity.
                                        dict[Convert.ToInt64(xEle2.Attribute("ProductId").Value)] = availableQty;
                                    }
                                }
                            }
                        }
                        // Runs once for each top-level element that leaves the flags clean. Its
                        // passes cover every combo entry in the document, not just those of the
                        // current element.
                        if (validated && !comboFailed && dict != null && dict.Count() > 0)
                        {
                            // Maps a product id to the number of its units that get the combo
                            // discount.
                            Dictionary<long, decimal> comboSchemeQtyDict = new Dictionary<long, decimal>();
                            // Each pass takes one set's Qty off every product. The loop stops once
                            // any product reaches zero, that is, when no further full set is left, or
                            // once a pass takes nothing off.
                            while (!dict.Values.Contains(0))
                            {
                                decimal sumBefore = dict.Values.Sum();
                                // Each pass walks every combo entry in the document and uses the
                                // same SelectAll and branch rule as the normal schemes.
                                foreach (XElement comboEle in xEle.Elements().Elements())
                                {
                                    int selectAll = 0; bool isAvailable = false;
                                    if (comboEle.Attribute("SelectAll") != null)
                                        selectAll = Convert.ToInt32(comboEle.Attribute("SelectAll").Value);
                                    if (selectAll == 1)
                                        isAvailable = true;
                                    foreach (XElement xEle1 in comboEle.Elements())
                                    {
                                        if (!isAvailable)
                                            isAvailable = BranchValidationForSchemesAndOffers(comboEle, xEle1);
                                        if (isAvailable)
                                        {
                                            if (xEle1.Attribute("ProductId") != null)
                                            {
                                                if (dict.Keys.Contains(Convert.ToInt64(xEle1.Attribute("ProductId").Value)))
                                                {
                                                    decimal qty = dict.Where(x => x.Key.Equals(Convert.ToInt64(xEle1.Attribute("ProductId").Value))).Sum(x => x.Value);
                                                    // Takes one set's Qty of this product off its
                                                    // available quantity.
                                                    qty = qty - Convert.ToDecimal(xEle1.Attribute("Qty").Value);
                                                    // Going below zero clamps the product to 0, which
                                                    // ends the while loop. The break skips the rest of
                                                    // this entry's products for the pass, and this
                                                    // product records no units in that pass.
                                                    if (qty < 0)
                                                    {
                                                        qty = 0;
                                                        dict.Remove(Convert.ToInt64(xEle1.Attribute("ProductId").Value));
                                                        dict.Add(Convert.ToInt64(xEle1.Attribute("ProductId").Value), qty);
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        dict.Remove(Convert.ToInt64(xEle1.Attribute("ProductId").Value));
                                                        dict.Add(Convert.ToInt64(xEle1.Attribute("ProductId").Value), qty);
                                                    }
                                                }

                                                // Adds Qty for every product the pass reaches
                                                // without breaking, whether or not it is in dict.
                                                // Example: dict {A: 5, B: 3} with A Qty 2 and B Qty
                                                // 1. The first two passes leave A 3, B 2 and then A
                                                // 1, B 1. The third pass clamps A to 0, and the
                                                // totals are A 4, B 2.
                                                if (comboSchemeQtyDict.Keys.Contains(Convert.ToInt64(xEle1.Attribute("ProductId").Value)))
                                                {
                                                    decimal comboDatas = comboSchemeQtyDict.Where(x => x.Key.Equals(Convert.ToInt64(xEle1.Attribute("ProductId").Value))).Sum(x => x.Value);
                                                    comboDatas = comboDatas + Convert.ToDecimal(xEle1.Attribute("Qty").Value);
                                                    comboSchemeQtyDict.Remove(Convert.ToInt64(xEle1.Attribute("ProductId").Value));
                                                    comboSchemeQtyDict.Add(Convert.ToInt64(xEle1.Attribute("ProductId").Value), comboDatas);
                                                }
                                                else
                                                    comboSchemeQtyDict.Add(Convert.ToInt64(xEle1.Attribute("ProductId").Value), Convert.ToDecimal(xEle1.Attribute("Qty").Value));
                                            }
                                        }
                                    }
                                }
                                // This check ends the loop when every entry is unavailable in this
                                // branch or every Qty is zero. In those cases nothing is
                                // subtracted, the sum stays the same, and the loop would otherwise
                                // never end.
                                if (dict.Values.Sum() >= sumBefore)
                                    break;
                            }
                            // If no units were recorded, no row changes.
                            if (comboSchemeQtyDict.Sum(x => x.Value) != 0)
                            {
                                foreach (var data in _viewModel._bodyDataSource)
                                {
                                    // Units still open for this product. The value is reread for
                                    // each row, so what one row uses leaves less for the next row
                                    // of the same product.
                                    decimal qty = comboSchemeQtyDict.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value); 
                                    decimal discount = 0;
                                    // Discount comes from the first product entry anywhere in the
                                    // document with this ProductId, even when the product sits in
                                    // several combos. A row with no matching entry keeps 0 and is
                                    // skipped.
                                    foreach (var xEle1 in xEle.Elements().Elements().Elements())
                                    {
                                        if ((string)xEle1.Attribute("ProductId") == data.Product.Id.ToString())
                                        {
                                            discount = Convert.ToDecimal(xEle1.Attribute("Discount").Value);
                                            break;
                                        }
                                    }
                                    // The row must be marked ApplyComboSchemes and must not have
                                    // had a combo discount yet.
                                    if (qty > 0 && discount > 0 && data.ApplyComboSchemes && !data.IsComboSchemeApplied)
                                    {
                                        // The row got no free units from the normal schemes, so
                                        // its whole Qty is payable.
                                        if (!data.FreeQtyGiven)
                                        {
                                            // When the row is smaller than the remaining units,
                                            // every unit of the row is discounted and the rest
                                            // carries on. Example: Qty 2, 5 units open and
                                            // Discount 10 add 20 to Disc and leave 3.
                                            if (data.Qty < qty)
                                            {
                                                // The discount is applied only if total Disc stays
                                                // within Gross. Otherwise the row is left as it is,
                                                // with no partial discount, and the units stay for
                                                // the next row.
                                                if (data.Disc + (data.Qty * discount) <= data.Gross)
                                                {
                                                    data.Disc = data.Disc + (data.Qty * discount);
                                                    qty -= data.Qty;
                                                    comboSchemeQtyDict.Remove(data.Product.Id);
                                                    comboSchemeQtyDict.Add(data.Product.Id, qty);
                                                    data.TempFreeQty = 0;
                                                    data.FreeQtyGiven = true;
                                                    data.IsComboSchemeApplied = true;
                                                }
                                            }
                                            else
                                            {
                                                if (data.Disc + (qty * discount) <= data.Gross)
                                                {
                                                    data.Disc = data.Disc + (qty * discount);
                                                    // Discounts qty units and records the row's other
                                                    // units in TempFreeQty. The open units drop to 0, so
                                                    // later rows of this product are skipped.
                                                    data.TempFreeQty = data.Qty - qty;
                                                    qty -= qty;
                                                    comboSchemeQtyDict.Remove(data.Product.Id);
                                                    comboSchemeQtyDict.Add(data.Product.Id, qty);
                                                    data.FreeQtyGiven = true;
                                                    data.IsComboSchemeApplied = true;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The row already has free units, so only its
                                            // TempFreeQty payable units can take the combo
                                            // discount. When TempFreeQty is 0, nothing is added,
                                            // yet the row is still marked as combo-applied.
                                            if (data.TempFreeQty < qty)
                                            {
                                                if (data.Disc + (data.TempFreeQty * discount) <= data.Gross)
                                                {
                                                    data.Disc = data.Disc + (data.TempFreeQty * discount);
                                                    qty -= data.TempFreeQty;
                                                    data.TempFreeQty = 0;
                                                    comboSchemeQtyDict.Remove(data.Product.Id);
                                                    comboSchemeQtyDict.Add(data.Product.Id, qty);
                                                    data.FreeQtyGiven = true;
                                                    data.IsComboSchemeApplied = true;
                                                }
                                            }
                                            else
                                            {
                                                // Example: Qty 5 with 2 free units gives TempFreeQty
                                                // 3. With 2 units open and Discount 4, Disc rises by
                                                // 8 and TempFreeQty falls to 1.
                                                if (data.Disc + (qty * discount) <= data.Gross)
                                                {
                                                    data.Disc = data.Disc + (qty * discount);
                                                    data.TempFreeQty = data.TempFreeQty - qty;
                                                    qty -= qty;
                                                    comboSchemeQtyDict.Remove(data.Product.Id);
                                                    comboSchemeQtyDict.Add(data.Product.Id, qty);
                                                    data.FreeQtyGiven = true;
                                                    data.IsComboSchemeApplied = true;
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
        #endregion
    }
}
