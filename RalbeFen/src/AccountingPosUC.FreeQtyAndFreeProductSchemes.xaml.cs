/*
 * Applies free-quantity and free-product schemes to the bill rows held in
 * _viewModel._bodyDataSource. Scheme definitions arrive as XML trees in sciFreeProXele and
 * soFreeProXEleList. Each scheme is checked by branch, then by matching product, brand or
 * category, and then by paid quantity, and the matching elements are collected. The collected
 * elements go to a gift popup, and gifts the user confirms are merged into an existing free row or
 * added as new rows flagged FreeQtyGiven, after which the bill summary is recalculated. A
 * confirmation through the window's own OK leads to an authentication dialog whose reason is
 * passed back to the caller, and a button opens a stock search report window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.Rules;
using PrivoLia;
using System.Data;
using TalleTor;
using PrinterSettings = System.Drawing.Printing.PrinterSettings;
using System.Windows.Documents;
using TalleTor.LandevelEnums;
using PrivoLia.Helpers;
using System.Media;
using RalbeFen.LandevelDynamicReports;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using SchemeOffersPropertyTypes = TalleTor.LandevelEnums.SchemeOffersPropertyTypes;

namespace RalbeFen
{
    public partial class AccountingPosUC : UserControl, ITransaction
    {
        #region ApplySchemesAndIncentivesOnFreeQtyNew

        /// <summary>
        /// Walks each scheme in sciFreeProXele and collects the BodyData elements that qualify for
        /// lastProduct. It then shows the free-product dialog and writes the selected gifts
        /// straight into the bill. Nothing happens when there are no schemes or the bill is empty.
        /// </summary>
        void ApplySchemesAndIncentivesOnFreeQtyNew(CommonMstData lastProduct)
        {
            if (sciFreeProXele != null && sciFreeProXele.Count > 0)
            {
                List<XElement> lstQualyList = new List<XElement>();

                if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    foreach (var xEle in sciFreeProXele.Elements())
                    {
                        // Reset for each top-level scheme, so a branch result never carries over
                        // from one scheme to the next.
                        int selectAllNew = 0;
                        bool isValidBranch = false;
                        // Flattens grandchildren, so HeaderData and BodyData are read in document
                        // order. The branch result set by the latest HeaderData applies to the
                        // BodyData after it, and a BodyData before any HeaderData is skipped
                        // because isValidBranch starts false.
                        foreach (var xele in xEle.Elements().Elements())
                        {
                            if (xele.Name.ToString() == "HeaderData")
                            {
                                // A SelectAll value other than 0 skips the branch check. Only 0
                                // triggers ValidationForBranch on the header.
                                selectAllNew = Convert.ToInt32(xele.Attribute("SelectAll").Value);

                                if (selectAllNew == 0)
                                {
                                    isValidBranch = ValidationForBranch(xele);
                                }
                                else { isValidBranch = true; }
                            }
                            else if (xele.Name.ToString() == "BodyData")
                            {
                                if (isValidBranch)
                                {
                                    // The scheme product may match either the product itself or
                                    // its parent, but the quantity summed below is always filtered
                                    // on lastProduct.Id.
                                    if (lastProduct.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))
                                        || lastProduct.ParentId.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)))
                                    {
                                        // The BodyData element is added once for each FreeProduct
                                        // child that has its own children. A BodyData with two
                                        // such children therefore appears twice in lstQualyList.
                                        foreach (var element in xele.Elements())
                                        {
                                            if (element != null && element.HasElements)
                                            {
                                                if (element.Name.ToString() == "FreeProduct")
                                                {
                                                    // Sums every paid line of the product, excluding lines
                                                    // already marked FreeQtyGiven, across lines of any
                                                    // barcode.
                                                    var freeQty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(lastProduct.Id) && !x.FreeQtyGiven).Sum(x => x.Qty);

                                                    // Example: with a scheme Qty of 5 and paid rows of 3
                                                    // and 2 for the product, 5 >= 5 and the BodyData
                                                    // qualifies. With rows totalling 4 it does not
                                                    // qualify.
                                                    if (freeQty >= Convert.ToDecimal(xele.Attribute("Qty").Value))
                                                    {
                                                        lstQualyList.Add(xele);
                                                    }
                                                }
                                            }
                                        }//element                                    
                                    }//add line
                                }//is valid branch
                            }
                        }//xele
                    }//xEle

                    // lstQualyList is created above and never null here, so only the count decides
                    // whether the dialog opens.
                    if (lstQualyList != null && lstQualyList.Count > 0)
                    {
                        AccPOSSCIFreeProductUC win = new AccPOSSCIFreeProductUC(_viewModel, lstQualyList, lastProduct);
                        win.txtBarcode.Focus();
                        // ShowDialog blocks until the dialog closes, so validClick and
                        // _giftDataSource are read only after the user has finished.
                        win.cwin.ShowDialog();

                        if (win.validClick)
                        {
                            foreach (var gfData in win._giftDataSource)
                            {
                                // Only gift rows the user ticked (Select == 1) that carry a real
                                // product id are written to the bill.
                                if (gfData.Select == 1 && gfData.Product.Id > 0)
                                {
                                    List<AccountingPOSBodyData> lstExistGfItms = new List<AccountingPOSBodyData>();
                                    // Merge key: same product, unit, barcode ignoring case, color,
                                    // size and rate, on a row already flagged FreeQtyGiven. A gift
                                    // therefore never merges into a paid row of the same product.
                                    lstExistGfItms = _viewModel._bodyDataSource.Where(x =>
                                        x.Product.Id.Equals(gfData.Product.Id) &&
                                        x.Unit.Id.Equals(gfData.Unit.Id) && x.Barcode.ToLower().Equals(gfData.Barcode.ToLower()) &&
                                        x.Color.Id.Equals(gfData.Color.Id) && x.Size.Id.Equals(gfData.Size.Id) &&
                                        x.Rate.Equals(gfData.Rate) && x.FreeQtyGiven).ToList();


                                    if (lstExistGfItms != null && lstExistGfItms.Count > 0)
                                    {
                                        // Example: an existing free row of 2 at rate 10 plus a
                                        // gift of 1 becomes Qty 3 and Disc 30. The whole value of
                                        // the free row is carried as discount.
                                        lstExistGfItms[0].Qty = lstExistGfItms[0].Qty + gfData.Qty;
                                        lstExistGfItms[0].Disc = lstExistGfItms[0].Qty * lstExistGfItms[0].Rate;
                                    }
                                    else
                                    {
                                        AccountingPOSBodyData posBodyData = new AccountingPOSBodyData(_viewModel);

                                        posBodyData.Barcode = gfData.Barcode;
                                        posBodyData.Product = gfData.Product;
                                        posBodyData.Unit = gfData.Unit;
                                        posBodyData.Qty = gfData.Qty;
                                        posBodyData.Brand = gfData.Brand;
                                        posBodyData.Category = gfData.Category;
                                        posBodyData.SubCategory = gfData.SubCategory;
                                        posBodyData.ConsignmentNo = gfData.ConsignmentNo;
                                        posBodyData.PartNo2 = gfData.PartNo2;
                                        posBodyData.Color = gfData.Color;
                                        posBodyData.Size = gfData.Size;
                                        posBodyData.Type = gfData.Type;
                                        posBodyData.SubType = gfData.SubType;
                                        posBodyData.Style = gfData.Style;
                                        posBodyData.Variant = gfData.Variant;
                                        posBodyData.SalesAccount = _viewModel._headerData.SalesAccount;
                                        posBodyData.Rate = gfData.Rate;
                                        posBodyData.PRate = gfData.PRate;
                                        posBodyData.MRP = gfData.MRP;
                                        posBodyData.SalesRate = gfData.SalesRate;
                                        posBodyData.MarginPercentage = gfData.MarginPercentage;
                                        posBodyData.SaleDiscPercentage = gfData.SaleDiscPercentage;
                                        posBodyData.RatioWithVAT = gfData.RatioWithVAT;
                                        posBodyData.RatioWithoutVAT = gfData.RatioWithoutVAT;
                                        // Convert.ToDateTime returns DateTime.MinValue for a null
                                        // ExpiryDate and throws on text it cannot parse.
                                        posBodyData.ExpiryDate = Convert.ToDateTime(gfData.ExpiryDate);
                                        posBodyData.Currency = gfData.Currency;
                                        posBodyData.ExchangeRate = gfData.ExchangeRate;
                                        // Disc here is Qty times the row's Gross. The merge branch
                                        // above uses Qty times Rate instead.
                                        posBodyData.Disc = posBodyData.Qty * posBodyData.Gross;
                                        // Setting FreeQtyGiven keeps this row out of the
                                        // paid-quantity sums used for scheme qualification and
                                        // makes it a merge target for later gifts.
                                        posBodyData.FreeQtyGiven = true;
                                        _viewModel._bodyDataSource.Add(posBodyData);

                                        // The row is locked only after it has been added, because
                                        // its index is looked up in the live collection.
                                        SetSchemeProductsInBodyToNonEditableMode(_viewModel._bodyDataSource.IndexOf(posBodyData));
                                    }
                                }
                            }

                            // Totals are recalculated only when the dialog ended with validClick
                            // set.
                            _viewModel.UpdateSummaryData();
                        }
                    }
                }
            }
        }

        #endregion

        #region ApplySchemesAndOffersForFreeProducts

        /// <summary>
        /// Returns false only when a free-product dialog was shown with eligible quantity and was
        /// neither confirmed nor authorised. Every other path returns true. isFree is true only
        /// when the user accepted the gifts, and schemeProType reports which kind of scheme
        /// (product, brand or category) matched, or 0.
        /// </summary>
        bool ApplySchemesAndOffersForFreeProducts(long productId, decimal qty, out bool isFree, string barcode, out string reason, long brandId, long categoryId, out int schemeProType)
        {
            // The out values are set first so that every return path, including the early ones,
            // leaves reason and schemeProType defined.
            reason = string.Empty;
            schemeProType = 0;
            // schemType is overwritten by each scheme that carries a SchemeType attribute, so the
            // popup receives the value of the last such scheme in the loop.
            int schemType = 0;
            // Local lock for the matched kind: 1 product, 2 brand, 3 category. Once it is set,
            // only elements of the same kind are collected. Example: if a brand element matches
            // first, later product elements are ignored because they require 0 or 1.
            int schemeproType = 0;
            if (LoginUserOptions.EnableProductWiseSchemes)
            {
                if (soFreeProXEleList != null && soFreeProXEleList.Count > 0)
                {
                    List<XElement> lstFreeProlist = new List<XElement>();
                    List<XElement> lstFreeProlistTemp = new List<XElement>();

                    List<XElement> lstFreeProlistTemp1 = soFreeProXEleList.Elements().ToList();
                    if (lstFreeProlistTemp1 != null && lstFreeProlistTemp1.Count > 0)
                    {
                        // Both branches below produce the same order: schemes without
                        // SchemeProType first, then the rest in ascending numeric SchemeProType.
                        // This order decides which kind claims the lock above.
                        var lstprotypenotnull = lstFreeProlistTemp1.Where(x => x.Attribute("SchemeProType") != null).OrderBy(x => Convert.ToDecimal(x.Attribute("SchemeProType").Value)).ToList();
                        var lstprotypenull = lstFreeProlistTemp1.Where(x => x.Attribute("SchemeProType") == null).ToList();

                        if (lstprotypenull != null && lstprotypenull.Count() > 0)
                        {
                            foreach (var nullproType in lstprotypenull)
                            {
                                lstFreeProlistTemp.Add(nullproType);
                            }

                            foreach (var ProType in lstprotypenotnull)
                            {
                                lstFreeProlistTemp.Add(ProType);
                            }
                        }
                        else
                        {
                            foreach (var ProType in lstprotypenotnull)
                            {
                                lstFreeProlistTemp.Add(ProType);
                            }
                        }
                    }

                    foreach (var xele in lstFreeProlistTemp)
                    {
                        int selectAll = 0;
                        bool isValidBranch = false;

                        // A scheme without a SelectAll attribute is treated as 0 and goes through
                        // branch validation.
                        if (xele.Attribute("SelectAll") != null)
                            selectAll = Convert.ToInt32(xele.Attribute("SelectAll").Value);

                        if (xele.Attribute("SchemeType") != null)
                            schemType = Convert.ToInt32(xele.Attribute("SchemeType").Value);

                        if (selectAll == 1)
                            isValidBranch = true;

                        // isValidBranch stays true for the remaining children of the scheme once
                        // any child validates. While the scheme has a Branch element, the children
                        // before it return false from the branch check and are skipped.
                        foreach (var element in xele.Elements())
                        {
                            if (!isValidBranch)
                                isValidBranch = BranchValidationForSchemesAndOffers(xele, element);

                            if (isValidBranch)
                            {
                                // Both values start at zero for each element. The brand and
                                // category paths pass these zeros on, and GetFreeproductsList
                                // computes its own totals.
                                decimal qtyProId = 0, qtyPro = 0;

                                // The product path applies when the scheme has no SchemeProType or
                                // its SchemeProType equals Product.
                                if (element.Attribute("ProductId") != null && element.Attribute("FreeProduct") != null
                                    && element.Attribute("Qty") != null && (xele.Attribute("SchemeProType") == null || (xele.Attribute("SchemeProType") != null
                                    && Convert.ToInt32(xele.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Product)))))
                                {
                                    // A barcode-wise element needs IsBarcodeWise "1" and an
                                    // EANCode. It matches on product id and barcode ignoring case,
                                    // and counts only paid rows with that same barcode.
                                    if (element.Attribute("IsBarcodeWise") != null && element.Attribute("IsBarcodeWise").Value == "1" && element.Attribute("EANCode") != null)
                                    {
                                        if ((Convert.ToInt64(element.Attribute("ProductId").Value).Equals(productId)) && (element.Attribute("EANCode").Value.ToLower().Equals(barcode.ToLower())))
                                        {
                                            if (schemeproType == 0 || schemeproType == 1)
                                            {
                                                schemeproType = 1;
                                                schemeProType = Convert.ToInt32(SchemeOffersPropertyTypes.Product);
                                                qtyProId = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(productId) && x.Barcode.ToLower().Equals(barcode.ToLower()) && !x.FreeQtyGiven).Sum(x => x.Qty);                                               
                                                // Example: with a scheme Qty of 6, 4 paid units of
                                                // the barcode already on the bill and 2 being added
                                                // gives 6, so the element is collected.
                                                qtyPro = qty + qtyProId;

                                                if (qtyPro >= Convert.ToDecimal(element.Attribute("Qty").Value))
                                                    lstFreeProlist.Add(element);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (Convert.ToInt64(element.Attribute("ProductId").Value).Equals(productId))
                                        {
                                            if (schemeproType == 0 || schemeproType == 1)
                                            {
                                                schemeproType = 1;
                                                schemeProType = Convert.ToInt32(SchemeOffersPropertyTypes.Product);
                                                // Without barcode matching, paid rows of the product
                                                // are counted across all barcodes.
                                                qtyProId = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(productId) && !x.FreeQtyGiven).Sum(x => x.Qty);
                                                qtyPro = qty + qtyProId;

                                                if (qtyPro >= Convert.ToDecimal(element.Attribute("Qty").Value))
                                                    lstFreeProlist.Add(element);
                                            }
                                        }
                                    }
                                }
                                else if (element.Attribute("ProductId") != null && element.Attribute("FreeProduct") != null
                                    && element.Attribute("Qty") != null && xele.Attribute("SchemeProType") != null && Convert.ToInt32(xele.Attribute("SchemeProType").Value)
                                    .Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Brand)))
                                {
                                    // A result of 2 qualifies on its own. A result of 1 qualifies
                                    // only when the element's ProductId attribute equals brandId,
                                    // because brand schemes store the brand id in that attribute.
                                    int validProduct = SOH.IsProductExistInList(element, productId);

                                    if ((Convert.ToInt64(element.Attribute("ProductId").Value).Equals(brandId) && validProduct == 1) || validProduct == 2)
                                    {
                                        if (schemeproType == 0 || schemeproType == 2)
                                        {
                                            schemeproType = 2;
                                            schemeProType = Convert.ToInt32(SchemeOffersPropertyTypes.Brand);
                                            // schemeProType is passed as the Brand value here,
                                            // which selects the brand sum in GetFreeproductsList.
                                            GetFreeproductsList(element, qtyProId, qtyPro, qty, lstFreeProlist, schemeProType, brandId, productId);
                                        }
                                    }
                                }
                                else if (element.Attribute("ProductId") != null && element.Attribute("FreeProduct") != null
                                    && element.Attribute("Qty") != null && xele.Attribute("SchemeProType") != null && Convert.ToInt32(xele.Attribute("SchemeProType").Value)
                                    .Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Category)))
                                {
                                    int validProduct = SOH.IsProductExistInList(element, productId);

                                    // Same rule as the brand path, except that ProductId is
                                    // compared with categoryId.
                                    if ((Convert.ToInt64(element.Attribute("ProductId").Value).Equals(categoryId) && validProduct == 1) || validProduct == 2)
                                    {
                                        if (schemeproType == 0 || schemeproType == 3)
                                        {
                                            schemeproType = 3;
                                            schemeProType = Convert.ToInt32(SchemeOffersPropertyTypes.Category);
                                            GetFreeproductsList(element, qtyProId, qtyPro, qty, lstFreeProlist, schemeProType, categoryId, productId);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Product schemes use AccPOSSchemesAndOffersFreeProductUC inline. Brand and
                    // category schemes go through GetFreeProductsPopup, which follows the same
                    // confirm-or-authenticate flow.
                    if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Product))
                    {
                        if (lstFreeProlist != null && lstFreeProlist.Count > 0)
                        {
                            // Kept in the freePrUC field, so the dialog and its _giftDataSource
                            // stay reachable after this method returns.
                            freePrUC = new AccPOSSchemesAndOffersFreeProductUC(lstFreeProlist, _viewModel, qty);
                            freePrUC.txtBarcode.Focus();

                            // Eligible free quantity is summed before the dialog is shown. When it
                            // is zero, no dialog appears and the method returns true with isFree
                            // false.
                            decimal freeQty = freePrUC._giftDataSource.Sum(x => x.EligFreeQty);

                            if (freeQty > 0)
                            {
                                freePrUC.cwin.ShowDialog();

                                // The control's own OK together with validClick means the gifts
                                // were accepted.
                                if (freePrUC._okClicked && freePrUC.validClick)
                                {
                                    isFree = true;
                                    return true;
                                }
                                else if (freePrUC.cwin.OKClicked && freePrUC.validClick)
                                {
                                    SchemesAndAuthenticationUC saUc = new SchemesAndAuthenticationUC();
                                    saUc.tbUserName.Focus();
                                    saUc.win.ShowDialog();

                                    if (saUc.win.OKClicked)
                                    {
                                        if (saUc.isValid)
                                        {
                                            reason = saUc._data.Reason;
                                            isFree = false;
                                            return true;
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

                        // Reached when the dialog is cancelled, or when authentication is
                        // cancelled or invalid. The caller receives false.
                        isFree = false;
                        return false;
                    }
                    else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Brand))
                    {
                        return GetFreeProductsPopup(lstFreeProlist, qty, out isFree, barcode, ref reason, schemeProType, schemType, brandId, categoryId, productId);
                    }
                    else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Category))
                    {
                        return GetFreeProductsPopup(lstFreeProlist, qty, out isFree, barcode, ref reason, schemeProType, schemType, brandId, categoryId, productId);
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
            else
            {
                isFree = false;
                return true;
            }
        }

        /// <summary>
        /// Shows FreeProductBrandPopUpUC for brand or category matches. Its return contract matches
        /// the product path: true with isFree true on acceptance, true with a reason after
        /// authorisation, true when nothing is eligible, and false otherwise.
        /// </summary>
        bool GetFreeProductsPopup(List<XElement> freeProlist, decimal qty, out bool isFree, string barcode, ref string reason, int schemeProType, int schemType, long brandId, long categoryId, long productId)
        {
            if (freeProlist != null && freeProlist.Count > 0)
            {
                // Kept in the freePrBrandUC field, so the dialog outlives this call.
                freePrBrandUC = new FreeProductBrandPopUpUC(freeProlist, _viewModel, qty, schemeProType, schemType, brandId, categoryId, productId);
                freePrBrandUC.txtBarcode.Focus();

                decimal freeQty = freePrBrandUC._giftDataSource.Sum(x => x.EligFreeQty);

                if (freeQty > 0)
                {
                    freePrBrandUC.cwin.ShowDialog();

                    if (freePrBrandUC._okClicked && freePrBrandUC.validClick)
                    {
                        isFree = true;
                        return true;
                    }
                    else if (freePrBrandUC.cwin.OKClicked && freePrBrandUC.validClick)
                    {
                        SchemesAndAuthenticationUC saUc = new SchemesAndAuthenticationUC();
                        saUc.tbUserName.Focus();
                        saUc.win.ShowDialog();

                        if (saUc.win.OKClicked)
                        {
                            if (saUc.isValid)
                            {
                                reason = saUc._data.Reason;
                                isFree = false;
                                return true;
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

            // Reached only after a dialog that was shown ended without acceptance or successful
            // authorisation.
            isFree = false;
            return false;
        }

        /// <summary>
        /// Adds xele to freeProlist when the paid quantity on the bill plus qty reaches the
        /// element's Qty. givenQty and avilQty are value parameters, so the totals computed here
        /// never reach the caller.
        /// </summary>
        void GetFreeproductsList(XElement xele, decimal givenQty, decimal avilQty, decimal qty, List<XElement> freeProlist, int schemeProType, long brandId, long productId)
        {
            if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Brand))
            {
                // Counts only paid rows that have both this brand and the same product, so other
                // products of the brand add nothing. Example: with a scheme Qty of 3, 1 paid unit
                // plus 2 being added reaches 3.
                givenQty = _viewModel._bodyDataSource.Where(x => x.Brand.Id.Equals(brandId) && x.Product.Id.Equals(productId) && !x.FreeQtyGiven).Sum(x => x.Qty);
                avilQty = qty + givenQty;

                if (avilQty >= Convert.ToDecimal(xele.Attribute("Qty").Value))
                    freeProlist.Add(xele);
            }
            else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Category))
            {
                // For category schemes the caller passes categoryId in the brandId parameter, so
                // this compares row categories with that id.
                givenQty = _viewModel._bodyDataSource.Where(x => x.Category.Id.Equals(brandId) && x.Product.Id.Equals(productId) && !x.FreeQtyGiven).Sum(x => x.Qty);
                avilQty = qty + givenQty;

                if (avilQty >= Convert.ToDecimal(xele.Attribute("Qty").Value))
                    freeProlist.Add(xele);
            }
        }

        /// <summary>
        /// Writes selected gift rows into the bill. Each gift either merges into a matching free
        /// row or becomes a new locked row flagged by scheme kind. Totals are recalculated
        /// afterwards.
        /// </summary>
        void FillingFreeProductsDataToBody(ObservableCollection<AccountingGiftProductsBodyData> _giftDataSource, int schmeProType)
        {
            foreach (var gfData in _giftDataSource)
            {
                if (gfData.Select == 1 && gfData.Product.Id > 0)
                {
                    List<AccountingPOSBodyData> lstExistGfItms = new List<AccountingPOSBodyData>();
                    
                    // With any of these options on, the merge key also requires matching MRP,
                    // PRate, SalesRate, expiry, margin, discount percentage, rack, style number
                    // and UPLUG. Otherwise a matching Rate is enough.
                    if(LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                    { 
                    lstExistGfItms = _viewModel._bodyDataSource.Where(x =>
                        x.Product.Id.Equals(gfData.Product.Id) &&
                        x.Unit.Id.Equals(gfData.Unit.Id) && x.Barcode.ToLower().Equals(gfData.Barcode.ToLower()) &&
                        x.Color.Id.Equals(gfData.Color.Id) && x.Size.Id.Equals(gfData.Size.Id) &&
                        x.MRP.Equals(gfData.MRP) && x.PRate.Equals(gfData.PRate) && x.SalesRate.Equals(gfData.SalesRate) &&
                        x.ExpiryDate.Equals(Convert.ToDateTime(gfData.ExpiryDate)) && x.MarginPercentage.Equals(gfData.MarginPercentage) && x.SaleDiscPercentage.Equals(gfData.SaleDiscPercentage)
                        && x.Rack.Id.Equals(gfData.Rack.Id) && x.StyleNo.ToLower().Equals(gfData.StyleNo.ToLower()) &&
                        x.UPLUG.Equals(gfData.UPLUG) && x.FreeQtyGiven && x.ByProduct.Id.Equals(gfData.FreeProduct.Id)).ToList();
                    }
                    else
                    {
                        lstExistGfItms = _viewModel._bodyDataSource.Where(x =>
                                                  x.Product.Id.Equals(gfData.Product.Id) &&
                                                  x.Unit.Id.Equals(gfData.Unit.Id) && x.Barcode.ToLower().Equals(gfData.Barcode.ToLower()) &&
                                                  x.Color.Id.Equals(gfData.Color.Id) && x.Size.Id.Equals(gfData.Size.Id) && 
                                                  x.Rate.Equals(gfData.Rate) && x.FreeQtyGiven && x.ByProduct.Id.Equals(gfData.FreeProduct.Id)).ToList();

                    }

                    if (lstExistGfItms != null && lstExistGfItms.Count > 0)
                    {
                        lstExistGfItms[0].Qty += gfData.Qty;
                        // Example: a free row of 1 at rate 20 plus a gift of 2 becomes Qty 3 and
                        // Disc 60.
                        lstExistGfItms[0].Disc = lstExistGfItms[0].Qty * lstExistGfItms[0].Rate;
                        // Balance is recomputed for the merged quantity from the header's branch,
                        // location and storage bin.
                        lstExistGfItms[0].Balance = lstExistGfItms[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, lstExistGfItms[0].Product);                                                                                          
                    }
                    else
                    {
                        AccountingPOSBodyData posBodyData = new AccountingPOSBodyData(_viewModel);

                        posBodyData.Barcode = gfData.Barcode;
                        posBodyData.Product = gfData.Product;
                        posBodyData.Unit = gfData.Unit;
                        posBodyData.Qty = gfData.Qty;
                        posBodyData.Brand = gfData.Brand;
                        posBodyData.Category = gfData.Category;
                        posBodyData.SubCategory = gfData.SubCategory;
                        posBodyData.ConsignmentNo = gfData.ConsignmentNo;
                        posBodyData.PartNo2 = gfData.PartNo2;
                        posBodyData.Color = gfData.Color;
                        posBodyData.Size = gfData.Size;
                        posBodyData.Type = gfData.Type;
                        posBodyData.SubType = gfData.SubType;
                        posBodyData.Style = gfData.Style;
                        posBodyData.Variant = gfData.Variant;
                        posBodyData.SalesAccount = _viewModel._headerData.SalesAccount;
                        
                        // A zero or negative gift rate is not copied, so the new row keeps
                        // whatever Rate it had after construction.
                        if(gfData.Rate > 0)
                        posBodyData.Rate = gfData.Rate;

                        posBodyData.PRate = gfData.PRate;
                        posBodyData.MRP = gfData.MRP;
                        posBodyData.SalesRate = gfData.SalesRate;
                        posBodyData.MarginPercentage = gfData.MarginPercentage;
                        posBodyData.SaleDiscPercentage = gfData.SaleDiscPercentage;
                        posBodyData.RatioWithVAT = gfData.RatioWithVAT;
                        posBodyData.RatioWithoutVAT = gfData.RatioWithoutVAT;
                        posBodyData.ExpiryDate = Convert.ToDateTime(gfData.ExpiryDate);
                        posBodyData.ExpiryDateString = gfData.ExpiryDate;
                        posBodyData.Currency = gfData.Currency;
                        posBodyData.ExchangeRate = gfData.ExchangeRate;
                        posBodyData.Rack = gfData.Rack;
                        posBodyData.StyleNo = gfData.StyleNo;
                        posBodyData.UPLUG = gfData.UPLUG;
                        // Disc uses Rate after the conditional copy above, so the row is fully
                        // discounted at that rate.
                        posBodyData.Disc = posBodyData.Qty * posBodyData.Rate;
                        posBodyData.FreeQtyGiven = true;

                        // Exactly one of these flags is set to match the scheme kind. Any other
                        // value sets none of them.
                        if (schmeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Product))
                        {
                            posBodyData.IsQtyProductWiseApply = true;
                        }
                        else if (schmeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Brand))
                        {
                            posBodyData.IsQtyBrandWiseApply = true;
                        }
                        else if (schmeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Category))
                        {
                            posBodyData.IsQtyCatgoryWiseApply = true;
                        }

                        // ByProduct is recorded because the merge keys above match on it for later
                        // gifts.
                        posBodyData.ByProduct = gfData.FreeProduct;
                        posBodyData.Balance = posBodyData.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, posBodyData.Product);
                        _viewModel._bodyDataSource.Add(posBodyData);

                        // The new row is made non-editable through its index in the live
                        // collection, which is only available after the Add.
                        SetSchemeProductsInBodyToNonEditableMode(_viewModel._bodyDataSource.IndexOf(posBodyData));
                    }
                }
            }

            // Runs even when no gift was selected.
            _viewModel.UpdateSummaryData();
        }

        /// <summary>
        /// Returns true when the scheme has no Branch element. When it does, returns true only if
        /// xele is that Branch element and either has no children or has a BranchId equal to the
        /// bill header's branch. Any other child gets false.
        /// </summary>
        bool BranchValidationForSchemesAndOffers(XElement dataXele, XElement xele)
        {
            bool isValid = false;

            if (dataXele.Element("Branch") != null)
            {
                if (xele.Name.ToString() == "Branch")
                {
                    if (xele != null && xele.HasElements)
                    {
                        foreach (var xele1 in xele.Elements())
                        {
                            if (xele1.Attribute("BranchId") != null)
                            {
                                // Example: with a header branch of 7 and Branch children carrying
                                // 3 and 7, the second child matches and the loop stops.
                                if (_viewModel._headerData.Branch.Id.Equals(Convert.ToInt64(xele1.Attribute("BranchId").Value)))
                                {
                                    isValid = true;
                                    break;
                                }
                                else
                                {
                                    isValid = false;
                                }
                            }
                        }
                    }
                    else
                        isValid = true;
                }
            }
            else
                isValid = true;

            return isValid;
        }

        #endregion

        #region Link Classes

        private void btnLSD_Click(object sender, RoutedEventArgs e)
        {
        }

        #endregion Link Classes

        /// <summary>
        /// Looks up the Stock Search menu item in the logged-in session's menu list. When the
        /// user's list lacks it, nothing opens.
        /// </summary>
        private void btnSS_Click(object sender, RoutedEventArgs e)
        {
            var data = TalleTor.Constants.LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals((Int32)MenuItemId.StockSearchReport)).ToList();
            if (data != null && data.Count > 0)
            {
                StockSearchReportUC suc = new StockSearchReportUC(data[0]);
                CustomWindow win = new CustomWindow(suc, "OK", "Cancel", "Stock Search");
                win.Width = 1000;
                win.Height = 650;
                // Show rather than ShowDialog, so the report window stays open alongside the sale
                // screen without blocking it.
                win.Show();
            }
        }
    }
}
