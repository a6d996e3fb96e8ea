#pragma warning disable 1591

namespace RalbeFen
{
    using DevExpress.Data;
    using DevExpress.Xpf.Grid;
    using PrivoLia;
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using FensaLia;
    using TalleTor;
    using ValdaVio;
    using Newtonsoft.Json;
    using Constants = TalleTor.Constants;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Xml.Linq;

    public partial class AccRetailPOSUC : UserControl
    {
        /// <summary>
        /// Decides whether entering qty of productId with this barcode may go ahead. Returns false
        /// only when the gift dialog offered quantities, was not accepted with a valid click, and
        /// the authentication path did not end in a valid login. Every other path returns true.
        /// isFree is true only when the gift dialog was accepted, and reason is filled only from a
        /// successful authentication. Schemes being off, no offer data, or no threshold met all
        /// return true with isFree false.
        /// </summary>
        private bool ApplySchemesAndOffersForFreeProducts(long productId, decimal qty, out bool isFree, string barcode, out string reason)
        {
            // reason starts empty so every return path leaves it defined; only the authentication
            // path overwrites it.
            reason = string.Empty;
            // here apply free products logic
            if (Constants.LoginUserOptions.EnableProductWiseSchemes)
            {
                // The children of every element in soFreeProXEleList are the schemes, each with an
                // optional SelectAll flag and child entries.
                if (soFreeProXEleList != null && soFreeProXEleList.Count > 0)
                {
                    // Collects every qualifying offer entry across all schemes, so the gift dialog
                    // receives them all at once.
                    var sofpList = new List<XElement>();
                    foreach (var xEle in soFreeProXEleList.Elements())
                    {
                        // SelectAll=1 marks a scheme valid for every branch; otherwise branch
                        // membership is decided child by child below.
                        var selectAll = 0;
                        var isAllBranches = false;
                        if (xEle.Attribute("SelectAll") != null)
                            selectAll = Convert.ToInt32(xEle.Attribute("SelectAll").Value);
                        if (selectAll == 1)
                            isAllBranches = true;

                        foreach (var subEle in xEle.Elements())
                        {
                            // Once isAllBranches turns true it stays true for the rest of this
                            // scheme's children. Entries after a matching Branch element in
                            // document order are therefore considered. Entries before it are
                            // skipped, because BranchValidationForSchemesAndOffers returns false
                            // for any non-Branch child when the scheme has a Branch child.
                            if (!isAllBranches)
                                isAllBranches = BranchValidationForSchemesAndOffers(xEle, subEle);
                            if (isAllBranches)
                            {
                                decimal bodyQty = 0, totalQty = 0;

                                // An entry needs ProductId, FreeProduct and Qty attributes;
                                // entries missing any of them are ignored.
                                if (subEle.Attribute("ProductId") != null && subEle.Attribute("FreeProduct") != null && subEle.Attribute("Qty") != null)
                                {
                                    // Barcode-wise entries match only when EANCode equals the
                                    // entered barcode ignoring case, and they count only body rows
                                    // with that same barcode.
                                    if (subEle.Attribute("IsBarcodeWise") != null && subEle.Attribute("IsBarcodeWise").Value == "1" && subEle.Attribute("EANCode") != null)
                                    {
                                        if (Convert.ToInt64(subEle.Attribute("ProductId").Value).Equals(productId) && subEle.Attribute("EANCode").Value.ToLower().Equals(barcode.ToLower()))
                                        {
                                            // here get available qty from body
                                            bodyQty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(productId) && x.Barcode.ToLower().Equals(barcode.ToLower()) && x.FreeQtyGiven == false).Sum(x => x.Qty);
                                            // The threshold counts the incoming quantity plus paid
                                            // (non-free) units already in the body. For example,
                                            // with a scheme Qty of 3, 2 units already billed and 1
                                            // entered gives 3, which qualifies.
                                            totalQty = qty + bodyQty;
                                            if (totalQty >= Convert.ToDecimal(subEle.Attribute("Qty").Value))
                                                sofpList.Add(subEle);
                                        }
                                    }
                                    else
                                    {
                                        // Entries that are not barcode-wise compare only the
                                        // product id and sum every paid row of that product,
                                        // whatever its barcode.
                                        if (Convert.ToInt64(subEle.Attribute("ProductId").Value).Equals(productId))
                                        {
                                            // here get available qty from body
                                            bodyQty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(productId) && x.FreeQtyGiven == false).Sum(x => x.Qty);
                                            totalQty = qty + bodyQty;
                                            if (totalQty >= Convert.ToDecimal(subEle.Attribute("Qty").Value))
                                                sofpList.Add(subEle);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (sofpList != null && sofpList.Count > 0)
                    {
                        // The dialog is built from all qualifying entries and the entered
                        // quantity. It is kept in freePrUC for FillingFreeProductsDataToBody.
                        freePrUC = new AccPOSSchemesAndOffersFreeProductUC(sofpList, _viewModel, qty);
                        freePrUC.txtBarcode.Focus();
                        // If the dialog computes no eligible free quantity it is never shown, and
                        // entry proceeds without a gift.
                        if (freePrUC._giftDataSource.Sum(x => x.EligFreeQty) > 0)
                        {
                            freePrUC.cwin.ShowDialog();
                            // Accepted with a valid click: the caller is told a gift was taken.
                            if (freePrUC._okClicked && freePrUC.validClick)
                            {
                                isFree = true;
                                return true;
                            }
                            else
                            {
                                // When the window's own OK was pressed with a valid click but
                                // _okClicked is not set, an authentication dialog must be passed
                                // before entry may proceed without the gift. A successful login
                                // supplies the reason.
                                if (freePrUC.cwin.OKClicked && freePrUC.validClick)
                                {
                                    SchemesAndAuthenticationUC uc = new SchemesAndAuthenticationUC();
                                    uc.tbUserName.Focus();
                                    uc.win.ShowDialog();
                                    if (uc.win.OKClicked)
                                    {
                                        if (uc.isValid)
                                        {
                                            reason = uc._data.Reason;
                                            isFree = false;
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            isFree = false;
                            return true;
                        }
                    }
                    else
                    {
                        isFree = false;
                        return true;
                    }

                    // Reached when the gift dialog was offered but neither accepted nor overridden
                    // by authentication; false tells the caller to stop.
                    isFree = false;
                    return false;
                }
                else
                {
                    isFree = false;
                    return true;
                }
            }
            else
            {
                isFree = false;
                return true;
            }
        }

        /// <summary>
        /// Writes each selected gift from freePrUC._giftDataSource into the body as a free row
        /// whose discount equals quantity times rate. It requires freePrUC from an earlier
        /// ApplySchemesAndOffersForFreeProducts call. A gift that matches an existing free row for
        /// the same gift source is merged into that row; otherwise a new row is appended and
        /// locked.
        /// </summary>
        private void FillingFreeProductsDataToBody()
        {
            using (var gfData = freePrUC._giftDataSource.GetEnumerator())
            {
                while (gfData.MoveNext())
                {
                    var item = gfData.Current;
                    // here need to fill free products data to body
                    if (item.Select == 1 && item.Product.Id > 0)
                    {
                        List<PrivoLia.AccountingPOSBodyDataNew> bodyDataList = new List<PrivoLia.AccountingPOSBodyDataNew>();
                        // In the SM, garments and footwear modes, an existing free row must also
                        // match on rates, expiry, margin, discount percentage, rack, style number
                        // and UPLUG. Otherwise unit, barcode, colour, size and Rate suffice. Both
                        // filters require FreeQtyGiven and the same ByProduct, so paid rows are
                        // never merged with gifts.
                        if (Constants.LoginUserOptions.EnableSM || Constants.LoginUserOptions.EnableGarments || Constants.LoginUserOptions.EnableFootwear)
                        {
                            bodyDataList = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(item.Product.Id) && x.Unit.Id.Equals(item.Unit.Id) && x.Barcode.ToLower().Equals(item.Barcode.ToLower()) && x.Color.Id.Equals(item.Color.Id) && x.Size.Id.Equals(item.Size.Id) && x.MRP.Equals(item.MRP) && x.PRate.Equals(item.PRate) && x.SalesRate.Equals(item.SalesRate) && x.ExpiryDate.Equals(Convert.ToDateTime(item.ExpiryDate)) && x.MarginPercentage.Equals(item.MarginPercentage) && x.SaleDiscPercentage.Equals(item.SaleDiscPercentage) && x.Rack.Id.Equals(item.Rack.Id) && x.StyleNo.ToLower().Equals(item.StyleNo.ToLower()) && x.UPLUG.Equals(item.UPLUG) && x.FreeQtyGiven == true && x.ByProduct.Id.Equals(item.FreeProduct.Id)).ToList();
                        }
                        else
                        {
                            bodyDataList = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(item.Product.Id) && x.Unit.Id.Equals(item.Unit.Id) && x.Barcode.ToLower().Equals(item.Barcode.ToLower()) && x.Color.Id.Equals(item.Color.Id) && x.Size.Id.Equals(item.Size.Id) && x.Rate.Equals(item.Rate) && x.FreeQtyGiven == true && x.ByProduct.Id.Equals(item.FreeProduct.Id)).ToList();
                        }

                        if (bodyDataList != null && bodyDataList.Count > 0)
                        {
                            // Merging adds to the first match only. Its discount grows by the
                            // added quantity times its own rate, so the extra units stay free. For
                            // example, a row of 1 at rate 50 with Disc 50 that receives 2 more
                            // becomes Qty 3, Disc 150.
                            bodyDataList[0].Qty = bodyDataList[0].Qty + item.Qty;
                            bodyDataList[0].Disc = bodyDataList[0].Disc + (item.Qty * bodyDataList[0].Rate);
                            bodyDataList[0].Balance = bodyDataList[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, bodyDataList[0].Product); // getting product balance by branch, location and bin
                        }
                        else
                        {
                            // A new row copies the gift's product, classification and pricing
                            // fields; SalesAccount comes from the header.
                            var data = new PrivoLia.AccountingPOSBodyDataNew(_viewModel);
                            data.Barcode = item.Barcode;
                            data.Product = item.Product;
                            data.Unit = item.Unit;
                            data.Qty = item.Qty;
                            data.Brand = item.Brand;
                            data.Category = item.Category;
                            data.SubCategory = item.SubCategory;
                            data.ConsignmentNo = item.ConsignmentNo;
                            data.PartNo2 = item.PartNo2;
                            data.Color = item.Color;
                            data.Size = item.Size;
                            data.Type = item.Type;
                            data.SubType = item.SubType;
                            data.Style = item.Style;
                            data.Variant = item.Variant;
                            data.SalesAccount = _viewModel._headerData.SalesAccount;
                            // Rate is copied only when positive; otherwise it is left as it was
                            // after construction.
                            if (item.Rate > 0)
                                data.Rate = item.Rate;
                            data.PRate = item.PRate;
                            data.MRP = item.MRP;
                            data.SalesRate = item.SalesRate;
                            data.MarginPercentage = item.MarginPercentage;
                            data.SaleDiscPercentage = item.SaleDiscPercentage;
                            data.RatioWithVAT = item.RatioWithVAT;
                            data.RatioWithoutVAT = item.RatioWithoutVAT;
                            data.ExpiryDate = Convert.ToDateTime(item.ExpiryDate);
                            data.Currency = item.Currency;
                            data.ExchangeRate = item.ExchangeRate;
                            data.Rack = item.Rack;
                            data.StyleNo = item.StyleNo;
                            data.UPLUG = item.UPLUG;
                            // Discount is set after Qty and Rate so it covers the whole line: 2
                            // units at rate 40 give Disc 80.
                            data.Disc = data.Qty * data.Rate;
                            // FreeQtyGiven keeps this row out of the paid-quantity sums and the
                            // discount schemes. ByProduct, set from item.FreeProduct, is what a
                            // later merge matches on.
                            data.FreeQtyGiven = true;
                            data.ByProduct = item.FreeProduct;
                            data.Balance = data.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, data.Product); // getting product balance by branch, location and bin
                            _viewModel._bodyDataSource.Add(data);
                            // The row's index in _bodyDataSource is used as the grid row index to
                            // disable it, so the gift row cannot be edited in the grid.
                            SetSchemeProductsInBodyToNonEditableMode(_viewModel._bodyDataSource.IndexOf(data));
                        }
                    }
                }
            }

            // Totals are refreshed once, after all gifts have been written.
            _viewModel.UpdateSummaryData();
        }


        /// <summary>
        /// Disables the grid row at index i. With row virtualization the container for an
        /// off-screen row may not exist yet, so the grid is laid out and scrolled to the item
        /// before asking again. It then searches the row's visual tree for a DataGridRowsPresenter.
        /// If one is found its child at index i is disabled; otherwise the row container itself is.
        /// If no container can be produced, nothing changes.
        /// </summary>
        public void SetSchemeProductsInBodyToNonEditableMode(int i)
        {
            var dataGridRow = (DataGridRow)this.dgBody.ItemContainerGenerator.ContainerFromIndex(i);
            if (dataGridRow == null)
            {
                this.dgBody.UpdateLayout();
                // dgBody.Items[i] is read here, so i must be a valid item index or this line
                // throws.
                this.dgBody.ScrollIntoView(this.dgBody.Items[i]);
                dataGridRow = (DataGridRow)this.dgBody.ItemContainerGenerator.ContainerFromIndex(i);
            }
            if (dataGridRow != null)
            {
                var gridPresenterRow = GetVisualChild<System.Windows.Controls.Primitives.DataGridRowsPresenter>(dataGridRow);
                if (gridPresenterRow == null)
                {
                    this.dgBody.UpdateLayout();
                    // A second layout pass and scroll, this time with the first column, before the
                    // presenter is searched again.
                    this.dgBody.ScrollIntoView(i, this.dgBody.Columns[0]);
                    gridPresenterRow = GetVisualChild<System.Windows.Controls.Primitives.DataGridRowsPresenter>(dataGridRow);
                }
                
                if (gridPresenterRow == null)
                {
                    if (dataGridRow != null)
                        dataGridRow.IsEnabled = false;
                }

                if (gridPresenterRow != null)
                {
                    // The presenter's child count is checked against i before indexing, so a short
                    // child list leaves the row enabled.
                    if(gridPresenterRow.Children != null && gridPresenterRow.Children.Count > i)
                    {
                        if (gridPresenterRow.Children[i] is DataGridRow dtRow)
                        {
                            dtRow.IsEnabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search below parent for the first visual of type T. Each child is tested,
        /// and if it is not a T, its own subtree is searched before the next sibling. parent itself
        /// is never tested. Returns null when nothing matches, including when parent has no
        /// children.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            var numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        /// <summary>
        /// Sets data.Disc from quantity-threshold schemes in discSchemeData. The root's
        /// grandchildren are the schemes, each filtered by branch as in
        /// ApplySchemesAndOffersForFreeProducts. An entry applies when its ProductId matches,
        /// ValidationForApplyDiscSchemes passes and the row is not a free row. A positive
        /// DiscPercentage takes precedence over a flat Discount per set. Any exception from parsing
        /// or converting ends the method silently, and changes already made to data are kept.
        /// </summary>
        private void ApplyDiscSchemes(PrivoLia.AccountingPOSBodyDataNew data)
        {
            if (Constants.LoginUserOptions.EnableProductWiseSchemes && data != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(discSchemeData) && data.Product.Id > 0)
                    {
                        var xEle = XElement.Parse(discSchemeData);
                        foreach (var xEl in xEle.Elements().Elements())
                        {
                            var selectAll = 0;
                            var isAllBranches = false;
                            if (xEl.Attribute("SelectAll") != null)
                                selectAll = Convert.ToInt32(xEl.Attribute("SelectAll").Value);
                            if (selectAll == 1)
                                isAllBranches = true;
                            // count tallies the entries of this scheme whose threshold the row has
                            // met. It is reset for every scheme and triggers the adjustment below
                            // once a second entry applies.
                            var count = 0;
                            foreach (var subEle in xEl.Elements())
                            {
                                if (!isAllBranches)
                                    isAllBranches = BranchValidationForSchemesAndOffers(xEl, subEle);
                                if (isAllBranches)
                                {
                                    if (subEle.Attribute("ProductId") != null && subEle.Attribute("Qty") != null && subEle.Attribute("DiscPercentage") != null)
                                    {
                                        if (data.Product.Id.Equals(Convert.ToInt64(subEle.Attribute("ProductId").Value)) && ValidationForApplyDiscSchemes(subEle, data))
                                        {
                                            if (data.FreeQtyGiven == false)
                                            {
                                                // Rows below the scheme Qty get no discount from
                                                // this entry, but DiscRate is still cleared below.
                                                if (data.Qty >= Convert.ToDecimal(subEle.Attribute("Qty").Value))
                                                {
                                                    count++;
                                                    // Free units already given are left out of the
                                                    // discounted quantity.
                                                    var totData = data.Qty - data.GivenFreeQty;
                                                    var neededCount = Convert.ToDecimal(subEle.Attribute("Qty").Value);
                                                    var discPercentage = (decimal)0;
                                                    var disc = (decimal)0;
                                                    if (subEle.Attribute("DiscPercentage") != null)
                                                    {
                                                        Decimal.TryParse(subEle.Attribute("DiscPercentage").Value, out discPercentage);
                                                    }

                                                    if (subEle.Attribute("Discount") != null)
                                                    {
                                                        Decimal.TryParse(subEle.Attribute("Discount").Value, out disc);
                                                    }

                                                    // The percentage path replaces any earlier Disc. It
                                                    // takes quantity net of given free units, times
                                                    // rate, times percent, rounded to 2 places. For
                                                    // example, Qty 5, GivenFreeQty 1, Rate 100 and 10%
                                                    // give 4 × 100 × 10 / 100 = 40.
                                                    if (discPercentage > 0)
                                                    {
                                                        data.Disc = Math.Round((data.Qty - data.GivenFreeQty) * data.Rate * Convert.ToDecimal(subEle.Attribute("DiscPercentage").Value) / 100, 2);
                                                    }
                                                    else
                                                    {
                                                        // This flat path runs for a second qualifying entry
                                                        // when the quantity is not a whole number of sets.
                                                        // The current per-unit discount is carried as
                                                        // freeQty, and one unit leaves the count when it is
                                                        // positive. The rest is priced per set. For example,
                                                        // Disc 25 over 5 units, a set of 2 and Discount 10
                                                        // give freeQty 5; 4 units make 2 sets, so Disc = 5 +
                                                        // 20 = 25.
                                                        if (totData % neededCount != 0 && count > 1)
                                                        {
                                                            var freeQty = data.Disc / totData;
                                                            if (freeQty > 0)
                                                                totData = totData - 1;
                                                            var count1 = totData / neededCount;

                                                            data.Disc = freeQty + (count1 * disc);
                                                        }
                                                        else
                                                        {
                                                            // Otherwise Disc is the number of sets times the
                                                            // flat Discount. The division is decimal, so partial
                                                            // sets count: 5 units, a set of 2 and Discount 10
                                                            // give 2.5 × 10 = 25.
                                                            var count1 = totData / neededCount;
                                                            data.Disc = count1 * disc;
                                                        }
                                                    }
                                                }

                                                // DiscRate is cleared for every matching paid row,
                                                // whether or not its quantity reached the threshold.
                                                data.DiscRate = 0;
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
        /// Decides whether child xele lets scheme dataXele apply in the header's branch. A scheme
        /// with no Branch child applies everywhere. When it has one, any non-Branch child returns
        /// false and a Branch element with no children returns true. Otherwise the result is true
        /// only if one of its children carries a BranchId equal to the header branch id. Children
        /// without BranchId are skipped, so a Branch element whose children all lack it returns
        /// false.
        /// </summary>
        private bool BranchValidationForSchemesAndOffers(XElement dataXele, XElement xele)
        {
            var isBranch = false;
            // Checking Branch
            if (dataXele.Element("Branch") != null)
            {
                if (xele.Name.ToString() == "Branch")
                {
                    if (xele != null && xele.HasElements)
                    {
                        foreach (var subEle in xele.Elements())
                        {
                            if (subEle.Attribute("BranchId") != null)
                            {
                                if (_viewModel._headerData.Branch.Id.Equals(Convert.ToInt64(subEle.Attribute("BranchId").Value)))
                                {
                                    isBranch = true;
                                    break;
                                }
                                else
                                    isBranch = false;
                            }
                        }
                    }
                    else
                        isBranch = true;
                }
            }
            else
                isBranch = true;
            return isBranch;
        }

        /// <summary>
        /// Applies the barcode rule for scheme entries. Entries not marked IsBarcodeWise=1 match
        /// any barcode. Marked entries match only when EANCode equals the row's barcode ignoring
        /// case, and a missing EANCode compares as an empty string.
        /// </summary>
        private bool ValidationForApplyDiscSchemes(XElement xele, PrivoLia.AccountingPOSBodyDataNew data)
        {
            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                string code = string.Empty;
                // if new multi barcodes of the same product if entered and currently selected also then apply barcode wise ratio
                if (xele.Attribute("EANCode") != null)
                    code = xele.Attribute("EANCode").Value;
                if (code.ToLower().Equals(data.Barcode.ToLower()))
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
        /// Adds combo discounts to body rows after bodyData's product is entered. A combo qualifies
        /// when one of its entries names bodyData's product, passing the barcode rule, and every
        /// entry's available quantity covers its Qty. Complete sets are then counted. Each body row
        /// of a combo product gets its per-unit Discount on up to that many units, applied only if
        /// the resulting Disc stays within Gross. Any exception, such as malformed XML or a bad
        /// number, ends the method silently.
        /// </summary>
        private void ApplyComboSchemes(PrivoLia.AccountingPOSBodyDataNew bodyData)
        {
            try
            {
                if (Constants.LoginUserOptions.EnableProductWiseSchemes && bodyData != null)
                {
                    // here apply combo schemes.
                    if (!string.IsNullOrEmpty(comboSchemeDataNew))
                    {
                        if (_viewModel._bodyDataSource.Count() > 0)
                        {
                            // The root's grandchildren are the combos; each carries SelectAll and
                            // its product entries, filtered by branch as elsewhere.
                            var xEle = XElement.Parse(comboSchemeDataNew);
                            bool isCombo = false;
                            List<XElement> comboList = new List<XElement>();
                            foreach (var xEl in xEle.Elements())
                            {
                                foreach (var subEle in xEl.Elements())
                                {
                                    var selectAll = 0;
                                    var isAllBranches = false;

                                    if (subEle.Attribute("SelectAll") != null)
                                        selectAll = Convert.ToInt32(subEle.Attribute("SelectAll").Value);
                                    if (selectAll == 1)
                                        isAllBranches = true;

                                    foreach (var element in subEle.Elements())
                                    {
                                        if (!isAllBranches)
                                            isAllBranches = BranchValidationForSchemesAndOffers(subEle, element);
                                        if (isAllBranches && element.Attribute("ProductId") != null && element.Attribute("Qty") != null && element.Attribute("Discount") != null)
                                        {
                                            if (bodyData.Product.Id.Equals(Convert.ToInt64(element.Attribute("ProductId").Value)) && ValidationForApplyDiscSchemes(element, bodyData))
                                            {
                                                // A combo is added once for every entry that names
                                                // the product, so it can appear more than once in
                                                // comboList.
                                                comboList.Add(subEle);
                                            }
                                        }
                                    }
                                }
                            }

                            if (comboList != null && comboList.Count > 0)
                            {
                                foreach (var xele in comboList)
                                {
                                    // list maps each product in this combo to its available
                                    // quantity. A combo naming the same ProductId twice makes Add
                                    // throw, and the outer catch turns that into a silent exit.
                                    Dictionary<long, decimal> list = new Dictionary<long, decimal>();
                                    foreach (var subEle in xele.Elements())
                                    {
                                        if (subEle.Attribute("ProductId") != null && subEle.Attribute("Qty") != null)
                                        {
                                            int bodyCount = 0;
                                            // GetAvailbleQtyForComboSchemes returns a quantity
                                            // and, through bodyCount, a count. A count of zero or
                                            // less, or a quantity below the entry's Qty, rules the
                                            // whole combo out.
                                            var availabelQty = GetAvailbleQtyForComboSchemes(subEle, out bodyCount);
                                            if (bodyCount <= 0 || availabelQty < Convert.ToDecimal(subEle.Attribute("Qty").Value))
                                            {
                                                isCombo = false;
                                                break;
                                            }

                                            // isCombo is shared across combos, so it is set again
                                            // on every entry. A combo with no ProductId/Qty
                                            // entries leaves list empty and is skipped by the
                                            // check below.
                                            isCombo = true;
                                            list.Add(Convert.ToInt64(subEle.Attribute("ProductId").Value), availabelQty);
                                        }
                                    }

                                    if (isCombo && list != null && list.Count > 0)
                                    {
                                        Dictionary<long, decimal> usedList = new Dictionary<long, decimal>();
                                        // Consumes one set of every combo product per pass until
                                        // some product cannot cover a full set, and tallies the
                                        // consumed quantities in usedList. Suppose A needs 2 and
                                        // has 5, and B needs 1 and has 3. Pass 1 leaves A=3, B=2.
                                        // Pass 2 leaves A=1, B=1. Pass 3 does not run because A
                                        // has too little left. usedList ends as A=4, B=2, which is
                                        // two complete sets. Only the current combo is walked.
                                        while (!list.Values.Contains(0) && xele.Elements().Where(r => r.Attribute("ProductId") != null && r.Attribute("Qty") != null).All(r => list[Convert.ToInt64(r.Attribute("ProductId").Value)] >= Convert.ToDecimal(r.Attribute("Qty").Value)))
                                        {
                                            // Dictionary values are replaced by Remove followed by
                                            // Add with the same key. Each entry subtracts its Qty
                                            // from the remaining amount and adds it to usedList.
                                            // The loop condition also stops as soon as any
                                            // product's remaining amount reaches exactly 0.
                                            foreach (var ele in xele.Elements())
                                            {
                                                if (ele.Attribute("ProductId") != null && ele.Attribute("Qty") != null)
                                                {
                                                    if (list.Keys.Contains(Convert.ToInt64(ele.Attribute("ProductId").Value)))
                                                    {
                                                        var qty = list.Where(x => x.Key.Equals(Convert.ToInt64(ele.Attribute("ProductId").Value))).Sum(x => x.Value);
                                                        qty = qty - Convert.ToDecimal(ele.Attribute("Qty").Value);
                                                        if (qty < 0)
                                                        {
                                                            qty = 0;
                                                            list.Remove(Convert.ToInt64(ele.Attribute("ProductId").Value));
                                                            list.Add(Convert.ToInt64(ele.Attribute("ProductId").Value), qty);
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            list.Remove(Convert.ToInt64(ele.Attribute("ProductId").Value));
                                                            list.Add(Convert.ToInt64(ele.Attribute("ProductId").Value), qty);
                                                        }

                                                    }
                                                    if (usedList.Keys.Contains(Convert.ToInt64(ele.Attribute("ProductId").Value)))
                                                    {
                                                        var qty = usedList.Where(x => x.Key.Equals(Convert.ToInt64(ele.Attribute("ProductId").Value))).Sum(x => x.Value);
                                                        qty = qty + Convert.ToDecimal(ele.Attribute("Qty").Value);
                                                        usedList.Remove(Convert.ToInt64(ele.Attribute("ProductId").Value));
                                                        usedList.Add(Convert.ToInt64(ele.Attribute("ProductId").Value), qty);
                                                    }
                                                    else
                                                        usedList.Add(Convert.ToInt64(ele.Attribute("ProductId").Value), Convert.ToDecimal(ele.Attribute("Qty").Value));
                                                }
                                            }
                                        }

                                        // Nothing is applied when no complete set was consumed.
                                        if (usedList.Sum(x => x.Value) != 0)
                                        {
                                            using (var viewModelData = _viewModel._bodyDataSource.GetEnumerator())
                                            {
                                                while (viewModelData.MoveNext())
                                                {
                                                    var data = viewModelData.Current;
                                                    // qty is how many units of this row's product the
                                                    // complete sets used. Rows of products outside the
                                                    // combo get 0 and are left alone.
                                                    var qty = usedList.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value);
                                                    var discount = (decimal)0;
                                                    // The per-unit discount comes from the first entry
                                                    // for this product across every combo in comboList,
                                                    // not only the current one.
                                                    foreach (var element in comboList.Elements())
                                                    {
                                                        if (element.Attribute("ProductId") != null && element.Attribute("Discount") != null)
                                                        {
                                                            if (element.Attribute("ProductId").Value.Equals(data.Product.Id.ToString()))
                                                            {
                                                                discount = Convert.ToDecimal(element.Attribute("Discount").Value);
                                                                break;
                                                            }
                                                        }
                                                        
                                                    }
                                                    // Rows opt out through ApplyComboSchemes. Each row
                                                    // is compared with the whole used quantity, so its
                                                    // discounted units are the smaller of its Qty and
                                                    // qty.
                                                    if (qty > 0 && discount > 0 && data.ApplyComboSchemes)
                                                    {
                                                        // On first application the combo discount is added
                                                        // to any existing Disc, provided the sum stays
                                                        // within Gross. For example, Qty 3, used 4, Discount
                                                        // 5, Disc 10 and Gross 300 give 10 + 3 × 5 = 25.
                                                        if (data.IsComboSchemeApplied == false)
                                                        {
                                                            if (data.Qty < qty)
                                                            {
                                                                if ((data.Disc + (data.Qty * discount)) <= data.Gross)
                                                                {
                                                                    data.Disc = data.Disc + (data.Qty * discount);
                                                                    data.IsComboSchemeApplied = true;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if ((data.Disc + (qty * discount)) <= data.Gross)
                                                                {
                                                                    data.Disc = data.Disc + (qty * discount);
                                                                    data.IsComboSchemeApplied = true;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Once applied, later calls replace Disc with the
                                                            // combo amount alone rather than adding it again,
                                                            // and any other discount on the row is not kept.
                                                            if (data.Qty < qty)
                                                            {
                                                                if ((data.Qty * discount) <= data.Gross)
                                                                {
                                                                    data.Disc =(data.Qty * discount);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if ((qty * discount) <= data.Gross)
                                                                {
                                                                    data.Disc = (qty * discount);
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
    }
}

#pragma warning restore 1591
