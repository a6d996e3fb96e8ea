using PrivoLia.TransactionsModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Controls;
using TalleTor.Constants;
using Newtonsoft.Json;
namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesReturnsViewModel
    {
        /// <summary>
        /// Returns false when any two rows of _returnDataSource share a product Id, and true
        /// otherwise or when DoNotAllowDuplicateProductInSales is off; in that off case rows are
        /// neither renumbered nor cleared of earlier marks. Every row's Product must be non-null,
        /// since its Id is read for the comparison.
        /// </summary>
        public bool DoNotAllowDuplicateProductsForReturnsInSalesInvoiceMultiple()
        {
            bool boolWorkFlow = true;
            if (LoginUserOptions.DoNotAllowDuplicateProductInSales)
            {
                // Row numbers are 1-based and assigned in list order as the loop walks, so by the
                // time a repeat is visited its first occurrence already holds its number.
                int RNo = 0;
                foreach (HSPMedicinesReturnsNewBodyData data in _returnDataSource)
                {
                    RNo++;
                    data.RNo = RNo;
                    // Where keeps list order, so element 0 is always the earliest row with this
                    // product. Example: products A, B, A give rows 1, 2, 3; whether row 1 or row 3
                    // is being visited, the group is [row 1, row 3], row 1 is cleared and row 3
                    // gets the asterisk and a tooltip naming row 1.
                    var distinctList = _returnDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).ToList();
                    if (distinctList != null && distinctList.Count() > 1)
                    {
                        // A group of n rows is rewritten n times, each time with the same marks,
                        // so the end state depends only on list order.
                        for (int val = 0; val < distinctList.Count(); val++)
                        {
                            if (val == 0)
                            {
                                distinctList[val].ErrorLabel = string.Empty;
                                distinctList[val].ToolTip = string.Empty;
                            }
                            else
                            {
                                distinctList[val].ErrorLabel = "*";
                                distinctList[val].ToolTip = "This Product already given in rowNo " + distinctList[0].RNo.ToString();
                            }
                        }
                        // One repeat anywhere makes the whole check fail, yet the loop goes on so
                        // every row still gets its number and its marks.
                        boolWorkFlow = false;
                    }
                    else
                    {
                        // Clears marks left from an earlier run once a product is no longer
                        // repeated.
                        data.ErrorLabel = string.Empty;
                        data.ToolTip = string.Empty;
                    }
                }
            }
            return boolWorkFlow;
        }

        /// <summary>
        /// Same check as the returns version, applied to _damagedDataSource, with the same
        /// numbering, marking and result.
        /// </summary>
        public bool DoNotAllowDuplicateProductsForDamagesInSalesInvoiceMultiple()
        {
            bool boolWorkFlow = true;
            if (LoginUserOptions.DoNotAllowDuplicateProductInSales)
            {
                int RNo = 0;
                foreach (HSPMedicinesReturnsNewBodyData data in _damagedDataSource)
                {
                    RNo++;
                    data.RNo = RNo;
                    var distinctList = _damagedDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).ToList();
                    if (distinctList != null && distinctList.Count() > 1)
                    {
                        for (int val = 0; val < distinctList.Count(); val++)
                        {
                            if (val == 0)
                            {
                                distinctList[val].ErrorLabel = string.Empty;
                                distinctList[val].ToolTip = string.Empty;
                            }
                            else
                            {
                                distinctList[val].ErrorLabel = "*";
                                distinctList[val].ToolTip = "This Product already given in rowNo " + distinctList[0].RNo.ToString();
                            }
                        }
                        boolWorkFlow = false;
                    }
                    else
                    {
                        data.ErrorLabel = string.Empty;
                        data.ToolTip = string.Empty;
                    }
                }
            }
            return boolWorkFlow;
        }

        /// <summary>
        /// Applies quantity-block schemes from qtyBaseDiscSchemeData when the row passed in has a
        /// product Id above zero and is not marked FreeQtyGiven. The discount is written to every
        /// matching non-free row in _bodyDataSource, so the argument only selects which scheme
        /// items fire. Only units in full blocks of the scheme Qty earn a discount: a percentage of
        /// Rate when DiscPercentage is above zero, otherwise the fixed Discount per unit.
        /// </summary>
        public void ApplyQtyBaseDiscSchemes(HSPMedicinesReturnsNewBodyData data)
        {
            if (LoginUserOptions.EnableProductWiseSchemes && data != null)
            {
                // Any exception from parsing, conversion or a missing attribute value is swallowed
                // by the catch below, leaving Disc values set so far in place.
                try
                {
                    // An empty scheme string or a product Id of zero or less leaves every Disc
                    // untouched.
                    if (!string.IsNullOrEmpty(qtyBaseDiscSchemeData) && data.Product.Id > 0)
                    {
                        // Scheme elements are read two levels under the root; each one's children
                        // are its items, and may include a Branch element that limits the scheme
                        // to certain branches.
                        XElement schemeRootXele = XElement.Parse(qtyBaseDiscSchemeData);
                        foreach (XElement dataXele in schemeRootXele.Elements().Elements())
                        {
                            // SelectAll="1" skips the branch check for every item of this scheme
                            // element; any other value, or no attribute, leaves select false until
                            // an item passes the branch check.
                            int selectAll = 0;
                            bool select = false;
                            if (dataXele.Attribute("SelectAll") != null)
                                selectAll = Convert.ToInt32(dataXele.Attribute("SelectAll").Value);

                            if (selectAll == 1)
                                select = true;

                            int counter = 0;
                            foreach (XElement xele in dataXele.Elements())
                            {
                                // select is never reset within a scheme element, so once the
                                // Branch child passes, every later item is considered; when the
                                // scheme has a Branch child and SelectAll is not 1, items placed
                                // before that child are skipped.
                                if (!select)
                                    select = BranchValidationForSchemesAndOffers(dataXele, xele);

                                if (select)
                                {
                                    // DiscPercentage must be present even when only Discount is
                                    // used; an item without it is ignored.
                                    if (xele.Attribute("ProductId") != null && xele.Attribute("Qty") != null && xele.Attribute("DiscPercentage") != null)
                                    {
                                        if (data.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && ValidationForApplyDiscSchemes(xele, data))
                                        {
                                            // counter counts matching items within this scheme
                                            // element only and restarts at zero for the next
                                            // element.
                                            if (!data.FreeQtyGiven)
                                            {
                                                counter++;
                                                decimal availQty = 0;
                                                string barcode = string.Empty;
                                                bool isBarcodeWise = false;

                                                // availQty is the total Qty of all non-free body
                                                // rows of this product, narrowed to the item's
                                                // EANCode when the item is barcode-wise, so it spans
                                                // rows beyond the one passed in.
                                                availQty = GetAvailbleQtyForQtyBaseScheme(xele, out barcode, out isBarcodeWise);

                                                decimal givenQty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                                                decimal discPercentage = 0;
                                                decimal discount = 0;
                                                if (xele.Attribute("DiscPercentage") != null)
                                                {
                                                    decimal.TryParse(xele.Attribute("DiscPercentage").Value,out discPercentage);
                                                }
                                                if (xele.Attribute("Discount") != null)
                                                {
                                                    decimal.TryParse(xele.Attribute("Discount").Value, out discount);
                                                }

                                                int divQty = 0;
                                                // divQty is the number of full blocks, taken from
                                                // the integer part of the quotient's
                                                // invariant-culture text. Example: availQty 7 and
                                                // Qty 3 give 2.333…, so divQty is 2; 6 and 3 give
                                                // "2" with no dot. A Qty of zero throws on division,
                                                // and the catch ends the method.
                                                string[] array = (availQty / givenQty).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                                if (array != null)
                                                    int.TryParse(array[0], out divQty);

                                                int remainingQty = 0;
                                                // remainingQty becomes the largest whole quantity up
                                                // to availQty that is a multiple of Qty, that is the
                                                // units inside full blocks. Example: availQty 7, Qty
                                                // 3 gives 6; availQty 2, Qty 3 gives 0.
                                                // Convert.ToInt32 rounds a fractional availQty to
                                                // the nearest integer, halves to even.
                                                for (int i = Convert.ToInt32(availQty); i > 0; i--)
                                                {
                                                    if (i % givenQty == decimal.Zero)
                                                    {
                                                        remainingQty = i;
                                                        break;
                                                    }
                                                }

                                                // Rows matching the item are visited in list order,
                                                // skipping rows marked FreeQtyGiven; barcode-wise
                                                // items also need the row's LineInfo to equal the
                                                // EANCode, ignoring case.
                                                foreach (HSPMedicinesReturnsNewBodyData bodyData in _bodyDataSource)
                                                {
                                                    if (!bodyData.FreeQtyGiven && ((isBarcodeWise) ? bodyData.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))
                                                        && bodyData.LineInfo.ToLower().Equals(barcode.ToLower()) :
                                                        bodyData.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))))
                                                    {
                                                        if (discPercentage > decimal.Zero)
                                                        {
                                                            // A row holding less than the total means the
                                                            // product is split over several rows. Each such row
                                                            // draws its Qty from remainingQty in order and gets
                                                            // the percentage only while the draw stays within
                                                            // full blocks. Example: rows of 4 and 3 units with
                                                            // Qty 3 give remainingQty 6; the first row leaves 2
                                                            // and is discounted on 4 units, the second would
                                                            // leave -1 and gets zero.
                                                            if (bodyData.Qty < availQty)
                                                            {
                                                                remainingQty -= Convert.ToInt32(bodyData.Qty);
                                                                if (remainingQty >= 0)
                                                                    bodyData.Disc = Math.Round(bodyData.Qty * bodyData.Rate * discPercentage / 100, 2);
                                                                else
                                                                    bodyData.Disc = decimal.Zero;
                                                            }
                                                            else
                                                            {
                                                                // A single row holding the whole quantity is
                                                                // discounted on full blocks only. Example: 7 units,
                                                                // Qty 3, Rate 10, DiscPercentage 5 give 2 * 3 * 10 *
                                                                // 5 / 100 = 3.00. With no full block, Disc is
                                                                // cleared only for the first matching item; a later
                                                                // item in the same scheme element leaves Disc
                                                                // unchanged.
                                                                if (divQty > 0)
                                                                    bodyData.Disc = Math.Round(divQty * givenQty * bodyData.Rate * discPercentage / 100, 2);
                                                                else if (counter <= 1)
                                                                    bodyData.Disc = decimal.Zero;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // With no positive DiscPercentage, the fixed
                                                            // Discount is applied per unit, drawing on
                                                            // remainingQty as in the percentage branch. Example:
                                                            // rows of 4 and 3 units, Qty 3, Discount 2 give 8 on
                                                            // the first row and zero on the second.
                                                            if (bodyData.Qty < availQty)
                                                            {
                                                                remainingQty -= Convert.ToInt32(bodyData.Qty);
                                                                if (remainingQty >= 0)
                                                                    bodyData.Disc = bodyData.Qty * discount;
                                                                else
                                                                    bodyData.Disc = decimal.Zero;
                                                            }
                                                            else
                                                            {
                                                                // Here the amount is counted per unit in the full
                                                                // blocks. Example: 7 units, scheme Qty 3, Discount 4
                                                                // gives 2 * 3 * 4 = 24.
                                                                if (divQty > 0)
                                                                    bodyData.Disc = (divQty * givenQty * discount);
                                                                else if (counter <= 1)
                                                                    bodyData.Disc = decimal.Zero;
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
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns true for items that are not barcode-wise, meaning IsBarcodeWise is missing or
        /// not "1". Barcode-wise items pass only when their EANCode equals the row's LineInfo,
        /// ignoring case.
        /// </summary>
        private bool ValidationForApplyDiscSchemes(XElement xele, HSPMedicinesReturnsNewBodyData data)
        {
            // Validation for barcode wise
            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                string barcode = string.Empty;
                if (xele.Attribute("EANCode") != null)
                    barcode = xele.Attribute("EANCode").Value;

                if (barcode.ToLower().Equals(data.LineInfo.ToLower()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Decides whether an item switches on selection for its scheme element. A scheme element
        /// with no Branch child passes at once. Otherwise only a child named Branch can pass: it
        /// does when it has no children, or when any child's BranchId equals the header's Branch
        /// Id, with children lacking BranchId skipped. Every other item of such a scheme returns
        /// false.
        /// </summary>
        private bool BranchValidationForSchemesAndOffers(XElement dataXele, XElement xele)
        {
            bool match = false;
            if (dataXele.Element("Branch") != null)
            {
                if (xele.Name.ToString() == "Branch")
                {
                    if (xele != null && xele.HasElements)
                    {
                        foreach (XElement branch in xele.Elements())
                        {
                            if (branch.Attribute("BranchId") != null)
                            {
                                // Requires _headerData.Branch to be set, and the BranchId text
                                // must parse as a long, or the conversion throws to the caller.
                                if (_headerData.Branch.Id.Equals(Convert.ToInt64(branch.Attribute("BranchId").Value)))
                                {
                                    match = true;
                                    break;
                                }
                                else
                                    match = false;
                            }
                        }
                    }
                    else
                        match = true;
                }
            }
            else
                match = true;
            return match;
        }

        /// <summary>
        /// Sums Qty over non-free rows of _bodyDataSource with the item's ProductId, also matching
        /// EANCode to LineInfo ignoring case when the item is barcode-wise, and reports that
        /// barcode and flag through the out parameters so the caller can pick the same rows. The
        /// item must carry ProductId, which callers check first; with no matching rows the sum is
        /// zero.
        /// </summary>
        private decimal GetAvailbleQtyForQtyBaseScheme(XElement xele, out string barcode, out bool isBarcodeWise)
        {
            decimal availableQty = 0;
            // Out parameters get their defaults first, so a non-barcode item returns an empty
            // barcode and false.
            barcode = string.Empty;
            isBarcodeWise = false;
            long productId = 0;
            productId = Convert.ToInt64(xele.Attribute("ProductId").Value);

            // Validation for barcode wise
            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                string eanCode = string.Empty;
                if (xele.Attribute("EANCode") != null)
                    eanCode = xele.Attribute("EANCode").Value;

                availableQty = (_bodyDataSource.Where(x => x.Product.Id.Equals(productId)
                            && x.LineInfo.ToLower().Equals(eanCode.ToLower())
                            && x.FreeQtyGiven == false)).Sum(x => x.Qty);
                isBarcodeWise = true;
                barcode = eanCode;
            }
            else
            {
                availableQty = (_bodyDataSource.Where(x => x.Product.Id.Equals(productId)
                            && x.FreeQtyGiven == false)).Sum(x => x.Qty);
            }

            return availableQty;
        }

        /// <summary>
        /// Applies plain discount schemes from discSchemeData with the same item selection and
        /// matching as ApplyQtyBaseDiscSchemes, but the scheme Qty acts only as a threshold: once
        /// the product's total reaches it, the whole quantity is discounted rather than just full
        /// blocks. givenQty here is the Qty of the row passed in and is used when a second matching
        /// item in the same scheme element adds to an existing per-unit discount.
        /// </summary>
        public void ApplyDiscSchemes(HSPMedicinesReturnsNewBodyData data)
        {
            if (LoginUserOptions.EnableProductWiseSchemes && data != null)
            {
                // As in the quantity-block method, any exception is swallowed by the catch below
                // and Disc values already written stay.
                try
                {
                    if (!string.IsNullOrEmpty(discSchemeData) && data.Product.Id > 0)
                    {
                        XElement schemeRootXele = XElement.Parse(discSchemeData);
                        foreach (XElement dataXele in schemeRootXele.Elements().Elements())
                        {
                            int selectAll = 0;
                            bool select = false;
                            if (dataXele.Attribute("SelectAll") != null)
                                selectAll = Convert.ToInt32(dataXele.Attribute("SelectAll").Value);

                            if (selectAll == 1)
                                select = true;

                            int counter = 0;
                            foreach (XElement xele in dataXele.Elements())
                            {
                                if (!select)
                                    select = BranchValidationForSchemesAndOffers(dataXele, xele);

                                if (select)
                                {
                                    if (xele.Attribute("ProductId") != null && xele.Attribute("Qty") != null && xele.Attribute("DiscPercentage") != null)
                                    {
                                        if (data.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && ValidationForApplyDiscSchemes(xele, data))
                                        {
                                            if (!data.FreeQtyGiven)
                                            {
                                                counter++;
                                                decimal availQty = 0;
                                                string barcode = string.Empty;
                                                bool isBarcodeWise = false;
                                                availQty = GetAvailbleQtyForQtyBaseScheme(xele, out barcode, out isBarcodeWise);

                                                // givenQty starts as the edited row's Qty and may
                                                // drop by one per row in the per-unit branches
                                                // below; the lowered value lasts for the rest of
                                                // this item's row loop.
                                                decimal givenQty = data.Qty;
                                                decimal schemeQty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                                                decimal discPercentage = 0;
                                                decimal discount = 0;
                                                if (xele.Attribute("DiscPercentage") != null)
                                                {
                                                    decimal.TryParse(xele.Attribute("DiscPercentage").Value, out discPercentage);
                                                }
                                                if (xele.Attribute("Discount") != null)
                                                {
                                                    decimal.TryParse(xele.Attribute("Discount").Value, out discount);
                                                }
                                                int divQty = 0;
                                                int remainingQty = 0;
                                                // Below the threshold, divQty and remainingQty stay
                                                // zero, so split rows fall to a zero discount and a
                                                // single row is cleared only for the first matching
                                                // item. Example: availQty 2 with scheme Qty 3 leaves
                                                // both at zero.
                                                if (availQty >= schemeQty)
                                                {
                                                    string[] array = (availQty / schemeQty).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                                    if (array != null)
                                                        int.TryParse(array[0], out divQty);

                                                    // Unlike the quantity-block method, remainingQty is
                                                    // the whole available quantity, not rounded down to
                                                    // a multiple, so every unit of a split product can
                                                    // earn the discount. Example: rows of 4 and 3 with
                                                    // scheme Qty 3 give remainingQty 7, then 3, then 0,
                                                    // so both rows are discounted.
                                                    remainingQty = Convert.ToInt32(availQty);
                                                }

                                                foreach (HSPMedicinesReturnsNewBodyData bodyData in _bodyDataSource)
                                                {
                                                    if (!bodyData.FreeQtyGiven && ((isBarcodeWise) ? bodyData.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && bodyData.LineInfo.ToLower().Equals(barcode.ToLower()) : bodyData.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))))
                                                    {
                                                        if (discPercentage > decimal.Zero)
                                                        {
                                                            if (bodyData.Qty < availQty)
                                                            {
                                                                remainingQty -= Convert.ToInt32(bodyData.Qty);
                                                                if (remainingQty >= 0)
                                                                    bodyData.Disc = Math.Round(bodyData.Qty * bodyData.Rate * discPercentage / 100, 2);
                                                                else
                                                                    bodyData.Disc = decimal.Zero;
                                                            }
                                                            else
                                                            {
                                                                // A single row holding all units gets the percentage
                                                                // on the whole availQty. Example: 7 units, scheme
                                                                // Qty 3, Rate 10, DiscPercentage 5 give 7 * 10 * 5 /
                                                                // 100 = 3.50, where the quantity-block method gives
                                                                // 3.00.
                                                                if (divQty > 0)
                                                                {
                                                                    bodyData.Disc = Math.Round(availQty * bodyData.Rate * discPercentage / 100, 2);
                                                                }
                                                                else if (counter <= 1)
                                                                    bodyData.Disc = decimal.Zero;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Per-unit branch for split rows: each row draws its
                                                            // Qty from remainingQty and, while the draw stays
                                                            // non-negative, gets Qty times Discount.
                                                            if (bodyData.Qty < availQty)
                                                            {
                                                                remainingQty -= Convert.ToInt32(bodyData.Qty);
                                                                if (remainingQty >= 0)
                                                                {
                                                                    // Only for a second or later matching item in this
                                                                    // scheme element, and only when the edited row's
                                                                    // quantity is not a whole number of scheme blocks,
                                                                    // the row's existing Disc divided by givenQty is
                                                                    // kept on top of the new per-unit amount. Example:
                                                                    // existing Disc 10, givenQty 5, scheme Qty 3, row
                                                                    // Qty 5, Discount 4 give 2 + 20 = 22, and givenQty
                                                                    // drops to 4 for the next row.
                                                                    if (givenQty % schemeQty != decimal.Zero && counter > 1)
                                                                    {
                                                                        decimal @add = (bodyData.Disc / givenQty);
                                                                        if (@add > decimal.Zero)
                                                                            givenQty = givenQty - 1;

                                                                        bodyData.Disc = @add + (bodyData.Qty * discount);
                                                                    }
                                                                    else
                                                                    {
                                                                        bodyData.Disc = (bodyData.Qty * discount);
                                                                    }
                                                                }
                                                                else
                                                                    bodyData.Disc = decimal.Zero;
                                                            }
                                                            else
                                                            {
                                                                // A single row holding all units gets Discount on
                                                                // the whole availQty once a full block exists, with
                                                                // the same carry-over rule for a second matching
                                                                // item; with no full block, Disc is cleared only for
                                                                // the first matching item.
                                                                if (divQty > 0)
                                                                {
                                                                    if (givenQty % schemeQty != decimal.Zero && counter > 1)
                                                                    {
                                                                        decimal @add = (bodyData.Disc / givenQty);
                                                                        if (@add > decimal.Zero)
                                                                            givenQty = givenQty - 1;

                                                                        bodyData.Disc = @add + (availQty * discount);
                                                                    }
                                                                    else
                                                                    {
                                                                        bodyData.Disc = (availQty * discount);
                                                                    }
                                                                }
                                                                else if (counter <= 1)
                                                                    bodyData.Disc = decimal.Zero;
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
                catch
                {
                }
            }
        }

        /// <summary>
        /// Applies combo schemes from comboSchemeDataNew when the edited row's product, and barcode
        /// for barcode-wise items, appears in a combo. For each combo found, it checks that every
        /// product in the combo meets the combo's Qty, counts how many complete sets the rows make
        /// up, and adds each product's per-unit Discount for the units in those sets to the
        /// matching body rows, within each row's Gross. When a combo is not complete, items of the
        /// collected combos are passed to RemoveDiscWhileCSFailed.
        /// </summary>
        public void ApplyComboSchemes(HSPMedicinesReturnsNewBodyData bodyData)
        {
            // Any exception from parsing, conversion or the helpers is swallowed by the catch
            // below, leaving Disc values set so far in place.
            try
            {
                if (LoginUserOptions.EnableProductWiseSchemes && bodyData != null)
                {
                    // Nothing happens when the scheme text is empty or _bodyDataSource has no
                    // rows.
                    if (!string.IsNullOrEmpty(comboSchemeDataNew) && _bodyDataSource.Count() > 0)
                    {
                        XElement schemeRootXele = XElement.Parse(comboSchemeDataNew);
                        // condition is shared across combos but is set again by each combo's first
                        // item carrying ProductId and Qty; a combo with no such item always goes
                        // to the failure branch because its avail stays empty.
                        bool condition = false;
                        // A combo element is added once per matching item, so a combo listing the
                        // edited product twice appears twice and is evaluated twice.
                        List<XElement> comboData = new List<XElement>();
                        foreach (XElement dataXeles in schemeRootXele.Elements())
                        {
                            foreach (XElement dataXele in dataXeles.Elements())
                            {
                                int selectAll = 0;
                                bool select = false;
                                if (dataXele.Attribute("SelectAll") != null)
                                    selectAll = Convert.ToInt32(dataXele.Attribute("SelectAll").Value);

                                if (selectAll == 1)
                                    select = true;

                                foreach (XElement xele in dataXele.Elements())
                                {
                                    // Once one child element passes the branch check, select stays
                                    // true for every later sibling. Items are collected only once
                                    // the branch check has passed.
                                    if (!select)
                                        select = BranchValidationForSchemesAndOffers(dataXele, xele);

                                    // Combo items need Discount as well as ProductId and Qty to be
                                    // matched against the edited row; the availability check below
                                    // needs only ProductId and Qty.
                                    if (select && xele.Attribute("ProductId") != null && xele.Attribute("Qty") != null && xele.Attribute("Discount") != null)
                                    {
                                        if (bodyData.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && ValidationForApplyDiscSchemes(xele, bodyData))
                                        {
                                            comboData.Add(dataXele);
                                        }
                                    }
                                }
                            }
                        }
                        if (comboData != null && comboData.Count > 0)
                        {
                            foreach (XElement dataXele in comboData)
                            {
                                // avail maps each combo product to the quantity reported by
                                // GetAvailbleQtyForComboSchemes; a product listed twice in one
                                // combo makes Add throw, and the outer catch ends the method.
                                Dictionary<long, decimal> avail = new Dictionary<long, decimal>();
                                foreach (XElement xele in dataXele.Elements())
                                {
                                    if (xele.Attribute("ProductId") != null && xele.Attribute("Qty") != null)
                                    {
                                        int count = 0;
                                        decimal availQty = GetAvailbleQtyForComboSchemes(xele, out count);
                                        // One item short of its combo Qty, or with a count of zero
                                        // or less, marks the whole combo as failed and stops
                                        // checking its remaining items.
                                        if (count <= 0 || availQty < Convert.ToDecimal(xele.Attribute("Qty").Value))
                                        {
                                            condition = false;
                                            break;
                                        }
                                        else
                                        {
                                            condition = true;
                                            avail.Add(Convert.ToInt64(xele.Attribute("ProductId").Value), availQty);
                                        }

                                    }
                                }

                                if (condition && avail != null && avail.Count > 0)
                                {
                                    Dictionary<long, decimal> filter = new Dictionary<long, decimal>();
                                    // Repeatedly takes one combo's worth of each product out of
                                    // the available quantities and adds it to filter. It stops
                                    // once any product cannot cover a full combo, so filter ends
                                    // up holding the quantity committed to complete combos for
                                    // each product. The loop goes over the items of the current
                                    // combo only.
                                    while (!avail.Values.Contains(decimal.Zero) && dataXele.Elements().Where(e => e.Attribute("ProductId") != null && e.Attribute("Qty") != null).All(e => avail[Convert.ToInt64(e.Attribute("ProductId").Value)] >= Convert.ToDecimal(e.Attribute("Qty").Value)))
                                    {
                                        // Example: a combo of product A with Qty 2 and B with Qty
                                        // 1, with 5 of A and 3 of B available, passes twice (A 5
                                        // to 3 to 1, B 3 to 2 to 1) and stops when A has 1 left,
                                        // leaving filter at A 4 and B 2.
                                        foreach (XElement xele in dataXele.Elements())
                                        {
                                            if (xele.Attribute("ProductId") != null && xele.Attribute("Qty") != null)
                                            {
                                                if (avail.Keys.Contains(Convert.ToInt64(xele.Attribute("ProductId").Value)))
                                                {
                                                    decimal v = avail.Where(x => x.Key.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)))
                                                                .Sum(x => x.Value);
                                                    v -= Convert.ToDecimal(xele.Attribute("Qty").Value);
                                                    if (v < decimal.Zero)
                                                    {
                                                        v = decimal.Zero;
                                                        avail.Remove(Convert.ToInt64(xele.Attribute("ProductId").Value));
                                                        avail.Add(Convert.ToInt64(xele.Attribute("ProductId").Value), v);
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        avail.Remove(Convert.ToInt64(xele.Attribute("ProductId").Value));
                                                        avail.Add(Convert.ToInt64(xele.Attribute("ProductId").Value), v);
                                                    }
                                                }
                                                if (filter.Keys.Contains(Convert.ToInt64(xele.Attribute("ProductId").Value)))
                                                {
                                                    decimal v = filter.Where(x => x.Key.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)))
                                                                .Sum(x => x.Value);
                                                    v += Convert.ToDecimal(xele.Attribute("Qty").Value);
                                                    filter.Remove(Convert.ToInt64(xele.Attribute("ProductId").Value));
                                                    filter.Add(Convert.ToInt64(xele.Attribute("ProductId").Value), v);
                                                }
                                                else
                                                    filter.Add(Convert.ToInt64(xele.Attribute("ProductId").Value),
                                                        Convert.ToDecimal(xele.Attribute("Qty").Value));
                                            }
                                        }
                                    }
                                    // A filter summing to zero means no complete set was counted,
                                    // and every row is left unchanged.
                                    if (filter.Sum(x => x.Value) != decimal.Zero)
                                    {
                                        foreach (HSPMedicinesReturnsNewBodyData data in _bodyDataSource)
                                        {
                                            // dataQty is the units of this row's product inside
                                            // complete sets, or zero for products outside the
                                            // combo; each row of that product is capped on its own
                                            // at this figure rather than sharing it with other
                                            // rows.
                                            decimal dataQty = filter.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value);
                                            decimal dataDisc = 0;
                                            // The Discount comes from the first item with this
                                            // ProductId across all collected combos, not just the
                                            // current one; the match compares the attribute text
                                            // with the Id's decimal string, so text with leading
                                            // zeros or spaces does not match.
                                            foreach (XElement xele in comboData.Elements())
                                            {
                                                if (xele.Attribute("ProductId") != null && xele.Attribute("Discount") != null)
                                                {
                                                    if (xele.Attribute("ProductId").Value.Equals(data.Product.Id.ToString()))
                                                    {
                                                        dataDisc = Convert.ToDecimal(xele.Attribute("Discount").Value);
                                                        break;
                                                    }
                                                }
                                            }
                                            // A row takes part only with positive dataQty and
                                            // Discount and with ApplyComboSchemes set.
                                            if (dataQty > decimal.Zero && dataDisc > decimal.Zero && data.ApplyComboSchemes)
                                            {
                                                // On first application the combo amount is added to
                                                // whatever Disc earlier schemes set and the row is
                                                // flagged; if the sum would exceed Gross, nothing is
                                                // added and the flag stays unset. Example: Disc 5,
                                                // Qty 3, dataQty 4, Discount 1.5, Gross 30 give 5 +
                                                // 3 * 1.5 = 9.50.
                                                if (!data.IsComboSchemeApplied)
                                                {
                                                    if (data.Qty < dataQty)
                                                    {
                                                        if (data.Disc + (data.Qty * dataDisc) <= data.Gross)
                                                        {
                                                            data.Disc = data.Disc + (data.Qty * dataDisc);
                                                            data.IsComboSchemeApplied = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (data.Disc + (dataQty * dataDisc) <= data.Gross)
                                                        {
                                                            data.Disc = data.Disc + (dataQty * dataDisc);
                                                            data.IsComboSchemeApplied = true;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Once flagged, a later run replaces Disc with the
                                                    // combo amount alone rather than adding again, so
                                                    // repeating the method does not stack it; the
                                                    // replacement is skipped if it would exceed Gross.
                                                    if (data.Qty < dataQty)
                                                    {
                                                        if ((data.Qty * dataDisc) <= data.Gross)
                                                        {
                                                            data.Disc = (data.Qty * dataDisc);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((dataQty * dataDisc) <= data.Gross)
                                                        {
                                                            data.Disc = (dataQty * dataDisc);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Runs inside the per-combo loop, so one incomplete combo
                                    // sends the items of every collected combo to
                                    // RemoveDiscWhileCSFailed, including combos already applied
                                    // earlier in this loop.
                                    foreach (XElement comboXele in comboData)
                                    {
                                        foreach (XElement xele in comboXele.Elements())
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
            catch
            {
            }
        }
    }
}
