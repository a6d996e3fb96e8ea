/*
 * Runs sales invoice checks over the invoice's item rows: a stock check, duplicate-product marking
 * for the sale, return and damage lists, and three discount schemes read from XML strings held in
 * fields. A LoginUserOptions flag switches each one on; when it is off, the method returns an
 * empty list or true, or changes nothing. The scheme methods take the row just edited and find the
 * scheme entries that match it. They then rewrite Disc on other item rows too, not only that row.
 * ApplyComboSchemes adds to a row's existing Disc the first time it reaches the row, so a later
 * call to either of the other scheme methods can replace that amount.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using TalleTor.Constants;

namespace PrivoLia.TransactionsModel
{
    public partial class SalesInvoicesViewModel
    {
        /// <summary>
        /// To check the negative stock query based on the option settings
        /// </summary>
        /// <returns></returns>
        public List<NegativeBalancesData> DoNotAllowNegativeBalanceandResQtyStockValidation()
        {
            // Collects one entry per short row. The list stays empty when both options are off or
            // the header's CRS value is not 1.
            var negDataSource = new List<NegativeBalancesData>();
            // Either flag turns the check on. The method reports shortages in the same way
            // whichever flag is set.
            if (LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock)
            {
                // Rows are checked only when CRS equals 1; any other value returns the empty list
                // without reading stock.
                if (_headerData.CRS == 1)
                {
                    // The counter is the row's 1-based position, used below to tell the final row
                    // apart.
                    int count = 0;
                    foreach (SalesInvoicesBodyData Item in this._bodyDataSource)
                    {
                        count++;
                        // Because count reaches _bodyDataSource.Count only on the final row, the
                        // last row of the list is never checked and keeps its old Balance and
                        // ResQty.
                        if (count < _bodyDataSource.Count)
                        {
                            // The stock figures are looked up for the header's branch, location
                            // and storage bin and then stored on the row. The row therefore
                            // carries refreshed Balance and ResQty after this call, whether or not
                            // it ends up flagged.
                            Item.Balance = Item.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, Item.Product);
                            Item.ResQty = Item.GetResQtyByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, Item.Product);

                            // Free stock is Balance minus ResQty. For example, Balance 10, ResQty
                            // 4 and Qty 7 gives 6, which is below 7, so the row is flagged. With
                            // Balance 10, ResQty 4 and Qty 6 it passes. Non-inventory rows are
                            // never flagged.
                            if (!Item.IsNonInventory && (Item.Balance - Item.ResQty < 0 || (Item.Balance - Item.ResQty < Item.Qty)))
                            {
                                // Each entry carries only the product's name and description, not
                                // the quantities. A product on two short rows appears twice.
                                var negData = new NegativeBalancesData();
                                negData.Product = Item.Product.Name;
                                negData.Description = Item.Product.Description;
                                negDataSource.Add(negData);
                            }
                        }
                    }
                }
            }
            return negDataSource;
        }

        /// <summary>
        /// To check duplicate entry validation
        /// </summary>
        /// <returns></returns>
        public bool DoNotAllowDuplicateProductsInSales()
        {
            // Stays true unless at least one product occurs on more than one row.
            bool isValid = true;
            if (LoginUserOptions.DoNotAllowDuplicateProductInSales)
            {
                // Row numbers restart at 1 on every call and follow list order, so RNo always
                // matches the row's current position after this runs.
                int rowNo = 0;
                foreach (SalesInvoicesBodyData Item in _bodyDataSource)
                {
                    rowNo += 1;
                    Item.RNo = rowNo;
                    // The matches come back in list order and always include the current row
                    // itself, so a unique product gives a count of exactly 1.
                    var data = _bodyDataSource.Where(x => x.Product.Id.Equals(Item.Product.Id)).ToList();

                    if (data != null && data.Count() > 1)
                    {
                        for (int i = 0; i < data.Count(); i++)
                        {
                            // The first occurrence is left clean and the later ones are marked.
                            // data[0] sits at or before the current row in the list, so its RNo
                            // has already been set in this pass.
                            if (i == 0)
                            {
                                data[i].ErrorLabel = string.Empty;
                                data[i].ToolTip = string.Empty;
                            }
                            else
                            {
                                data[i].ErrorLabel = "*";
                                // For products A, B, A the rows get RNo 1, 2, 3, and row 3 is
                                // marked "*" with a tooltip pointing to row 1. Later iterations
                                // rewrite the same marks again, so the result does not depend on
                                // which duplicate is reached first.
                                data[i].ToolTip = "This Product already given in rowNo " + data[0].RNo;
                            }
                        }
                        // Once any duplicate is found the result stays false. The loop still runs
                        // to the end so every row gets its mark or its clearing.
                        isValid = false;
                    }
                    else
                    {
                        // Clearing unique rows removes marks left by an earlier call after the
                        // user has changed a duplicated product.
                        Item.ErrorLabel = string.Empty;
                        Item.ToolTip = string.Empty;
                    }
                }
                return isValid;
            }
            else
                return isValid;
        }

        /// <summary>
        /// Applies the same duplicate marking as the sales check to the return rows, under the same
        /// DoNotAllowDuplicateProductInSales option.
        /// </summary>
        public bool DoNotAllowDuplicateProductsForReturnsInSalesInvoiceMultiple()
        {
            bool isValid = true;
            if (LoginUserOptions.DoNotAllowDuplicateProductInSales)
            {
                // Return rows are numbered on their own from 1, so the row numbers in these
                // tooltips count positions within the return list only.
                int rowNo = 0;
                foreach (SalesInvoicesBodyData Item in _returnDataSource)
                {
                    rowNo += 1;
                    Item.RNo = rowNo;
                    // Matching is by product Id only within the return list. The same product on a
                    // sale row or a damage row does not count as a duplicate here.
                    var data = _returnDataSource.Where(x => x.Product.Id.Equals(Item.Product.Id)).ToList();

                    if (data != null && data.Count() > 1)
                    {
                        for (int i = 0; i < data.Count(); i++)
                        {
                            if (i == 0)
                            {
                                data[i].ErrorLabel = string.Empty;
                                data[i].ToolTip = string.Empty;
                            }
                            else
                            {
                                data[i].ErrorLabel = "*";
                                data[i].ToolTip = "This Product already given in rowNo " + data[0].RNo;
                            }
                        }
                        // Any product appearing twice among the return rows makes the result
                        // false.
                        isValid = false;
                    }
                    else
                    {
                        Item.ErrorLabel = string.Empty;
                        Item.ToolTip = string.Empty;
                    }
                }
                return isValid;
            }
            else
                return isValid;
        }

        /// <summary>
        /// Applies the same duplicate marking to the damaged rows, with their own numbering from 1
        /// and the same option flag as the other two checks.
        /// </summary>
        public bool DoNotAllowDuplicateProductsForDamagesInSalesInvoiceMultiple()
        {
            bool isValid = true;
            if (LoginUserOptions.DoNotAllowDuplicateProductInSales)
            {
                int rowNo = 0;
                foreach (SalesInvoicesBodyData Item in _damagedDataSource)
                {
                    rowNo += 1;
                    Item.RNo = rowNo;
                    // Only rows in _damagedDataSource are compared, so a product may still appear
                    // once in each of the three lists without being marked.
                    var data = _damagedDataSource.Where(x => x.Product.Id.Equals(Item.Product.Id)).ToList();

                    if (data != null && data.Count() > 1)
                    {
                        for (int i = 0; i < data.Count(); i++)
                        {
                            if (i == 0)
                            {
                                data[i].ErrorLabel = string.Empty;
                                data[i].ToolTip = string.Empty;
                            }
                            else
                            {
                                data[i].ErrorLabel = "*";
                                data[i].ToolTip = "This Product already given in rowNo " + data[0].RNo;
                            }
                        }
                        // Any product repeated among the damaged rows makes the result false.
                        isValid = false;
                    }
                    else
                    {
                        Item.ErrorLabel = string.Empty;
                        Item.ToolTip = string.Empty;
                    }
                }
                return isValid;
            }
            else
                return isValid;
        }

        /// <summary>
        /// Apply the Qty Base Disc Schemes
        /// </summary>
        /// <param name="data"></param>
        public void ApplyQtyBaseDiscSchemes(SalesInvoicesBodyData data)
        {
            // Scheme discounts are applied only when product-wise schemes are enabled. Otherwise
            // no row's Disc is touched.
            if (LoginUserOptions.EnableProductWiseSchemes)
            {
                if (data != null)
                {
                    try
                    {
                        // With no scheme XML loaded, nothing is parsed and no Disc changes.
                        if (!string.IsNullOrEmpty(qtyBaseDiscSchemeData))
                        {
                            // A row with no product chosen (Id 0 or below) is skipped before any
                            // parsing.
                            if (data.Product.Id > 0)
                            {
                                // The scheme elements are the grandchildren of the root. Each
                                // scheme's children are product entries, plus an optional Branch
                                // element that BranchValidationForSchemesAndOffers reads.
                                var dataxele = XElement.Parse(qtyBaseDiscSchemeData);
                                foreach (XElement ele in dataxele.Elements().Elements())
                                {
                                    // A SelectAll value of 1 lets every entry of this scheme
                                    // through without a branch check. A missing attribute counts
                                    // as 0.
                                    int selectAll = 0;
                                    bool allowAll = false;

                                    if (ele.Attribute("SelectAll") != null)
                                        selectAll = Convert.ToInt32(ele.Attribute("SelectAll").Value);
                                    if (selectAll == 1)
                                        allowAll = true;

                                    // Counts the entries in this scheme that match the passed row.
                                    // A value above 1 stops the zeroing branches from clearing a
                                    // Disc that an earlier entry set.
                                    int cnt = 0;
                                    foreach (XElement xele in ele.Elements())
                                    {
                                        // Once allowAll turns true it stays true for the remaining
                                        // siblings. When the scheme has a Branch element, entries
                                        // listed before it in the XML are skipped, because the
                                        // check passes only when the Branch element itself is
                                        // visited.
                                        if (!allowAll)
                                            allowAll = BranchValidationForSchemesAndOffers(ele, xele);

                                        if (allowAll)
                                        {
                                            // DiscPercentage must be present even for a flat
                                            // per-unit scheme. An entry without it is ignored.
                                            if (xele.Attribute("ProductId") != null && xele.Attribute("Qty") != null && xele.Attribute("DiscPercentage") != null)
                                            {
                                                if (data.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)))
                                                {
                                                    // A barcode-wise entry applies only when the passed
                                                    // row's LineInfo equals its EANCode.
                                                    if (ValidationForApplyDiscSchemes(xele, data))
                                                    {
                                                        // Rows holding a free quantity are left out, both as
                                                        // the trigger here and in the sums and rewrites
                                                        // below.
                                                        if (!data.FreeQtyGiven)
                                                        {
                                                            cnt = cnt + 1;
                                                            bool isBarcodeWise = false;
                                                            string barcode = string.Empty;
                                                            // Sums the quantity of every non-free row of this
                                                            // product, narrowed to the entry's barcode when the
                                                            // entry is barcode-wise. The out values tell the
                                                            // loop below which rows to rewrite.
                                                            decimal Availbleqty = GetAvailbleQtyForQtyBaseScheme(xele, out barcode, out isBarcodeWise);
                                                            // The scheme's Qty is the bundle size. A value of 0
                                                            // makes the division just below throw, and the empty
                                                            // catch then ends the method.
                                                            decimal getQty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                                                            decimal getPercentage = 0, disc = 0;
                                                            // A value that does not parse leaves the rate at 0,
                                                            // which sends the rows to the flat per-unit branch.
                                                            if (xele.Attribute("DiscPercentage") != null)
                                                            {
                                                                decimal.TryParse(xele.Attribute("DiscPercentage").Value, out getPercentage);
                                                            }
                                                            // With no Discount attribute the per-unit amount
                                                            // stays 0, so the flat branch writes Disc 0.
                                                            if (xele.Attribute("Discount") != null)
                                                            {
                                                                decimal.TryParse(xele.Attribute("Discount").Value, out disc);
                                                            }

                                                            int cre = 0;
                                                            // The whole number of bundles is the integer part of
                                                            // the quotient, taken from the text before the
                                                            // decimal point. For example, 7 / 3 = 2.333… gives
                                                            // cre 2, and 6 / 3 gives 2.
                                                            var check = (Availbleqty / getQty).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                                            if (check != null)
                                                                int.TryParse(check[0], out cre);

                                                            int val = 0;
                                                            // Searches downward for the largest whole quantity
                                                            // that is a multiple of the bundle size. With
                                                            // Availbleqty 7 and Qty 3, val is 6. The search
                                                            // starts from the total rounded to an integer, and
                                                            // val stays 0 when no multiple is found.
                                                            for (int i = Convert.ToInt32(Availbleqty); i > 0; i--)
                                                            {
                                                                if ((i % getQty) == 0)
                                                                {
                                                                    val = i;
                                                                    break;
                                                                }
                                                            }

                                                            // Every row of the product without a free quantity
                                                            // is rewritten here, not only the row passed in.
                                                            // Rows are taken in list order, and val is drawn
                                                            // down by each row's quantity.
                                                            foreach (SalesInvoicesBodyData Item in _bodyDataSource)
                                                            {
                                                                if (!Item.FreeQtyGiven && (isBarcodeWise ? Item.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && Item.LineInfo.ToLower().Equals(barcode.ToLower()) : Item.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))))
                                                                {
                                                                    // A positive percentage uses the percent-of-value
                                                                    // formulas. Otherwise the Discount attribute is
                                                                    // taken as a per-unit amount.
                                                                    if (getPercentage > 0)
                                                                    {
                                                                        // A row smaller than the product total shares the
                                                                        // total with other rows. A row holding the whole
                                                                        // total goes to the bundle-based branch below.
                                                                        if (Item.Qty < Availbleqty)
                                                                        {
                                                                            // Rows draw down val in turn until it runs out. For
                                                                            // example, with rows of 4 and 3 at rate 10, Qty 3
                                                                            // and 5 %: val 6 becomes 2, so the first row gets
                                                                            // 2.00. It then becomes -1, so the second row gets
                                                                            // 0.
                                                                            val = val - Convert.ToInt32(Item.Qty);
                                                                            if (!(val < 0))
                                                                                Item.Disc = Math.Round(((Item.Qty * Item.Rate) * getPercentage) / 100, 2);
                                                                            else
                                                                                Item.Disc = 0;
                                                                        }
                                                                        else
                                                                        {
                                                                            // A single row of 7 at rate 10 with Qty 3 and 5 %
                                                                            // has cre 2, so Disc = 2 × 3 × 10 × 5 / 100 = 3.00.
                                                                            // Only complete bundles are discounted.
                                                                            if (cre > 0)
                                                                                Item.Disc = Math.Round(((((cre * getQty) * Item.Rate) * getPercentage) / 100), 2);
                                                                            else
                                                                            {
                                                                                // Below one full bundle, Disc is cleared only for
                                                                                // the first matching entry. A later entry leaves the
                                                                                // value already on the row.
                                                                                if (cnt <= 1)
                                                                                    Item.Disc = 0;
                                                                            }
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // Same split as the percentage branch, but each unit
                                                                        // earns the flat Discount instead of a share of
                                                                        // value.
                                                                        if (Item.Qty < Availbleqty)
                                                                        {
                                                                            val = val - Convert.ToInt32(Item.Qty);
                                                                            if (!(val < 0))
                                                                                Item.Disc = (Item.Qty * disc);
                                                                            else
                                                                                Item.Disc = 0;
                                                                        }
                                                                        else
                                                                        {
                                                                            // A single row of 7 with Qty 3 and Discount 1.5 gets
                                                                            // 2 × 3 × 1.5 = 4.5, so the seventh unit earns
                                                                            // nothing.
                                                                            if (cre > 0)
                                                                                Item.Disc = cre * getQty * disc;
                                                                            else
                                                                            {
                                                                                if (cnt <= 1)
                                                                                    Item.Disc = 0;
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
                    }
                    catch
                    { }
                }
            }
        }

        /// <summary>
        /// Decides whether a scheme entry applies to a given row by barcode. Entries that are not
        /// barcode-wise match any row.
        /// </summary>
        private bool ValidationForApplyDiscSchemes(XElement xele, SalesInvoicesBodyData data)
        {
            // Only the exact text "1" makes an entry barcode-wise.
            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                string eanCode = string.Empty;
                if (xele.Attribute("EANCode") != null)
                    eanCode = xele.Attribute("EANCode").Value;

                // The comparison ignores case. A missing EANCode attribute is compared as an empty
                // string.
                if (eanCode.ToLower().Equals(data.LineInfo.ToLower()))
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
        /// Decides whether a scheme may be applied at the header's branch. dataXele is the scheme
        /// element and xele is the child currently being visited.
        /// </summary>
        private bool BranchValidationForSchemesAndOffers(XElement dataXele, XElement xele)
        {
            bool isBranchMatched = false;
            // A scheme with no Branch child applies at every branch, so the result is true for any
            // child.
            if (dataXele.Element("Branch") != null)
            {
                // When a Branch child exists, only that element can return true. Every other
                // sibling returns false, which is why callers hold the result in allowAll once it
                // turns true.
                if (xele.Name.ToString() == "Branch")
                {
                    // A Branch element with no child elements counts as open to all branches.
                    if (xele != null && xele.HasElements)
                    {
                        foreach (System.Xml.Linq.XElement eleval in xele.Elements())
                        {
                            if (eleval.Attribute("BranchId") != null)
                            {
                                // The header's branch must equal the BranchId of at least one
                                // child. The loop stops at the first match, and child elements
                                // without BranchId are passed over.
                                if (_headerData.Branch.Id.Equals(Convert.ToInt64(eleval.Attribute("BranchId").Value)))
                                {
                                    isBranchMatched = true;
                                    break;
                                }
                                else
                                    isBranchMatched = false;
                            }
                        }
                    }
                    else
                        isBranchMatched = true;
                }
            }
            else
                isBranchMatched = true;
            // A Branch element whose children all carry other branch ids yields false, so the
            // scheme's entries are not applied.
            return isBranchMatched;
        }

        /// <summary>
        /// To get the available qty for qty base disc scheme
        /// </summary>
        /// <param name="xele"></param>
        /// <param name="barcode"></param>
        /// <param name="isBarcodeWise"></param>
        /// <returns></returns>
        private decimal GetAvailbleQtyForQtyBaseScheme(XElement xele, out string barcode, out bool isBarcodeWise)
        {
            // Returns the quantity the scheme can count on for one entry. The out values tell the
            // caller whether rows must also match a barcode, and which one.
            decimal getAvailbleQty = 0;
            barcode = string.Empty;
            isBarcodeWise = false;
            long productId = 0;
            // The entry must carry ProductId. Both callers check for it before calling.
            productId = Convert.ToInt64(xele.Attribute("ProductId").Value);
            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                string eanCode = string.Empty;
                if (xele.Attribute("EANCode") != null)
                    eanCode = xele.Attribute("EANCode").Value;
                // For a barcode-wise entry, only non-free rows of the product whose LineInfo
                // equals the EANCode are summed, ignoring case.
                getAvailbleQty = _bodyDataSource.Where(x => x.Product.Id.Equals(productId) && x.LineInfo.ToLower().Equals(eanCode.ToLower()) && !x.FreeQtyGiven).Sum(x => x.Qty);
                isBarcodeWise = true;
                barcode = eanCode;
            }
            else
            {
                // Otherwise every non-free row of the product counts, whatever its barcode. No
                // matching rows gives a sum of 0.
                getAvailbleQty = _bodyDataSource.Where(x => x.Product.Id.Equals(productId) && !x.FreeQtyGiven).Sum(x => x.Qty);
            }
            return getAvailbleQty;
        }

        /// <summary>
        /// Apply Disc Schemes
        /// </summary>
        /// <param name="data"></param>
        public void ApplyDiscSchemes(SalesInvoicesBodyData data)
        {
            // Same gating and scheme walk as ApplyQtyBaseDiscSchemes, but the entries come from
            // discSchemeData and the scheme Qty acts as a threshold rather than a bundle size.
            if (LoginUserOptions.EnableProductWiseSchemes)
            {
                if (data != null)
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(discSchemeData))
                        {
                            if (data.Product.Id > 0)
                            {
                                // The same XML shape is expected: scheme elements as grandchildren
                                // of the root, and their children as entries plus an optional
                                // Branch element.
                                var dataxele = XElement.Parse(discSchemeData);
                                foreach (XElement ele in dataxele.Elements().Elements())
                                {
                                    int selectAll = 0;
                                    bool allowAll = false;

                                    if (ele.Attribute("SelectAll") != null)
                                        selectAll = Convert.ToInt32(ele.Attribute("SelectAll").Value);
                                    if (selectAll == 1)
                                        allowAll = true;

                                    int cnt = 0;
                                    foreach (XElement xele in ele.Elements())
                                    {
                                        // As in the quantity-based walk, entries placed before a
                                        // scheme's Branch element are skipped.
                                        if (!allowAll)
                                            allowAll = BranchValidationForSchemesAndOffers(ele, xele);

                                        if (allowAll)
                                        {
                                            if (xele.Attribute("ProductId") != null && xele.Attribute("Qty") != null && xele.Attribute("DiscPercentage") != null)
                                            {
                                                if (data.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)))
                                                {
                                                    if (ValidationForApplyDiscSchemes(xele, data))
                                                    {
                                                        if (!data.FreeQtyGiven)
                                                        {
                                                            // Counts the entries of this scheme that match the
                                                            // passed row. The flat branches below treat a second
                                                            // match differently.
                                                            cnt = cnt + 1;
                                                            bool isBarcodeWise = false;
                                                            string barcode = string.Empty;
                                                            decimal Availbleqty = GetAvailbleQtyForQtyBaseScheme(xele, out barcode, out isBarcodeWise);
                                                            // A working copy of the passed row's quantity. The
                                                            // flat branches can decrease it for later rows.
                                                            decimal getQty = data.Qty;
                                                            // The scheme Qty is the minimum total the product
                                                            // must reach before any row is discounted.
                                                            decimal Presenetqty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                                                            decimal getPercentage = 0, disc = 0;
                                                            if (xele.Attribute("DiscPercentage") != null)
                                                            {
                                                                decimal.TryParse(xele.Attribute("DiscPercentage").Value, out getPercentage);
                                                            }
                                                            if (xele.Attribute("Discount") != null)
                                                            {
                                                                decimal.TryParse(xele.Attribute("Discount").Value, out disc);
                                                            }
                                                            int cre = 0;
                                                            int val = 0;
                                                                // Below the threshold, cre and val stay 0. Each
                                                                // smaller row then drives val negative and gets 0,
                                                                // and a row holding the whole total gets 0 when cnt
                                                                // is 1. For example, rows of 2 and 1 against a
                                                                // threshold of 5 both end with Disc 0.
                                                                if (Availbleqty >= Presenetqty)
                                                                {
                                                                    // Counts whole multiples of the threshold. Only
                                                                    // whether cre is above 0 is used below.
                                                                    var check = (Availbleqty / Presenetqty).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                                                    if (check != null)
                                                                        int.TryParse(check[0], out cre);
                                                                    // Unlike the quantity-based method, val starts at
                                                                    // the full total, not at a multiple of Qty. Every
                                                                    // row that fits inside the total is therefore
                                                                    // discounted on its whole quantity.
                                                                    val = Convert.ToInt32(Availbleqty);
                                                                }

                                                                foreach (SalesInvoicesBodyData Item in _bodyDataSource)
                                                                {
                                                                    if (!Item.FreeQtyGiven && (isBarcodeWise ? Item.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && Item.LineInfo.ToLower().Equals(barcode.ToLower()) : Item.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))))
                                                                    {
                                                                        if (getPercentage > 0)
                                                                        {
                                                                            // With rows of 4 and 2 at rate 10, threshold 5 and
                                                                            // 10 %, val goes 6, then 2, then 0. The rows get
                                                                            // 4.00 and 2.00.
                                                                            if (Item.Qty < Availbleqty)
                                                                            {
                                                                                val = val - Convert.ToInt32(Item.Qty);
                                                                                if (!(val < 0))
                                                                                    Item.Disc = Math.Round(((Item.Qty * Item.Rate) * getPercentage) / 100, 2);
                                                                                else
                                                                                    Item.Disc = 0;
                                                                            }
                                                                            else
                                                                            {
                                                                                if (cre > 0)
                                                                                {
                                                                                    // A single row of 6 at rate 10, threshold 5 and 10 %
                                                                                    // gets 6 × 10 × 10 / 100 = 6.00. The discount covers
                                                                                    // the whole quantity, not just the threshold.
                                                                                    Item.Disc = Math.Round((((Availbleqty * Item.Rate) * getPercentage) / 100), 2);
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (cnt <= 1)
                                                                                        Item.Disc = 0;
                                                                                }
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            if (Item.Qty < Availbleqty)
                                                                            {
                                                                                val = val - Convert.ToInt32(Item.Qty);
                                                                                if (!(val < 0))
                                                                                {
                                                                                    // This applies to a second matching entry when the
                                                                                    // passed row's quantity is not a multiple of the
                                                                                    // threshold. The row's current Disc divided by the
                                                                                    // working quantity is added to the flat amount, and
                                                                                    // the working quantity drops by one when that share
                                                                                    // is positive.
                                                                                    if (((getQty % Presenetqty) != 0) && (cnt > 1))
                                                                                    {
                                                                                        var check = Item.Disc / getQty;
                                                                                        if (check > 0)
                                                                                            getQty = getQty - 1;
                                                                                        Item.Disc = check + (Item.Qty * disc);
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // The flat discount is the row quantity times the
                                                                                        // per-unit Discount.
                                                                                        Item.Disc = (Item.Qty * disc);
                                                                                    }
                                                                                }
                                                                                else
                                                                                    Item.Disc = 0;
                                                                            }
                                                                            else
                                                                            {
                                                                                if (cre > 0)
                                                                                {
                                                                                    if (((getQty % Presenetqty) != 0) && (cnt > 1))
                                                                                    {
                                                                                        var check = Item.Disc / getQty;
                                                                                        if (check > 0)
                                                                                            getQty = getQty - 1;
                                                                                        // Same carry-over as above, but the flat part is
                                                                                        // based on the product's whole available quantity.
                                                                                        Item.Disc = check + (Availbleqty * disc);
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // A single row holding the total of 6, with Discount
                                                                                        // 0.5 and the threshold reached, gets 6 × 0.5 = 3.
                                                                                        Item.Disc = Availbleqty * disc;
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    // Below the threshold, only the first matching entry
                                                                                    // clears Disc.
                                                                                    if (cnt <= 1)
                                                                                        Item.Disc = 0;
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
                    }
                    catch
                    { }
                }
            }
        }

        /// <summary>
        /// To Apply the Combo Scheme
        /// </summary>
        /// <param name="bodyData"></param>
        public void ApplyComboSchemes(SalesInvoicesBodyData bodyData)
        {
            try
            {
                if (LoginUserOptions.EnableProductWiseSchemes)
                {
                    if (bodyData != null)
                    {
                        // Nothing is parsed when there is no combo XML or the invoice has no item
                        // rows.
                        if (!string.IsNullOrEmpty(comboSchemeDataNew) && _bodyDataSource.Count() > 0)
                        {
                            // The root's children are groups whose children are combo schemes.
                            // Each scheme's children are product entries and an optional Branch
                            // element.
                            var dataxele = XElement.Parse(comboSchemeDataNew);
                            bool boolIsCSApplied = false;
                            // Collects every scheme that contains the edited row's product. A
                            // scheme listing that product in more than one passing entry is queued
                            // once per entry.
                            List<XElement> processEle = new List<XElement>();
                            foreach (XElement xMainEle in dataxele.Elements())
                            {
                                foreach (XElement mainEle in xMainEle.Elements())
                                {
                                    int selectAll = 0;
                                    bool allowAll = false;

                                    if (mainEle.Attribute("SelectAll") != null)
                                        selectAll = Convert.ToInt32(mainEle.Attribute("SelectAll").Value);
                                    if (selectAll == 1)
                                        allowAll = true;

                                    foreach (XElement xele in mainEle.Elements())
                                    {
                                        // As in the other scheme methods, allowAll latches true at
                                        // the scheme's Branch element, so entries before it are
                                        // not queued.
                                        if (!allowAll)
                                            allowAll = BranchValidationForSchemesAndOffers(mainEle, xele);

                                        // Combo entries need a Discount attribute rather than
                                        // DiscPercentage. A scheme is queued only once the branch
                                        // check has passed.
                                        if (allowAll && xele.Attribute("ProductId") != null && xele.Attribute("Qty") != null && xele.Attribute("Discount") != null)
                                        {
                                            // Only the edited row's product triggers a scheme, but
                                            // once queued the whole scheme is evaluated against
                                            // all rows.
                                            if (bodyData.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)))
                                            {
                                                if (ValidationForApplyDiscSchemes(xele, bodyData))
                                                {
                                                    processEle.Add(mainEle);
                                                }//eof validation
                                            }
                                        }
                                    }
                                }
                            }
                            // Queued schemes are processed in the order they were found.
                            if (processEle != null && processEle.Count > 0)
                            {
                                foreach (var ele in processEle)
                                {
                                    // Maps each product in this scheme to the quantity available
                                    // for it. It is rebuilt for every queued scheme.
                                    Dictionary<long, decimal> cs = new Dictionary<long, decimal>();
                                    foreach (XElement _xele in ele.Elements())
                                    {
                                        if (_xele.Attribute("ProductId") != null && _xele.Attribute("Qty") != null)
                                        {
                                            int uomId = 0;
                                            // A scheme applies only if every product entry reports
                                            // a positive uomId and enough available quantity. One
                                            // failing entry stops the scan and marks the scheme as
                                            // not applied.
                                            decimal getAvailbleQty = GetAvailbleQtyForComboSchemes(_xele, out uomId);
                                            if (uomId <= 0 || getAvailbleQty < Convert.ToDecimal(_xele.Attribute("Qty").Value))
                                            {
                                                // This flag is shared across queued schemes. A
                                                // scheme with no product entries leaves cs empty and
                                                // is handled by the failure branch.
                                                boolIsCSApplied = false;
                                                break;
                                            }
                                            boolIsCSApplied = true;
                                            // A scheme listing the same ProductId twice makes Add
                                            // throw. The outer catch then ends the method with no
                                            // further changes.
                                            cs.Add(Convert.ToInt64(_xele.Attribute("ProductId").Value), getAvailbleQty);
                                        }
                                    }
                                    // Full bundles are counted only when every product of the
                                    // scheme can cover at least one required Qty.
                                    if (boolIsCSApplied && cs != null && cs.Count > 0)
                                    {
                                        // Accumulates, per product, the quantity used by complete
                                        // bundles. Its totals are what the rows are discounted on.
                                        Dictionary<long, decimal> processFail = new Dictionary<long, decimal>();
                                        // Each pass takes one bundle's worth of every product out
                                        // of cs and records it in processFail, until some product
                                        // cannot cover a full bundle. processFail then holds the
                                        // quantity covered by complete bundles. For example, with A
                                        // needing 2 and B needing 1, starting from A 5 and B 3:
                                        // pass 1 gives A 3, B 2; pass 2 gives A 1, B 1; pass 3
                                        // does not run because A has too little left. The result
                                        // is processFail A 4, B 2.
                                        while (!cs.Values.Contains(0) && ele.Elements().Where(e => e.Attribute("ProductId") != null && e.Attribute("Qty") != null).All(e => cs[Convert.ToInt64(e.Attribute("ProductId").Value)] >= Convert.ToDecimal(e.Attribute("Qty").Value)))
                                        {
                                            // This walks the entries of the current scheme only.
                                            foreach (XElement _xele in ele.Elements())
                                            {
                                                if (_xele.Attribute("ProductId") != null && _xele.Attribute("Qty") != null)
                                                {
                                                    if (cs.Keys.Contains(Convert.ToInt64(_xele.Attribute("ProductId").Value)))
                                                    {
                                                        // Reads the remaining quantity for this product.
                                                        // Because keys are unique, the sum is just that
                                                        // single value.
                                                        var processqty = cs.Where(x => x.Key.Equals(Convert.ToInt64(_xele.Attribute("ProductId").Value))).Sum(x => x.Value);
                                                        processqty = processqty - Convert.ToDecimal(_xele.Attribute("Qty").Value);
                                                        // The loop condition already requires enough of each
                                                        // product. If one still falls short, it is set to 0,
                                                        // which ends the while loop at its next check.
                                                        if (processqty < 0)
                                                        {
                                                            processqty = 0;
                                                            cs.Remove(Convert.ToInt64(_xele.Attribute("ProductId").Value));
                                                            cs.Add(Convert.ToInt64(_xele.Attribute("ProductId").Value), processqty);
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            // The entry is removed and added again because the
                                                            // value is replaced under the same key.
                                                            cs.Remove(Convert.ToInt64(_xele.Attribute("ProductId").Value));
                                                            cs.Add(Convert.ToInt64(_xele.Attribute("ProductId").Value), processqty);
                                                        }
                                                    }
                                                    //variable for after executing cs scheme getting qty details for remainig products
                                                    if (processFail.Keys.Contains(Convert.ToInt64(_xele.Attribute("ProductId").Value)))
                                                    {
                                                        // The bundled quantity for the product grows by one
                                                        // Qty each pass.
                                                        var procfailQty = processFail.Where(x => x.Key.Equals(Convert.ToInt64(_xele.Attribute("ProductId").Value))).Sum(x => x.Value);
                                                        procfailQty = procfailQty + Convert.ToDecimal(_xele.Attribute("Qty").Value);
                                                        processFail.Remove(Convert.ToInt64(_xele.Attribute("ProductId").Value));
                                                        processFail.Add(Convert.ToInt64(_xele.Attribute("ProductId").Value), procfailQty);
                                                    }
                                                    else
                                                        processFail.Add(Convert.ToInt64(_xele.Attribute("ProductId").Value), Convert.ToDecimal(_xele.Attribute("Qty").Value));
                                                }
                                            }
                                        }//end of processing cs
                                        // Rows change only when at least one full bundle was
                                        // counted.
                                        if (processFail.Sum(x => x.Value) != 0)
                                        {
                                            // Every item row is visited. Rows whose product is not
                                            // in the scheme get 0 bundled quantity and are left
                                            // alone. Free-quantity rows and barcodes are not
                                            // filtered here.
                                            foreach (SalesInvoicesBodyData Item in _bodyDataSource)
                                            {
                                                var processqty = processFail.Where(x => x.Key.Equals(Item.Product.Id)).Sum(x => x.Value);
                                                decimal discc = 0;
                                                // The per-unit amount is taken from the first entry
                                                // for this product across all queued schemes, not
                                                // only the current one. The Id is compared as text.
                                                foreach (XElement _cur in processEle.Elements())
                                                {
                                                    if (_cur.Attribute("ProductId") != null && _cur.Attribute("Discount") != null)
                                                    {
                                                        if (_cur.Attribute("ProductId").Value.Equals(Item.Product.Id.ToString()))
                                                        {
                                                            discc = Convert.ToDecimal(_cur.Attribute("Discount").Value);
                                                            break;
                                                        }
                                                    }
                                                }//continue for giving comboscheme for available products

                                                // The row must allow combo schemes and have both a
                                                // bundled quantity and a positive per-unit amount.
                                                if (processqty > 0 && discc > 0 && Item.ApplyComboSchemes)
                                                {
                                                    // The first application adds onto the Disc already
                                                    // on the row, so discounts set by the other scheme
                                                    // methods are kept underneath.
                                                    if (!Item.IsComboSchemeApplied)
                                                    {
                                                        // The discounted quantity is the smaller of the
                                                        // row's Qty and the product's bundled total. The cap
                                                        // is applied to each row on its own, not shared
                                                        // between rows of the same product.
                                                        if (Item.Qty < processqty)
                                                        {
                                                            // The addition is skipped, and the flag left unset,
                                                            // if the new total would exceed the row's Gross.
                                                            if ((Item.Disc + (Item.Qty * discc)) <= Item.Gross)
                                                            {
                                                                // For example, a row with Qty 5, bundled total 4,
                                                                // Discount 2.5, existing Disc 3 and Gross 100
                                                                // becomes 3 + 4 × 2.5 = 13.
                                                                Item.Disc = Item.Disc + (Item.Qty * discc);
                                                                Item.IsComboSchemeApplied = true;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ((Item.Disc + (processqty * discc)) <= Item.Gross)
                                                            {
                                                                Item.Disc = Item.Disc + (processqty * discc);
                                                                Item.IsComboSchemeApplied = true;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // On later calls the combo amount replaces Disc
                                                        // instead of adding to it. The same row would then
                                                        // drop to 4 × 2.5 = 10.
                                                        if (Item.Qty < processqty)
                                                        {
                                                            if ((Item.Qty * discc) <= Item.Gross)
                                                            {
                                                                Item.Disc = (Item.Qty * discc);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ((processqty * discc) <= Item.Gross)
                                                            {
                                                                Item.Disc = (processqty * discc);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else//if cs process failed
                                    {
                                        // When the current scheme fails, every entry of every
                                        // queued scheme, including ones already applied in this
                                        // call, is passed to RemoveDiscWhileCSFailed.
                                        foreach (XElement failedEle in processEle)
                                        {
                                            foreach (XElement _xele in failedEle.Elements())
                                            {
                                                if (_xele.Attribute("ProductId") != null && _xele.Attribute("Qty") != null)
                                                {
                                                    // Only entries with both ProductId and Qty are
                                                    // passed on; the Branch element and other children
                                                    // are skipped.
                                                    RemoveDiscWhileCSFailed(_xele);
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
            { }
        }
    }
}
