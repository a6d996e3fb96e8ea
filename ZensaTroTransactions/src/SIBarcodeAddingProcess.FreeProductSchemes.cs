/*
 * Decides whether a scanned product qualifies for free-product schemes and, when the user
 * confirms, adds the chosen free items to the transaction body.
 * ApplySchemesAndOffersForFreeProducts walks the scheme XML held in SMSchemesTypes and matches
 * each entry against the scanned product, brand or category. It collects the entries whose
 * threshold is reached, counting the quantity already in the body plus the scanned quantity.
 * Product matches open FISchemesFreeProductUC directly, while brand and category matches go
 * through GetFreeProductsPopup, with GetFreeproductsList doing their threshold check.
 * FillingFreeProductsDataToBody takes a collection of gift rows and merges each selected one into
 * a matching body row or adds it as a new row. It then recalculates every row and the body
 * summary.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using System.Xml.Linq;
using System.Data;

using ZendaVan;
using TalleTor;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using GarlaRex.Helpers;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.InfinitySchemes;
using Constants = TalleTor.Constants;
using FreeProductsBodyData = PrivoLia.AccountingGiftProductsBodyData;


namespace ZensaTro.Transactions
{
    public partial struct SIBarcodeAddingProcess
    {
        #region Free product schemes

        /// <summary>
        /// Result: with the option off, no scheme XML, or no entry matching the product, brand or
        /// category, it returns true with isFree false. On the product path it returns true with
        /// isFree true only when the dialog is confirmed, and false in every other case. On the
        /// brand and category paths the result is whatever GetFreeProductsPopup returns. reason is
        /// always left empty here.
        /// </summary>
        internal bool ApplySchemesAndOffersForFreeProducts(long productId, decimal qty, out bool isFree, string barcode, out string reason,long brandId,long categoryId,out int schemeProType,
            SMSchemesTypes _sms, FTransFeaturesData configData)
        {
            reason = string.Empty;
            // schemeProType is set only when an entry matches the scanned product, brand or
            // category, so after the loop it names the kind of the entries that reqXEleList
            // holds.
            schemeProType = 0;
            // Overwritten by each scheme element that carries SchemeType, so it ends holding the
            // last such value, which is passed on to the brand and category popup.
            int schemType = 0;
            // Acts as a lock on the first kind of match found: 1 for product, 2 for brand, 3 for
            // category. Once set, matching entries of the other kinds are ignored. For example, if
            // a product entry matches first (count 1), a later matching brand entry fails its
            // count check and adds nothing.
            int count = 0;
            if (Constants.LoginUserOptions.EnableProductWiseSchemes)
            {

                // The whole scheme scan is skipped, with true returned, when there are no scheme
                // elements to check.
                if (_sms.soFreeProXEleList != null && _sms.soFreeProXEleList.Count > 0)
                {
                    var grid = new LandevelDesignerHelper().GetBFD(FTabs.Body.ToString(), configData);
                    // Current transaction lines, used to add the quantity already entered for the
                    // product to the scanned quantity.
                    ObservableCollection<FTransDynamicData> _bodyDataSource = _dexHelp.GetBodyDataSource(grid);

                    List<XElement> reqXEleList = new List<XElement>();

                    List<XElement> fXEleList = new List<XElement>();
                    var schmeIdsEleList=_sms.soFreeProXEleList.Elements().ToList();
                    if (schmeIdsEleList != null && schmeIdsEleList.Count > 0)
                    {
                        // Typed schemes are sorted ascending by the numeric SchemeProType value.
                        // Convert.ToDecimal throws if that attribute is not numeric.
                        var shmes = schmeIdsEleList.Where(x => x.Attribute("SchemeProType") != null).ToList().OrderBy(x=> Convert.ToDecimal(x.Attribute("SchemeProType").Value)).ToList();
                        var orshmes = schmeIdsEleList.Where(x => x.Attribute("SchemeProType") == null).ToList();
                        // Both branches give the same order: schemes without SchemeProType first,
                        // in document order, then the typed ones in ascending type order. Because
                        // of this order, and because of the count lock, an untyped scheme that
                        // matches blocks brand and category entries that come later.
                        if (orshmes != null && orshmes.Count > 0)
                        {
                            foreach (var item in orshmes)
                            {
                                fXEleList.Add(item);
                            }
                            foreach (var item in shmes)
                            {
                                fXEleList.Add(item);
                            }
                        }
                        else
                        {
                            foreach (var item in shmes)
                            {
                                fXEleList.Add(item);
                            }
                        }
                    }
                    foreach (var xele in fXEleList)
                    {
                        // applyAll and isApply are reset for each scheme, so the branch check
                        // result of one scheme never carries over to the next.
                        int applyAll = 0;
                        bool isApply = false;
                        if (xele.Attribute("SelectAll") != null)
                            applyAll = Convert.ToInt32(xele.Attribute("SelectAll").Value);
                        if (xele.Attribute("SchemeType") != null)
                            schemType = Convert.ToInt32(xele.Attribute("SchemeType").Value);


                        if (applyAll == 1)
                            isApply = true;
                        foreach (var x1ele in xele.Elements())
                        {
                            if (!isApply)
                            {
                                // Branch check against the header Location id. Once one child
                                // passes, isApply stays true, and the remaining children of this
                                // scheme skip the check.
                                isApply = BranchValidationForSchemesAndOffers(xele, x1ele, configData._headerData.GetCMDTValue(FCols.Location.ToString()).Id);
                            }
                            if (isApply)
                            {
                                // These start at zero for every child. The brand and category
                                // paths pass them by value to GetFreeproductsList, which
                                // recomputes its own copies.
                                decimal givenQty = 0;
                                decimal avilQty = 0;
                                // Product-kind entries are those whose scheme has no SchemeProType
                                // or has it equal to Product. All three branches need ProductId,
                                // FreeProduct and Qty on the child.
                                if (x1ele.Attribute("ProductId") != null && x1ele.Attribute("FreeProduct") != null && x1ele.Attribute("Qty") != null &&
                                    (xele.Attribute("SchemeProType") == null ||
                                    (xele.Attribute("SchemeProType") != null && Convert.ToInt32(xele.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Product)))))
                                {
                                    // Barcode-wise entries must match both the product id and the
                                    // EAN code. The EAN comparison ignores case.
                                    if (x1ele.Attribute("IsBarcodeWise") != null && x1ele.Attribute("IsBarcodeWise").Value == "1" && x1ele.Attribute("EANCode") != null)
                                    {
                                        if (Convert.ToInt64(x1ele.Attribute("ProductId").Value).Equals(productId) && x1ele.Attribute("EANCode").Value.ToLower().Equals(barcode.ToLower()))
                                        {
                                            if (count == 0 || count == 1)
                                            {
                                                count = 1;
                                                schemeProType = Convert.ToInt32(SchemeOffersPropertyTypes.Product);
                                                // Only body rows with the same item and barcode
                                                // count here. Example: rows holding 2 and 1 of the
                                                // item, a scan of qty 1, and a Qty threshold of 4
                                                // give 1 + 3 = 4, which is at least 4, so the entry
                                                // is added.
                                                givenQty = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.Item.ToString()).Id.Equals(productId) &&
                                                    x.GetStringTValue(FCols.Barcode.ToString()).ToLower().Equals(barcode.ToLower())).Sum(x => x.GetDecimalTValue(FCols.Quantity.ToString()));
                                                avilQty = qty + givenQty;
                                                if (avilQty >= Convert.ToDecimal(x1ele.Attribute("Qty").Value))
                                                    reqXEleList.Add(x1ele);

                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Not barcode-wise, so body rows of the item are summed
                                        // whatever their barcode.
                                        if (Convert.ToInt64(x1ele.Attribute("ProductId").Value).Equals(productId))
                                        {
                                            if (count == 0 || count == 1)
                                            {
                                                count = 1;
                                                schemeProType = Convert.ToInt32(SchemeOffersPropertyTypes.Product);
                                                givenQty = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.Item.ToString()).Id.Equals(productId)).Sum(x => x.GetDecimalTValue(FCols.Quantity.ToString()));
                                                avilQty = qty + givenQty;
                                                if (avilQty >= Convert.ToDecimal(x1ele.Attribute("Qty").Value))
                                                    reqXEleList.Add(x1ele);

                                            }
                                        }
                                    }

                                }
                                else if (x1ele.Attribute("ProductId") != null && x1ele.Attribute("FreeProduct") != null && x1ele.Attribute("Qty") != null &&
                                    (xele.Attribute("SchemeProType") != null &&
                                    Convert.ToInt32(xele.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Brand))))
                                {
                                    var isbrandExist = IsProductExistInList(x1ele, productId);
                                    // For brand entries, the child's ProductId attribute is
                                    // compared with brandId, together with the integer that
                                    // IsProductExistInList returns. A return of 2 qualifies on its
                                    // own. A return of 1 qualifies only when the ids match.
                                    if ((Convert.ToInt64(x1ele.Attribute("ProductId").Value).Equals(brandId) && isbrandExist == 1) || isbrandExist == 2)
                                    {

                                        if (count == 0 || count == 2)
                                        {
                                            count = 2;
                                            schemeProType = Convert.ToInt32(SchemeOffersPropertyTypes.Brand);
                                            // The threshold check is done inside
                                            // GetFreeproductsList, which appends the entry to
                                            // reqXEleList when it qualifies.
                                            GetFreeproductsList(x1ele, givenQty, avilQty, qty, reqXEleList, schemeProType, brandId, productId, _bodyDataSource);

                                        }
                                    }
                                }
                                else if (x1ele.Attribute("ProductId") != null && x1ele.Attribute("FreeProduct") != null && x1ele.Attribute("Qty") != null &&
                                    (xele.Attribute("SchemeProType") != null &&
                                    Convert.ToInt32(xele.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Category))))
                                {
                                    var isEleExist = IsProductExistInList(x1ele, productId);
                                    // Same rule as the brand branch, with the child's ProductId
                                    // compared against categoryId.
                                    if ((Convert.ToInt64(x1ele.Attribute("ProductId").Value).Equals(categoryId) && isEleExist == 1) || isEleExist == 2)
                                    {

                                        if (count == 0 || count == 3)
                                        {
                                            count = 3;
                                            schemeProType = Convert.ToInt32(SchemeOffersPropertyTypes.Category);
                                            // categoryId is passed in the brandId parameter slot,
                                            // which GetFreeproductsList then matches against the
                                            // body's SchemeCategory column.
                                            GetFreeproductsList(x1ele, givenQty, avilQty, qty, reqXEleList, schemeProType, categoryId, productId, _bodyDataSource);

                                        }
                                    }
                                }
                            }
                        }


                    }
                    // Applying NFR Schemes
                    if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Product))
                    {
                        // An empty list means a product entry matched, but no threshold was
                        // reached.
                        if (reqXEleList != null && reqXEleList.Count > 0)
                        {
                            // The dialog is kept in the freePrUC field, and the qualifying entries
                            // and the scanned qty are passed to it.
                            freePrUC = new FISchemesFreeProductUC(reqXEleList, configData, qty);


                            // The dialog is shown only when its gift rows give a positive total of
                            // eligible free quantity. Otherwise the method returns false without
                            // showing anything.
                            if (freePrUC._giftDataSource.Sum(x => x.EligFreeQty) > 0)
                            {
                                // Modal, so the flags below are read after the user closes the
                                // window.
                                freePrUC.cwin.ShowDialog();
                                // Both the dialog's _okClicked and validClick must be set for the
                                // scan to count as free.
                                if (freePrUC._okClicked && freePrUC.validClick)
                                {
                                    isFree = true;
                                    return true;
                                }

                                if (freePrUC.cwin.OKClicked && freePrUC.validClick)
                                {

                                }
                            }
                            else
                            {
                                isFree = false;
                                return false;
                            }
                        }
                        else
                        {
                            isFree = false;
                            return false;
                        }
                        // Reached when the dialog was shown but not confirmed with both flags.
                        isFree = false;
                        return false;
                    }
                    //Applying Brand NFR Schemes
                    else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Brand))
                    {
                        // Brand and category share one popup. It receives the kind, the last
                        // SchemeType and the ids so that it can build its own gift rows.
                        return GetFreeProductsPopup(reqXEleList, qty, out isFree, barcode, reason, schemeProType, schemType, brandId, categoryId, productId, configData);
                    }
                    //Applying Category NFR Schemes
                    else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Category))
                    {
                        return GetFreeProductsPopup(reqXEleList, qty, out isFree, barcode, reason, schemeProType, schemType, brandId, categoryId, productId, configData);
                    }
                    else
                    {
                        // Any SchemeProType other than the three kinds means nothing matched, and
                        // the scan goes ahead as not free.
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
        /// Shows the brand/category free-product dialog. It returns true with isFree false when the
        /// list is empty or no row has eligible free quantity. It returns true with isFree true
        /// when the dialog is confirmed with both flags. It returns false only when the dialog was
        /// shown and not confirmed that way.
        /// </summary>
        private bool GetFreeProductsPopup(List<XElement> freeProlist, decimal qty,out bool isFree, string barcode, string reason,int schemeProType,
            int schemType, long brandId,long categoryId,long productId,FTransFeaturesData configData)
        {
            if (freeProlist != null && freeProlist.Count > 0)
            {

                // Kept in the freePrBrandUC field. The dialog gets the entries, the scanned qty,
                // the kind and all three ids.
                freePrBrandUC = new FISchemesFreeProductBrandUC(freeProlist, configData, qty, schemeProType, schemType, brandId, categoryId, productId);


                // As on the product path, a zero eligible total skips the dialog. Here, though,
                // the result is true rather than false.
                if (freePrBrandUC._giftDataSource.Sum(x => x.EligFreeQty) > 0)
                {
                    freePrBrandUC.cwin.ShowDialog();
                    if (freePrBrandUC._okClicked && freePrBrandUC.validClick)
                    {
                        isFree = true;
                        return true;
                    }

                    if (freePrBrandUC.cwin.OKClicked && freePrBrandUC.validClick)
                    {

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

            // Reached only after the dialog was shown without both _okClicked and validClick set.
            isFree = false;
            return false;
        }

        /// <summary>
        /// Threshold check for one brand or category entry. The body quantity of the scanned item
        /// within the given brand or category is added to qty, and the entry is appended when the
        /// total reaches its Qty. givenQty and avilQty arrive by value and are recomputed, so the
        /// caller's variables do not change. Example: brand rows of the item holding 3 and 1, a
        /// scan of 1, and Qty 5 give 5, so the entry is added.
        /// </summary>
        private void GetFreeproductsList(XElement xele, decimal givenQty, decimal avilQty, decimal qty, List<XElement> freeProlist,
            int schemeProType,long brandId,long productId, ObservableCollection<FTransDynamicData> _bodyDataSource)
        {
            // Any other schemeProType leaves the list unchanged.
            if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Brand))
            {
                givenQty = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.SchemeBrand.ToString()).Id.Equals(brandId) &&
                x.GetCMDTValue(FCols.Item.ToString()).Id.Equals(productId)).Sum(x => x.GetDecimalTValue(FCols.Quantity.ToString()));
                avilQty = qty + givenQty;
                if (avilQty >= Convert.ToDecimal(xele.Attribute("Qty").Value))
                    freeProlist.Add(xele);
            }
            else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Category))
            {

                // brandId holds the category id here, because the category caller passes
                // categoryId in this position.
                givenQty = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.SchemeCategory.ToString()).Id.Equals(brandId) &&
                x.GetCMDTValue(FCols.Item.ToString()).Id.Equals(productId)).Sum(x => x.GetDecimalTValue(FCols.Quantity.ToString()));
                avilQty = qty + givenQty;
                if (avilQty >= Convert.ToDecimal(xele.Attribute("Qty").Value))
                    freeProlist.Add(xele);
            }
        }

        /// <summary>
        /// Writes the selected gift rows into the body grid. Rows with Select other than 1, or with
        /// no product id, are skipped. The whole grid is recalculated once, after every gift row is
        /// placed.
        /// </summary>
        internal void FillingFreeProductsDataToBody(ObservableCollection<FreeProductsBodyData> _giftDataSource,int schmeProType, FTransFeaturesData configData)
        {
            var grid = new LandevelDesignerHelper().GetBFD(FTabs.Body.ToString(), configData);
            ObservableCollection<FTransDynamicData> _bodyDataSource = _dexHelp.GetBodyDataSource(grid);
            foreach (FreeProductsBodyData gfData in _giftDataSource)
            {
                if (gfData.Select == 1 && gfData.Product.Id > 0)
                {
                    var giftData = new List<FTransDynamicData>();
                    // In SM, garments or footwear mode, a gift merges only into a row with the
                    // same item, barcode, colour, size, MRP, sales rate, discount percentage and
                    // style number. Otherwise item, barcode, colour, size and Rate decide the
                    // match. Barcode and style number are compared ignoring case.
                    if (Constants.LoginUserOptions.EnableSM || Constants.LoginUserOptions.EnableGarments || Constants.LoginUserOptions.EnableFootwear)
                    {
                        giftData = _bodyDataSource.Where(x =>
                            x.GetCMDTValue(FCols.Item.ToString()).Id.Equals(gfData.Product.Id) &&
                            x.GetStringTValue(FCols.Barcode.ToString()).ToLower().Equals(gfData.Barcode.ToLower()) &&
                            x.GetCMDTValue(FCols.Color.ToString()).Id.Equals(gfData.Color.Id) &&
                            x.GetCMDTValue(FCols.Size.ToString()).Id.Equals(gfData.Size.Id) &&
                            x.GetDecimalTValue(FCols.MRP.ToString()).Equals(gfData.MRP) &&
                            x.GetDecimalTValue(FCols.Rate.ToString()).Equals(gfData.SalesRate) &&
                            x.GetDecimalTValue(FCols.Discount.ToString()).Equals(gfData.SaleDiscPercentage) &&
                            x.GetStringTValue(FCols.StyleNo.ToString()).ToLower().Equals(gfData.StyleNo.ToLower())
                            ).ToList();
                    }
                    else
                    {
                        giftData = _bodyDataSource.Where(x =>
                            x.GetCMDTValue(FCols.Item.ToString()).Id.Equals(gfData.Product.Id) &&
                            x.GetStringTValue(FCols.Barcode.ToString()).ToLower().Equals(gfData.Barcode.ToLower()) &&
                            x.GetCMDTValue(FCols.Color.ToString()).Id.Equals(gfData.Color.Id) &&
                            x.GetCMDTValue(FCols.Size.ToString()).Id.Equals(gfData.Size.Id) &&
                            x.GetDecimalTValue(FCols.Rate.ToString()).Equals(gfData.Rate)
                            ).ToList();
                    }

                    // Only the first matching row is updated, even when several rows match.
                    if (giftData != null && giftData.Count > 0)
                    {
                        // The gift quantity is added to the row, and NetTotal is rebuilt as
                        // Quantity × Rate. Example: 2 in the row plus a gift of 1 at rate 50 gives
                        // 3 and a NetTotal of 150.
                        decimal addedQty = giftData[0].GetDecimalTValue(FCols.Quantity.ToString()) + gfData.Qty;
                        giftData[0].AssignKeyValue(FCols.Quantity.ToString(), addedQty);
                        giftData[0].AssignKeyValue(FCols.NetTotal.ToString(), giftData[0].GetDecimalTValue(FCols.Quantity.ToString())
                            * giftData[0].GetDecimalTValue(FCols.Rate.ToString()));
                    }
                    else
                    {
                        // A new row starts from the default dictionary of the body grid's columns,
                        // so every column key exists before the assignments.
                        FTransDynamicData giftdata = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(new FIDevExpHelper().GetBodyDict(grid)));
                        giftdata.AssignKeyValue(FCols.Barcode.ToString(), gfData.Barcode);
                        giftdata.AssignKeyValue(FCols.Item.ToString(), gfData.Product);
                        giftdata.AssignKeyValue(FCols.Quantity.ToString(), gfData.Qty);
                        giftdata.AssignKeyValue(FCols.SchemeBrand.ToString(), gfData.Brand);
                        giftdata.AssignKeyValue(FCols.SchemeCategory.ToString(), gfData.Category);
                        giftdata.AssignKeyValue(FCols.SchemeSubCategory.ToString(), gfData.SubCategory);
                        giftdata.AssignKeyValue(FCols.BatchNo.ToString(), gfData.ConsignmentNo);
                        giftdata.AssignKeyValue(FCols.PartNo2.ToString(), gfData.PartNo2);
                        giftdata.AssignKeyValue(FCols.Color.ToString(), gfData.Color);
                        giftdata.AssignKeyValue(FCols.Size.ToString(), gfData.Size);
                        giftdata.AssignKeyValue(FCols.SizeGroup.ToString(), gfData.Type);
                        if(gfData.Rate>0)
                        giftdata.AssignKeyValue(FCols.Rate.ToString(), gfData.Rate);
                        giftdata.AssignKeyValue(FCols.MRP.ToString(), gfData.MRP);
                        // This assignment follows the conditional Rate assignment above, so the
                        // row's Rate ends as SalesRate, and NetTotal below is computed from it.
                        giftdata.AssignKeyValue(FCols.Rate.ToString(), gfData.SalesRate);
                        giftdata.AssignKeyValue(FCols.Discount.ToString(), gfData.SaleDiscPercentage);
                        giftdata.AssignKeyValue(FCols.StyleNo.ToString(), gfData.StyleNo);
                        giftdata.AssignKeyValue(FCols.NetTotal.ToString(), giftdata.GetDecimalTValue(FCols.Quantity.ToString())
                            * giftdata.GetDecimalTValue(FCols.Rate.ToString()));
                        // Tags the new row with the kind of scheme that produced it. For product
                        // and brand, the flag key is added when the row dictionary lacks it.
                        if (schmeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Product))
                        {
                            if (giftdata._MyDict.ContainsKey("IsQtyProductWiseApply"))
                                giftdata.AssignKeyValue("IsQtyProductWiseApply", true);
                            else
                                giftdata.AddMemberToDict("IsQtyProductWiseApply", FDataTypes.boolean.ToString(), true);
                        }

                        else if (schmeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Brand))
                        {

                            if (giftdata._MyDict.ContainsKey("IsQtyBrandWiseApply"))
                                giftdata.AssignKeyValue("IsQtyBrandWiseApply", true);
                            else
                                giftdata.AddMemberToDict("IsQtyBrandWiseApply", FDataTypes.boolean.ToString(), true);
                        }
                        else if (schmeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Category))
                        {

                            // For category, the flag is set only when the dictionary already has
                            // the key. Nothing is added when it is missing.
                            if (giftdata._MyDict.ContainsKey("IsQtyCatgoryWiseApply"))
                                giftdata.AssignKeyValue("IsQtyCatgoryWiseApply", true);
                        }
                        // Merged rows need no add, because they are already in the source.
                        _dexHelp.AddItemsToSource(grid, giftdata);
                    }
                }
            }
            var objc = new SMCalculationHelper();
            // Runs once over all rows after the additions, so totals and scheme-dependent values
            // reflect every merged or added gift before the summary is refreshed.
            objc.SMCalculationsForAllRows(grid, configData._headerData, false, true, true, false);
            _dexHelp.UpdateBodySummaryData(grid);
        }
        #endregion
    }
}
