/*
 * Applies promotional discounts to the bill rows in _bodyDataSource, reading each scheme's
 * settings from XElement attributes, and also fills the summary's credit voucher fields.
 * Fixed-rate schemes match rows by product, brand or category within a rate band and write a
 * discount to each row's Disc or DiscRate. Combo schemes need a set of products in given
 * quantities: ApplyComboSchemes finds the schemes that name the current product, checks the bill
 * holds enough of each product, counts whole sets and spreads per-unit discounts, or clears
 * discounts when a set is short. Flags on the rows carry state between these steps. Product-wise
 * and brand-wise fixed-rate flags keep rows out of later brand-wise and category-wise passes, and
 * ApplyComboSchemes marks set while counting quantities decide which rows get combo discounts.
 * Rows flagged FreeQtyGiven are left out of the quantities that are summed.
 */
using PrivoLia.Helpers;
using PrivoLia.TransactionsModel;
using BrivaVio;
using TalleTor;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {

        #region Region : Voucher schemes
        
        /// <summary>
        /// For Fixed Rate Schemes
        /// Begin
        /// </summary>
        /// <param name="schemeProType"></param>
        /// <param name="item"></param>
        private void AssignAppliedSchemeVarForFixedRate(int schemeProType, AccountingPOSBodyData item, bool isBarcodeWise)
        {
            // Product-wise marks item and the rows of its product. Brand-wise and category-wise
            // mark every row that shares item's brand or category id. Any other schemeProType
            // value changes nothing.
            if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.ProductWise))
            {
                item.IsFixedRateProductWiseApply = true;
                // When barcode-wise, only rows with the same product and the same barcode,
                // compared case-insensitively, are marked. Otherwise every row of the product is
                // marked, whatever its barcode.
                if (isBarcodeWise)
                {
                    // Select is used only for its side effect, and the ToList at the end makes the
                    // lazy query run. Without ToList no flag would be set. The list it returns is
                    // thrown away.
                    _bodyDataSource
                   .Where(x => x.Product.Id.Equals(item.Product.Id) && x.Barcode.ToLower().Equals(item.Barcode.ToLower()))
                   .Select(x =>
                   {
                       x.IsFixedRateProductWiseApply = true;
                       return x;
                   }).ToList();
                }
                else
                {
                    _bodyDataSource
                    .Where(x => x.Product.Id.Equals(item.Product.Id))
                    .Select(x =>
                    {
                        x.IsFixedRateProductWiseApply = true;
                        return x;
                    }).ToList();
                }
            }
            else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.BrandWise))
            {
                // Rows marked here are later skipped by category-wise selection in
                // ApplyFixedRateSchemeBasedOnProType.
                item.IsFixedRateBrandWiseApply = true;
                _bodyDataSource
                .Where(x => x.Brand.Id.Equals(item.Brand.Id))
                .Select(x =>
                {
                    x.IsFixedRateBrandWiseApply = true;
                    return x;
                }).ToList();
            }
            else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.CategoryWise))
            {
                // The category flag is only set. None of the selections in this file read it.
                item.IsFixedRateCategoryWiseApply = true;
                _bodyDataSource
                .Where(x => x.Category.Id.Equals(item.Category.Id))
                .Select(x =>
                {
                    x.IsFixedRateCategoryWiseApply = true;
                    return x;
                }).ToList();
            }
        }

        /// <summary>
        /// For Fixed Rate Schemes
        /// End
        /// </summary>
        /// <param name="data"></param>
        /// <param name="xele"></param>
        /// <param name="schemeNo"></param>
        /// <param name="schemeProType"></param>
        private void ApplyFixedRateSchemeBasedOnProType(AccountingPOSBodyData data, XElement xele, int schemeNo, int schemeProType)
        {
            // An attribute that is missing leaves its value at 0. With both FromValue and ToValue
            // absent the band is 0 to 0, so only rows with Rate 0 pass the rate filter below.
            decimal FromValue, ToValue;
            bool IsBarcodeWise = false;
            string EanCode = string.Empty;
            FromValue = 0; ToValue = 0;
            decimal FixedRate = 0, DiscAmount = 0, DiscPercentage = 0;
            // EANCode is read only when IsBarcodeWise is "1". Otherwise EanCode stays empty.
            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                if (xele.Attribute("EANCode") != null)
                    EanCode = xele.Attribute("EANCode").Value;
            }
            // Convert.ToDecimal parses the attribute text with the current culture and throws on
            // text that is not a number.
            if (xele.Attribute("FromValue") != null)
                FromValue = Convert.ToDecimal(xele.Attribute("FromValue").Value);
            if (xele.Attribute("ToValue") != null)
                ToValue = Convert.ToDecimal(xele.Attribute("ToValue").Value);
            
            //Discount Related
            if (xele.Attribute("FixedRate") != null)
                FixedRate = Convert.ToDecimal(xele.Attribute("FixedRate").Value);
            if (xele.Attribute("DiscPercentage") != null)
                DiscPercentage = Convert.ToDecimal(xele.Attribute("DiscPercentage").Value);
            if (xele.Attribute("Discount") != null)
                DiscAmount = Convert.ToDecimal(xele.Attribute("Discount").Value);
            //End

            List<AccountingPOSBodyData> viewData = new List<AccountingPOSBodyData>();
            // For brand-wise and category-wise schemes this result picks the rows. 1 takes every
            // matching row and 2 takes only rows of data's product. Any other value leaves
            // viewData empty, so nothing is discounted. Product-wise selection does not use it.
            int IsProductExistInList = SOH.IsProductExistInList(xele, data.Product.Id);
            if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.ProductWise))
            {
                // For product-wise schemes the ProductId attribute holds a product id. Rows that
                // carry free quantity are never discounted.
                viewData = _bodyDataSource
                    .Where(x => x.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven).ToList();
            }
            else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.BrandWise))
            {
                if (IsProductExistInList == 1)
                {
                    // In brand-wise schemes the ProductId attribute is compared with Brand.Id.
                    // Rows already under a product-wise fixed rate are left out, so this pass does
                    // not overwrite their discount.
                    viewData = _bodyDataSource
                   .Where(x => x.Brand.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven
                   && !x.IsFixedRateProductWiseApply).ToList();
                }
                else if (IsProductExistInList == 2)
                {
                    // Same as above, but only rows of data's product.
                    viewData = _bodyDataSource
                    .Where(x => x.Brand.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven
                    && !x.IsFixedRateProductWiseApply && x.Product.Id.Equals(data.Product.Id)).ToList();
                }
            }
            else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.CategoryWise))
            {
                if (IsProductExistInList == 1)
                {
                    // In category-wise schemes ProductId is compared with Category.Id. Rows
                    // already under a product-wise or brand-wise fixed rate are left out.
                    viewData = _bodyDataSource
                    .Where(x => x.Category.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven
                     && !x.IsFixedRateProductWiseApply && !x.IsFixedRateBrandWiseApply).ToList();

                }
                else if (IsProductExistInList == 2)
                {
                    viewData = _bodyDataSource
                    .Where(x => x.Category.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && !x.FreeQtyGiven
                    && !x.IsFixedRateProductWiseApply && !x.IsFixedRateBrandWiseApply
                    && x.Product.Id.Equals(data.Product.Id)).ToList();
                }
            }
            // Both ends of the band count. With FromValue 100 and ToValue 500, rows at Rate 100
            // and 500 stay and a row at 99.99 is dropped.
            viewData = viewData.Where(x => x.Rate >= FromValue && x.Rate <= ToValue).ToList();
            foreach (AccountingPOSBodyData dr in viewData)
            {
                // Only rows that pass this check are marked and discounted. The others go to the
                // else branch.
                if (SOH.ValidBarcodeOrProduct(IsBarcodeWise, xele, dr, EanCode,schemeProType))
                {

                    #region Discount

                    // Marking comes before the discount and reaches every matching row in the
                    // bill, not just dr.
                    AssignAppliedSchemeVarForFixedRate(schemeProType, dr, IsBarcodeWise);
                    decimal DiscountFixedRate = 0;
                    decimal DiscAmt = 0;
                    decimal DiscOnPer = 0;
                    // Example: Rate 120, FixedRate 100 and Qty 3 give 20 off each unit, so Disc
                    // becomes 60. If FixedRate is not below Rate, the difference is not positive
                    // and Disc is left as it was. Amount and percentage are not tried, because the
                    // fixed rate was already chosen.
                    if (FixedRate > 0)
                        DiscountFixedRate = dr.Rate - FixedRate;
                    else if (DiscAmount > 0)
                        DiscAmt = DiscAmount;
                    else if (DiscPercentage > 0)
                    {
                        DiscOnPer = DiscPercentage;
                    }
                    // Disc is replaced, not added to, and is a per-unit value times Qty. A
                    // Discount of 5 on Qty 4 gives Disc 20.
                    if (DiscountFixedRate > 0)
                        dr.Disc = dr.Qty * DiscountFixedRate;
                    else if (DiscAmt > 0)
                        dr.Disc = dr.Qty * DiscAmt;
                    else if (DiscOnPer > 0)
                    {
                        // A percentage goes into DiscRate and leaves Disc untouched.
                        dr.DiscRate = DiscOnPer;
                    }

                    #endregion
                }
                else
                {
                    // A row that fails the check loses its Disc only for scheme 1 or lower. Later
                    // schemes skip it, so a discount set by an earlier scheme stays.
                    if (schemeNo > 1)
                    { continue; }
                    dr.Disc = 0;
                }
            }
        }



        /// <summary>
        /// Handles the combo schemes that include bodyData's product. For each one it checks that
        /// the bill holds every required quantity, counts how many whole sets are covered and
        /// writes per-unit discounts to the rows. If the bill falls short, the discounts on those
        /// schemes' rows are reset.
        /// </summary>
        public void ApplyComboSchemes(AccountingPOSBodyData bodyData)
        {
            // The empty catch at the end swallows any exception, such as bad XML, a non-numeric
            // attribute or a duplicate dictionary key. Rows changed before the failure keep their
            // changes, and the method returns quietly.
            try
            {
                List<XElement> schemesList = new List<XElement>();
                if (LoginUserOptions.EnableProductWiseSchemes && bodyData != null)
                {
                    // comboSchemeDataNew is XML with three levels under the root: groups, schemes,
                    // and rows that carry ProductId, Qty and Discount.
                    if (!string.IsNullOrEmpty(comboSchemeDataNew) && _bodyDataSource.Count() > 0)
                    {
                        XElement parentElement = XElement.Parse(comboSchemeDataNew);
                        // IsValidScheme is declared once and is not reset between schemes. Each
                        // scheme's quantity check overwrites it.
                        bool IsValidScheme = false;
                        foreach (XElement xele1 in parentElement.Elements())
                        {
                            foreach (XElement xele in xele1.Elements())
                            {
                                int SelectAll = 0;
                                bool IsProcess = false;
                                // When SelectAll is "1" the scheme is treated as valid for the
                                // branch, and the branch check is skipped.
                                if (xele.Attribute("SelectAll") != null)
                                    SelectAll = Convert.ToInt32(xele.Attribute("SelectAll").Value);
                                if (SelectAll == 1)
                                    IsProcess = true;
                                foreach (XElement xele2 in xele.Elements())
                                {
                                    // Branch validation runs only until one row passes; after that
                                    // IsProcess stays true. A scheme is added only once the branch
                                    // check has passed.
                                    if (!IsProcess)
                                        IsProcess = SOH.BranchValidationForSchemesAndOffers(xele, xele2, _headerData.Branch.Id);

                                    // A row is used only when it has all three of ProductId, Qty
                                    // and Discount.
                                    if (IsProcess && xele2.Attribute("ProductId") != null && xele2.Attribute("Qty") != null && xele2.Attribute("Discount") != null)
                                    {
                                        // A scheme is chosen when one of its rows names bodyData's
                                        // product and passes the barcode check. If several rows
                                        // match, the scheme is added once for each.
                                        if (bodyData.Product.Id.Equals(Convert.ToInt64(xele2.Attribute("ProductId").Value))
                                           && SOH.ValidationToCheckIsBarcodeWiseSchemes(xele2, bodyData))
                                        {
                                            schemesList.Add(xele);
                                        }
                                    }
                                }
                            }
                        }
                        // schemesList is never null here, so only the count matters.
                        if (schemesList != null && schemesList.Count > 0)
                        {
                            foreach (XElement xele in schemesList)
                            {
                                // SCList maps each required product to the quantity the bill holds
                                // of it. If a product appears twice in one scheme, Add throws and
                                // the outer catch ends the whole call.
                                Dictionary<long, decimal> SCList = new Dictionary<long, decimal>();
                                foreach (var rows in xele.Elements())
                                {
                                    if (rows.Attribute("ProductId") != null && rows.Attribute("Qty") != null)
                                    {
                                        int count = 0;
                                        // Besides returning the non-free quantity, this sets
                                        // ApplyComboSchemes on the matching rows. So every product
                                        // checked before a shortfall is already marked.
                                        decimal GetValue = GetAvailbleQtyForComboSchemes(rows, out count);
                                        // The scheme fails if no bill row has the product, or the
                                        // bill holds less than Qty. For example, needing 2 while
                                        // holding 1.5 fails. The remaining rows are not checked.
                                        if (count <= 0 || GetValue < Convert.ToDecimal(rows.Attribute("Qty").Value))
                                        {
                                            IsValidScheme = false;
                                            break;
                                        }
                                        else
                                        {
                                            IsValidScheme = true;
                                            SCList.Add(Convert.ToInt64(rows.Attribute("ProductId").Value), GetValue);
                                        }
                                    }
                                }
                                // Only a scheme whose every row passed the quantity check goes on
                                // to counting sets.
                                if (IsValidScheme && SCList != null && SCList.Count > 0)
                                {
                                    Dictionary<long, decimal> ProductWiseVal = new Dictionary<long, decimal>();
                                    // Each pass subtracts one combo set's required quantity from
                                    // every product's remaining quantity, and ProductWiseVal
                                    // gathers how much of each product the sets cover. The loop
                                    // ends once a product cannot cover a full set. Example:
                                    // requirements A=2, B=1 with 5 A and 2 B in the bill give
                                    // passes of A 3,B 1 then A 1,B 0, so two sets, A covered 4 and
                                    // B covered 2.
                                    while (!SCList.Values.Contains(0) && xele.Elements().Where(r => r.Attribute("ProductId") != null && r.Attribute("Qty") != null).All(r => SCList[Convert.ToInt64(r.Attribute("ProductId").Value)] >= Convert.ToDecimal(r.Attribute("Qty").Value)))
                                    {
                                        // This walks the rows of the current scheme only.
                                        foreach (XElement xele1 in xele.Elements())
                                        {
                                            if (xele1.Attribute("ProductId") != null && xele1.Attribute("Qty") != null)
                                            {
                                                if (SCList.Keys.Contains(Convert.ToInt64(xele1.Attribute("ProductId").Value)))
                                                {
                                                    // Sum over the filtered dictionary gives the single
                                                    // value stored for this key. The Remove then Add
                                                    // that follow replace that value.
                                                    decimal x = SCList.Where(s => s.Key.Equals(Convert.ToInt64(xele1.Attribute("ProductId").Value))).Sum(s => s.Value);
                                                    x = x - Convert.ToDecimal(xele1.Attribute("Qty").Value);
                                                    // If a product runs out during a pass, its remaining
                                                    // quantity is stored as 0 and the pass stops. The 0
                                                    // then ends the while loop.
                                                    if (x < 0)
                                                    {
                                                        x = 0;
                                                        SCList.Remove(Convert.ToInt64(xele1.Attribute("ProductId").Value));
                                                        SCList.Add(Convert.ToInt64(xele1.Attribute("ProductId").Value), x);
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        SCList.Remove(Convert.ToInt64(xele1.Attribute("ProductId").Value));
                                                        SCList.Add(Convert.ToInt64(xele1.Attribute("ProductId").Value), x);
                                                    }
                                                }
                                                // ProductWiseVal adds Qty for each product once per
                                                // pass, giving the total units covered by whole
                                                // sets.
                                                if (ProductWiseVal.Keys.Contains(Convert.ToInt64(xele1.Attribute("ProductId").Value)))
                                                {
                                                    decimal x = ProductWiseVal.Where(s => s.Key.Equals(Convert.ToInt64(xele1.Attribute("ProductId").Value))).Sum(s => s.Value);
                                                    x += Convert.ToDecimal(xele1.Attribute("Qty").Value);
                                                    ProductWiseVal.Remove(Convert.ToInt64(xele1.Attribute("ProductId").Value));
                                                    ProductWiseVal.Add(Convert.ToInt64(xele1.Attribute("ProductId").Value), x);
                                                }
                                                else
                                                    ProductWiseVal.Add(Convert.ToInt64(xele1.Attribute("ProductId").Value), Convert.ToDecimal(xele1.Attribute("Qty").Value));
                                            }
                                        }
                                    }
                                    // Discounts are written only if at least one whole set was
                                    // found.
                                    if (ProductWiseVal.Sum(s => s.Value) != 0)
                                    {
                                        foreach (AccountingPOSBodyData data in _bodyDataSource)
                                        {
                                            // value is the units covered for the whole product. It
                                            // is not divided among several rows of that product.
                                            decimal value = ProductWiseVal.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value);
                                            decimal discount = 0;
                                            // The discount comes from the first row for this
                                            // product in any of the chosen schemes, not only the
                                            // current one.
                                            foreach (var rows in schemesList.Elements())
                                            {
                                                if (rows.Attribute("ProductId") != null && rows.Attribute("Discount") != null)
                                                {
                                                    if (rows.Attribute("ProductId").Value.Equals(data.Product.Id.ToString()))
                                                    {
                                                        discount = Convert.ToDecimal(rows.Attribute("Discount").Value);
                                                        break;
                                                    }
                                                }
                                            }
                                            // A row needs covered units, a positive discount and
                                            // the ApplyComboSchemes mark set while quantities were
                                            // counted.
                                            if (value > 0 && discount > 0 && data.ApplyComboSchemes)
                                            {
                                                if (!data.IsComboSchemeApplied)
                                                {
                                                    // When _summaryData.BRANELOR is true,
                                                    // ApplyMultiComboSchemesAndOffers recalculates every
                                                    // product in the bill instead of this single row.
                                                    if (_summaryData.BRANELOR)
                                                    {
                                                        ApplyMultiComboSchemesAndOffers(schemesList);
                                                    }
                                                    else
                                                    {
                                                        // On the first application the discount is added to
                                                        // the existing Disc, using the smaller of the row's
                                                        // Qty and value as the unit count. Example: Qty 5,
                                                        // value 4 and discount 10 add 40, but only if Disc
                                                        // plus 40 does not exceed Gross. Otherwise the row
                                                        // and its flag stay unchanged.
                                                        if (data.Qty < value)
                                                        {
                                                            if ((data.Disc + (data.Qty * discount)) <= data.Gross)
                                                            {
                                                                data.Disc = data.Disc + (data.Qty * discount);
                                                                data.IsComboSchemeApplied = true;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ((data.Disc + (value * discount)) <= data.Gross)
                                                            {
                                                                data.Disc = data.Disc + (value * discount);
                                                                data.IsComboSchemeApplied = true;
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Once a combo discount is applied, later calls
                                                    // replace Disc instead of adding to it. So repeated
                                                    // calls for the same bill do not stack the discount.
                                                    if (_summaryData.BRANELOR)
                                                    {
                                                        ApplyMultiComboSchemesAndOffers(schemesList);
                                                    }
                                                    else
                                                    {
                                                        if (data.Qty < value)
                                                        {
                                                            // The new discount is written only if it does not
                                                            // exceed Gross. Otherwise the earlier Disc stays.
                                                            if ((data.Qty * discount) <= data.Gross)
                                                            {
                                                                data.Disc = (data.Qty * discount);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ((value * discount) <= data.Gross)
                                                            {
                                                                data.Disc = (value * discount);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // When the current scheme fails, Disc is cleared on rows of
                                    // every product in every chosen scheme, not only the failed
                                    // one.
                                    foreach (XElement xele2 in schemesList)
                                    {
                                        foreach (XElement xele3 in xele2.Elements())
                                        {
                                            if (xele3.Attribute("ProductId") != null && xele3.Attribute("Qty") != null)
                                            {
                                                RemoveDiscWhileCSFailed(xele3);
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
        /// For each product in the bill, takes the first scheme row that names it and has a
        /// Discount. It works out how many whole sets the bill's non-free quantity covers, then
        /// discounts that many units or clears the product's discounts.
        /// </summary>
        private void ApplyMultiComboSchemesAndOffers(List<XElement> schemesList)
        {
            // Distinct handles each product once, even when it appears on several bill rows.
            List<long> ProductIds = _bodyDataSource.Select(x => x.Product.Id).Distinct().ToList();
            foreach (long productId in ProductIds)
            {
                decimal disc = 0;
                decimal value1 = 0;
                foreach (var rows in schemesList.Elements())
                {
                    if (rows.Attribute("ProductId") != null && rows.Attribute("Discount") != null)
                    {
                        if (rows.Attribute("ProductId").Value.Equals(productId.ToString()))
                        {
                            // Qty is read here without a null check, so a matching row without Qty
                            // throws.
                            value1 = Convert.ToDecimal(rows.Attribute("Qty").Value);
                            disc = Convert.ToDecimal(rows.Attribute("Discount").Value);
                            decimal QtyAvbl = _bodyDataSource.Where(x => x.Product.Id.Equals(productId) && !x.FreeQtyGiven).Sum(x => x.Qty);
                            if (value1 > 0)
                            {
                                // Example: 7 units in the bill with a set quantity of 3 gives 2
                                // whole sets, so ApplyDiscSchemes discounts 6 units.
                                decimal count = Math.Floor(QtyAvbl / value1);
                                if (count >= 1)
                                {
                                    ApplyDiscSchemes(productId, count, value1, disc);
                                }
                                else
                                {
                                    // With less than one whole set, Disc is cleared on every
                                    // non-free row of the product.
                                    foreach (AccountingPOSBodyData data in _bodyDataSource)
                                    {
                                        if (data.Product.Id.Equals(productId) && !data.FreeQtyGiven)
                                        {
                                            if (data.Disc != 0) data.Disc = 0;

                                        }
                                    }
                                }

                            }
                            // Only the first matching scheme row per product is used.
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Spreads the discount over the product's non-free rows in bill order, up to value times
        /// schQty units. Example: 2 sets of 3 give 6 units. Rows of 4, 4 and 2 at discount 5 get
        /// Disc 20, 10 and 0.
        /// </summary>
        private void ApplyDiscSchemes(long productId, decimal value, decimal schQty, decimal discount)
        {
            decimal value1 = value * schQty;
            decimal Qty = value1;
            foreach (AccountingPOSBodyData data in _bodyDataSource)
            {
                if (data.Product.Id.Equals(productId) && !data.FreeQtyGiven)
                {
                    // The budget covers the whole row, so all its units are discounted and the
                    // budget shrinks by the row's Qty.
                    if (Qty != 0 && Qty >= data.Qty)
                    {
                        data.Disc = data.Qty * discount;
                        Qty = Qty - data.Qty;
                    }
                    else if (Qty != 0 && Qty < data.Qty)
                    {
                        // The budget covers only part of the row, so the rest of the budget is
                        // discounted here and the budget is used up.
                        data.Disc = Qty * discount;
                        Qty = 0;
                    }
                    else if (Qty == 0 && Qty < data.Qty)
                    {
                        // Once the budget is used up, later rows with a positive Qty get Disc 0.
                        // Rows with Qty 0 are left as they are.
                        data.Disc = Qty * discount;
                        Qty = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the non-free quantity of the scheme row's product, matched by barcode too when
        /// IsBarcodeWise is "1". Through count it gives the number of matching rows, free rows
        /// included.
        /// </summary>
        private decimal GetAvailbleQtyForComboSchemes(XElement xele, out int count)
        {
            decimal value = 0;
            long productId = 0;
            // ProductId must be present. ApplyComboSchemes checks it before calling.
            productId = Convert.ToInt64(xele.Attribute("ProductId").Value);
            count = 0;
            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                decimal proQty = 0;
                string eanCode = string.Empty;
                if (xele.Attribute("EANCode") != null)
                    eanCode = xele.Attribute("EANCode").Value;
                // Barcodes are compared case-insensitively, and free-quantity rows are left out of
                // the sum.
                proQty = _bodyDataSource
                   .Where(x => x.Product.Id.Equals(productId) && x.Barcode.ToLower().Equals(eanCode.ToLower()) && !x.FreeQtyGiven)
                   .Sum(x => x.Qty);
                value = proQty;
                // The Select sets ApplyComboSchemes on each matched row, and ToList makes that
                // happen before Count counts them. This mark is what lets a row receive a combo
                // discount later.
                count = _bodyDataSource
                    .Where(x => x.Product.Id.Equals(productId) && x.Barcode.ToLower().Equals(eanCode.ToLower()))
                    .Select(x => x.ApplyComboSchemes = true).ToList().Count();
            }
            else
            {
                // Without barcode matching, every row of the product counts, whatever its barcode.
                value = _bodyDataSource
                   .Where(x => x.Product.Id.Equals(productId) && !x.FreeQtyGiven).Sum(x => x.Qty);
                count = _bodyDataSource
                    .Where(x => x.Product.Id.Equals(productId))
                    .Select(x => x.ApplyComboSchemes = true).ToList().Count();
            }
            return value;
        }
        /// <summary>
        /// Sets Disc to 0 on the non-free rows of the scheme row's product, narrowed by barcode
        /// when barcode-wise. Any discount on those rows is cleared, whatever set it.
        /// </summary>
        private void RemoveDiscWhileCSFailed(XElement xele)
        {
            long productId = 0;
            productId = Convert.ToInt64(xele.Attribute("ProductId").Value);
            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                string eanCode = string.Empty;
                if (xele.Attribute("EANCode") != null)
                    eanCode = xele.Attribute("EANCode").Value;
                // ToList makes the lazy Select run, so the assignments take effect.
                _bodyDataSource
                   .Where(x => x.Product.Id.Equals(productId) && x.Barcode.ToLower().Equals(eanCode.ToLower()) && !x.FreeQtyGiven)
                   .Select(x =>
                   {
                       x.Disc = 0;
                       return x;
                   }).ToList();
            }
            else
            {
                _bodyDataSource
                   .Where(x => x.Product.Id.Equals(productId) && !x.FreeQtyGiven)
                   .Select(x =>
                   {
                       x.Disc = 0;
                       return x;
                   }).ToList();
            }
        }
        #endregion

        #region Cahier Relted Voucher

        /// <summary>
        /// Joins every credit voucher number into CreditVoucherNo, separated by commas, and puts
        /// their total pending balance in CreditVoucherAmount.
        /// </summary>
        public void AssignCreditVoucherAndAmountToSummaryField()
        {
            if (_creditVoucherDataSource != null && _creditVoucherDataSource.Count > 0)
            {
                int VocherCount = 0;
                // Cleared first so that repeated calls do not append to an old list.
                _summaryData.CreditVoucherNo = string.Empty;
                foreach (var row in _creditVoucherDataSource)
                {

                    VocherCount++;
                    // A comma follows each voucher except the last. Three vouchers V1, V2 and V3
                    // give "V1,V2,V3".
                    if (VocherCount < _creditVoucherDataSource.Count)
                        _summaryData.CreditVoucherNo = _summaryData.CreditVoucherNo + row.CreditVoucher + ",";
                    else
                        _summaryData.CreditVoucherNo = _summaryData.CreditVoucherNo + row.CreditVoucher;
                }
                // The amount is the sum of PendingBalance, not of any voucher face value.
                _summaryData.CreditVoucherAmount = _creditVoucherDataSource.Sum(x => x.PendingBalance);
            }
            else
            {
                // A null or empty voucher list clears both summary fields.
                _summaryData.CreditVoucherNo = string.Empty;
                _summaryData.CreditVoucherAmount = 0;
            }
        }
        #endregion

    }
}
