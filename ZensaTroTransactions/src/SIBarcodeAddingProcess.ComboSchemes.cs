/*
 * Works out combo scheme discounts and writes them onto the rows of a sales items list.
 * ApplyComboSchemes parses offers from an XML string and keeps those with an item that matches the
 * given row's product. It checks that the rows hold enough of every item in the offer, then counts
 * how many complete sets the rows cover. For each row it writes a per-unit discount times the
 * covered quantity into CustomColumn12, but only if the result stays within CustomColumn9.
 * GetAvailbleQtyForQtyInBaseDiscSchemeOnProType sums row quantity less given free quantity for a
 * product, category or brand, optionally narrowed to one barcode. ApplyMultiComboSchemesAndOffers
 * and ApplyDiscSchemes spread a discount over a product's rows in list order for whole multiples
 * of a scheme quantity.
 */
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelDesigner;
using ZendaVan;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace ZensaTro.Transactions
{
    public partial struct SIBarcodeAddingProcess
    {
        /// <summary>
        /// Returns how much of a scheme item the rows hold: the sum of Quantity minus GivenFreeQty
        /// over the matching rows. The ProductId attribute of xele must be present, because its
        /// Value is read unguarded. That number is compared with the product, category or brand
        /// column, according to schemeProType. When no branch matches, or no row does, the result
        /// is 0. Example: two matching rows with Quantity 5 and 3 and GivenFreeQty 1 and 0 give 7.
        /// </summary>
        public decimal GetAvailbleQtyForQtyInBaseDiscSchemeOnProType(ObservableCollection<FTransDynamicData> _bodyDataSource, XElement xele,
                                out string barcode, out bool isBarcodeWise, int schemeProType, long barcodeProductId)
        {
            decimal availQty = new decimal();
            barcode = string.Empty;
            isBarcodeWise = false;
            Int64 productId = 0;
            // productId holds a category id or a brand id when schemeProType asks for those, not
            // only a product id.
            productId = Convert.ToInt64(xele.Attribute(LandevelEnums.FCols.ProductId.ToString()).Value);

            // Barcode-wise items match only rows whose BarcodeNo equals the item's EANCode,
            // compared in lower case on both sides.
            if (xele.Attribute(LandevelEnums.FCols.IsBarcodeWise.ToString()) != null &&
                xele.Attribute(LandevelEnums.FCols.IsBarcodeWise.ToString()).Value == "1")
            {
                string eanCode = string.Empty;
                if (xele.Attribute(LandevelEnums.FCols.EANCode.ToString()) != null)
                    eanCode = xele.Attribute(LandevelEnums.FCols.EANCode.ToString()).Value;

                if (schemeProType == (int)LandevelEnums.SchemeOffersPropertyTypes.Product)
                {
                    availQty = _bodyDataSource.Where(x => x.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id.Equals(productId)
                        && x.GetStringTValue(LandevelEnums.FCols.BarcodeNo.ToString()).ToLower().Equals(eanCode.ToLower()))
                        .Sum(x => x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString())
                            - x.GetDecimalTValue("GivenFreeQty"));
                }
                else if (schemeProType == (int)LandevelEnums.SchemeOffersPropertyTypes.ProdCategory)
                {
                    // For categories, each row's ProductCategoryId is compared with the number
                    // read from the xele ProductId attribute.
                    availQty = _bodyDataSource.Where(x => x.GetCMDTValue(LandevelEnums.FCols.ProductCategoryId.ToString()).Id.Equals(productId)
                        && x.GetStringTValue(LandevelEnums.FCols.BarcodeNo.ToString()).ToLower().Equals(eanCode.ToLower()))
                    .Sum(x => x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty"));
                }
                else if (schemeProType == (int)LandevelEnums.SchemeOffersPropertyTypes.Brand)
                {
                    // For brands, each row's BrandId is compared with that same number.
                    availQty = _bodyDataSource.Where(x => x.GetCMDTValue(LandevelEnums.FCols.BrandId.ToString()).Id.Equals(productId)
                        && x.GetStringTValue(LandevelEnums.FCols.BarcodeNo.ToString()).ToLower().Equals(eanCode.ToLower()))
                    .Sum(x => x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty"));
                }

                // The out values are set for every barcode-wise item, even when schemeProType
                // matches none of the three types and availQty stays 0.
                isBarcodeWise = true;
                barcode = eanCode;

            }
            else
            {
                // Items that are not barcode-wise ignore BarcodeNo; for Product the sum covers
                // every row of that product.
                if (schemeProType == (int)LandevelEnums.SchemeOffersPropertyTypes.Product)
                {
                    availQty = _bodyDataSource.Where(x => x.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id.Equals(productId))
                        .Sum(x => x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty"));
                }
                else if (schemeProType == (int)LandevelEnums.SchemeOffersPropertyTypes.ProdCategory)
                {
                    // For categories the choice comes from the grandchildren of xele; an item with
                    // no grandchildren leaves the result at 0.
                    List<XElement> dclaxeles = xele.Elements().Elements().ToList();
                    if (dclaxeles != null && dclaxeles.Count > 0)
                    {
                        // When the first grandchild's ProductId is "1", every row of the category
                        // counts; otherwise only rows of barcodeProductId count, and only if some
                        // grandchild lists that product.
                        string isProductWise = dclaxeles[0].Attribute(LandevelEnums.FCols.ProductId.ToString()).Value;
                        if (!string.IsNullOrEmpty(isProductWise) && isProductWise == "1")
                        {
                            availQty = _bodyDataSource.Where(x => x.GetCMDTValue(LandevelEnums.FCols.ProductCategoryId.ToString()).Id.Equals(productId))
                            .Sum(x => x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty"));
                        }
                        else
                        {
                            // A grandchild qualifies when its ProductId equals barcodeProductId
                            // and is not 1, so the value 1 is never taken as a listed product
                            // here.
                            List<XElement> items = dclaxeles.Where(x => x.Attribute(LandevelEnums.SchemesFeatures.ProductId.ToString()) != null &&
                                Convert.ToInt64(x.Attribute(LandevelEnums.FCols.ProductId.ToString()).Value).Equals(barcodeProductId)
                                && Convert.ToInt64(x.Attribute(LandevelEnums.FCols.ProductId.ToString()).Value) != 1).ToList();

                            if (items != null && items.Count > 0)
                            {
                                // Rows must meet both conditions: they must be in the category and
                                // be of that product. Example: category rows of product 11
                                // (Quantity 2) and product 12 (Quantity 4) with barcodeProductId
                                // 11 give 2.
                                availQty = _bodyDataSource.Where(x => x.GetCMDTValue(LandevelEnums.FCols.ProductCategoryId.ToString()).Id.Equals(productId)
                                && x.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id.Equals(barcodeProductId))
                                .Sum(x => x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty"));
                            }
                        }

                    }

                }
                else if (schemeProType == (int)LandevelEnums.SchemeOffersPropertyTypes.Brand)
                {
                    // Brand schemes follow the same pattern as categories, with the brand column
                    // in place of the category column.
                    List<XElement> dclaxeles = xele.Elements().Elements().ToList();
                    if (dclaxeles != null && dclaxeles.Count > 0)
                    {
                        string isProductWise = dclaxeles[0].Attribute(LandevelEnums.SchemesFeatures.ProductId.ToString()).Value;
                        if (!string.IsNullOrEmpty(isProductWise) && isProductWise == "1")
                        {
                            availQty = _bodyDataSource.Where(x => x.GetCMDTValue(LandevelEnums.SchemesFeatures.BrandId.ToString()).Id.Equals(productId))
                                .Sum(x => x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty"));
                        }
                        else
                        {
                            List<XElement> Queryformula = dclaxeles.Where(x => x.Attribute(LandevelEnums.FCols.ProductId.ToString()) != null &&
                                Convert.ToInt64(x.Attribute(LandevelEnums.FCols.ProductId.ToString()).Value).Equals(barcodeProductId)
                                && Convert.ToInt64(x.Attribute(LandevelEnums.FCols.ProductId.ToString()).Value) != 1).ToList();

                            if (Queryformula != null && Queryformula.Count > 0)
                            {
                                availQty = _bodyDataSource.Where(x => x.GetCMDTValue(LandevelEnums.FCols.BrandId.ToString()).Id.Equals(productId)
                                && x.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id.Equals(barcodeProductId))
                                .Sum(x => x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty"));
                            }
                        }
                    }
                }
            }
            return availQty;
        }
        /// <summary>
        /// Finds the combo offers that contain the product of bodyData. For each one it checks that
        /// the rows hold enough of every offer item, counts the complete sets they cover and writes
        /// the matching discount amount into CustomColumn12 of the rows. Offers that fall short go
        /// to RemoveDiscWhileCSFailed instead. The whole sales items list is read from configData,
        /// not only bodyData, and its rows are changed in place.
        /// </summary>
        public void ApplyComboSchemes(FTransDynamicData bodyData, SMSchemesTypes _sms, FTransFeaturesData configData)
        {
            // Any exception, such as one from parsing comboSchemeDataNew or from Dictionary.Add
            // with a repeated key, ends the method silently. Rows already updated keep their new
            // values.
            try
            {
                List<XElement> schemesList = new List<XElement>();
                // Nothing happens unless product-wise schemes are enabled for the user and a row
                // is given.
                if (LoginUserOptions.EnableProductWiseSchemes && bodyData != null)
                {
                    // The rows come from the SalesItemsList tab through configData, and the list
                    // must be non-empty for any offer to be checked.
                    BFD bodyFacts = new LandevelDesignerHelper().GetBFD(FTabs.SalesItemsList.ToString(), configData);
                    ObservableCollection<FTransDynamicData> _bodyDataSource = _dexHelp.GetBodyDataSource(bodyFacts);
                    if (!string.IsNullOrEmpty(_sms.comboSchemeDataNew) && _bodyDataSource.Count() > 0)
                    {
                        // The XML is read at three levels: children of the root, offers below
                        // them, and items below each offer. Offers carry SelectAll, and items
                        // carry ProductId, Qty and Discount.
                        XElement mainEle = XElement.Parse(_sms.comboSchemeDataNew);
                        // The flag is declared outside the loops, so a value left from an earlier
                        // offer can remain. The dcs.Count check keeps that value from taking
                        // effect when an offer has no usable items.
                        bool isCombooSchemeApplicable = false;
                        foreach (XElement mainele in mainEle.Elements())
                        {
                            foreach (XElement firstele in mainele.Elements())
                            {
                                // SelectAll 1 makes the offer valid for every branch; otherwise
                                // each item is checked against the header's branch until one
                                // passes.
                                int isSelectAll = 0;
                                bool isSelectAllBool = false;
                                if (firstele.Attribute(LandevelEnums.SchemesFeatures.SelectAll.ToString()) != null)
                                    isSelectAll = Convert.ToInt32(firstele.Attribute(LandevelEnums.SchemesFeatures.SelectAll.ToString()).Value);

                                if (isSelectAll == 1)
                                    isSelectAllBool = true;

                                foreach (XElement xele in firstele.Elements())
                                {
                                    // Once one item passes the branch check, isSelectAllBool stays
                                    // true for the offer's later items, so they are not checked
                                    // again.
                                    if (!isSelectAllBool)
                                        isSelectAllBool = BranchValidationForSchemesAndOffers(firstele, xele, configData._headerData.GetCMDTValue(LandevelEnums.FCols.BranchId.ToString()).Id);

                                    // Items that lack ProductId, Qty or Discount never select an
                                    // offer.
                                    if (isSelectAllBool && xele.Attribute("ProductId") != null && xele.Attribute("Qty") != null &&
                                        xele.Attribute(LandevelEnums.SchemesFeatures.Discount.ToString()) != null)
                                    {
                                        // The offer is added once for each of its items that
                                        // matches bodyData's product and passes the barcode check,
                                        // so the same offer can appear more than once in
                                        // schemesList.
                                        if (bodyData.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))
                                            && ValidationToCheckIsBarcodeWiseSchemes(xele, bodyData))
                                        {
                                            schemesList.Add(firstele);
                                        }
                                    }
                                }
                            }
                        }
                        // Collected offers are checked and applied in turn against the same rows,
                        // so a later offer sees the CustomColumn12 values an earlier one wrote.
                        if (schemesList != null && schemesList.Count > 0)
                        {
                            foreach (XElement ele in schemesList)
                            {
                                // dcs maps each item's product id to the quantity available for
                                // it; two items with the same ProductId in one offer make Add
                                // throw.
                                Dictionary<long, decimal> dcs = new Dictionary<long, decimal>();
                                foreach (XElement elef in ele.Elements())
                                {
                                    if (elef.Attribute("ProductId") != null && elef.Attribute("Qty") != null)
                                    {
                                        int isBarcodedProCat = 0;
                                        // For the item to count, GetAvailbleQtyForComboSchemes
                                        // must report isBarcodedProCat above 0 as well as enough
                                        // quantity.
                                        decimal avaqty = GetAvailbleQtyForComboSchemes(elef, out isBarcodedProCat, _bodyDataSource);
                                        // One failing item ends the check for this offer and
                                        // leaves the flag false; for example, Qty 3 with 2
                                        // available stops it.
                                        if ((isBarcodedProCat > 0 && avaqty >= Convert.ToDecimal(elef.Attribute("Qty").Value)))
                                        {
                                            isCombooSchemeApplicable = true;
                                            dcs.Add(Convert.ToInt64(elef.Attribute("ProductId").Value), avaqty);
                                        }
                                        else
                                        {
                                            isCombooSchemeApplicable = false;
                                            break;
                                        }
                                    }
                                }

                                // Applying needs both the flag and at least one entry in dcs.
                                if (isCombooSchemeApplicable && dcs != null && dcs.Count > 0)
                                {
                                    Dictionary<long, decimal> dcallapplied = new Dictionary<long, decimal>();
                                    // Takes one combo set at a time out of the available
                                    // quantities until some product cannot cover a full set.
                                    // dcallapplied collects the total quantity per product that
                                    // the complete sets use. For example, A has 5 with Qty 2 and B
                                    // has 3 with Qty 1. Pass 1 leaves A 3, B 2 and applied A 2, B
                                    // 1. Pass 2 leaves A 1, B 1 and applied A 4, B 2. Pass 3 does
                                    // not run because A has too little left. The result is two
                                    // full sets: A 4, B 2.
                                    while (!dcs.Values.Contains(Convert.ToDecimal("0")) && ele.Elements().Where(r => r.Attribute("ProductId") != null && r.Attribute("Qty") != null).All(r => dcs[Convert.ToInt64(r.Attribute("ProductId").Value)] >= Convert.ToDecimal(r.Attribute("Qty").Value)))
                                    {
                                        // Only the items of the current offer ele are walked.
                                        foreach (XElement eleff in ele.Elements())
                                        {
                                            if (eleff.Attribute("ProductId") != null && eleff.Attribute("Qty") != null)
                                            {
                                                // The Where and Sum only read the single value
                                                // stored for this key, and the Remove followed by
                                                // Add replaces that value.
                                                if (dcs.Keys.Contains(Convert.ToInt64(eleff.Attribute("ProductId").Value)))
                                                {
                                                    decimal availQtym = dcs.Where(x => x.Key.Equals(Convert.ToInt64(eleff.Attribute("ProductId").Value)))
                                                        .Sum(x => x.Value);
                                                    availQtym -= Convert.ToDecimal(eleff.Attribute("Qty").Value);
                                                    // A shortfall pins the product to 0 and stops the
                                                    // pass, so items after it are not reduced. That 0
                                                    // then ends the while loop through its Contains
                                                    // check.
                                                    if (availQtym < 0)
                                                    {
                                                        availQtym = 0;
                                                        dcs.Remove(Convert.ToInt64(eleff.Attribute("ProductId").Value));
                                                        dcs.Add(Convert.ToInt64(eleff.Attribute("ProductId").Value), availQtym);
                                                        break;
                                                    }
                                                    dcs.Remove(Convert.ToInt64(eleff.Attribute("ProductId").Value));
                                                    dcs.Add(Convert.ToInt64(eleff.Attribute("ProductId").Value), availQtym);
                                                }

                                                // Each item that completes its step adds its Qty to
                                                // the running set quantity for its product.
                                                if (dcallapplied.Keys.Contains(Convert.ToInt64(eleff.Attribute("ProductId").Value)))
                                                {
                                                    decimal comboAppQty = dcallapplied.Where(x => x.Key.Equals(Convert.ToInt64(eleff.Attribute("ProductId").Value)))
                                                        .Sum(x => x.Value);
                                                    comboAppQty += Convert.ToDecimal(eleff.Attribute("Qty").Value);
                                                    dcallapplied.Remove(Convert.ToInt64(eleff.Attribute("ProductId").Value));
                                                    dcallapplied.Add(Convert.ToInt64(eleff.Attribute("ProductId").Value), comboAppQty);
                                                }
                                                else
                                                    dcallapplied.Add(Convert.ToInt64(eleff.Attribute("ProductId").Value),
                                                        Convert.ToDecimal(eleff.Attribute("Qty").Value));
                                            }

                                        }
                                    }
                                    // A total of 0 means no complete set was found, so no row
                                    // changes.
                                    if (dcallapplied.Sum(x => x.Value) != 0)
                                    {
                                        // Every row of the list is considered, not only bodyData;
                                        // rows whose product has no set quantity are left alone by
                                        // the check below.
                                        foreach (FTransDynamicData data in _bodyDataSource)
                                        {
                                            // applyDiscForPro is the total set quantity that this
                                            // offer found for the row's product.
                                            decimal applyDiscForPro = dcallapplied.Where(x => x.Key.Equals(data.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id)).Sum(x => x.Value);
                                            decimal comboDisc = 0;
                                            // The per-unit discount comes from the first item with
                                            // this product and a Discount attribute across all
                                            // collected offers, not only the current one.
                                            foreach (var item in schemesList.Elements())
                                            {
                                                if (item.Attribute(LandevelEnums.FCols.ProductId.ToString()) != null && item.Attribute(LandevelEnums.SchemesFeatures.Discount.ToString()) != null)
                                                {
                                                    if (item.Attribute(LandevelEnums.FCols.ProductId.ToString()).Value.Equals(data.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id.ToString()))
                                                    {
                                                        comboDisc = Convert.ToDecimal(item.Attribute(LandevelEnums.SchemesFeatures.Discount.ToString()).Value);
                                                        break;
                                                    }
                                                }

                                            }
                                            // Both a covered quantity and a positive discount are
                                            // needed. CustomColumn9 acts as a ceiling: each write
                                            // happens only if the new CustomColumn12 value would
                                            // not exceed it.
                                            if (applyDiscForPro > 0 && comboDisc > 0)
                                            {
                                                // The first combo application on a row adds to
                                                // whatever CustomColumn12 already holds and then
                                                // sets IsComboSchemeApplied. Later applications
                                                // overwrite CustomColumn12 instead, so repeated
                                                // calls do not stack the combo discount.
                                                if (!data.GetBooleanTValue("IsComboSchemeApplied"))
                                                {
                                                    // The discounted units are the smaller of the row's
                                                    // Quantity and the product's set quantity. Example:
                                                    // with set quantity 4 and discount 10, a row with
                                                    // Quantity 3 gets 30 and a row with Quantity 6 gets
                                                    // 40.
                                                    if (data.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) < applyDiscForPro)
                                                    {
                                                        if (data.GetDecimalTValue(LandevelEnums.FCols.CustomColumn12.ToString()) + data.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) * comboDisc
                                                            <= data.GetDecimalTValue(LandevelEnums.FCols.CustomColumn9.ToString()))
                                                        {
                                                            data.AssignKeyValue(LandevelEnums.FCols.CustomColumn12.ToString(), data.GetDecimalTValue(LandevelEnums.FCols.CustomColumn12.ToString()) + data.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) * comboDisc);
                                                            // Either call sets the flag to true; which one runs
                                                            // depends on whether the row's dictionary already
                                                            // has the key.
                                                            if (data._MyDict.ContainsKey("IsComboSchemeApplied"))
                                                                data.AddMemberToDict("IsComboSchemeApplied", LandevelEnums.FDataTypes.BoolType.ToString(), true);
                                                            else
                                                                data.AssignKeyValue("IsComboSchemeApplied", true);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (data.GetDecimalTValue(LandevelEnums.FCols.CustomColumn12.ToString()) + applyDiscForPro * comboDisc
                                                            <= data.GetDecimalTValue(LandevelEnums.FCols.CustomColumn9.ToString()))
                                                        {
                                                            data.AssignKeyValue(LandevelEnums.FCols.CustomColumn12.ToString(), data.GetDecimalTValue(LandevelEnums.FCols.CustomColumn12.ToString()) + applyDiscForPro * comboDisc);
                                                            if (data._MyDict.ContainsKey("IsComboSchemeApplied"))
                                                                data.AddMemberToDict("IsComboSchemeApplied", LandevelEnums.FDataTypes.BoolType.ToString(), true);
                                                            else
                                                                data.AssignKeyValue("IsComboSchemeApplied", true);
                                                        }
                                                    }

                                                }
                                                else
                                                {
                                                    // On a row already flagged, the amount replaces
                                                    // CustomColumn12 rather than being added to it; if
                                                    // the amount exceeds CustomColumn9, the old value
                                                    // stays.
                                                    if (data.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) < applyDiscForPro)
                                                    {
                                                        if (data.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) * comboDisc
                                                            <= data.GetDecimalTValue(LandevelEnums.FCols.CustomColumn9.ToString()))
                                                        {
                                                            data.AssignKeyValue(LandevelEnums.FCols.CustomColumn12.ToString(), data.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) * comboDisc);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (applyDiscForPro * comboDisc
                                                            <= data.GetDecimalTValue(LandevelEnums.FCols.CustomColumn9.ToString()))
                                                        {
                                                            data.AssignKeyValue(LandevelEnums.FCols.CustomColumn12.ToString(), applyDiscForPro * comboDisc);
                                                        }
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                                else
                                {
                                    // When the current offer fails, every item with ProductId and
                                    // Qty in every collected offer goes to
                                    // RemoveDiscWhileCSFailed, not just the failing offer's items.
                                    // Offers handled earlier in this loop are included.
                                    foreach (XElement mainele in schemesList)
                                    {
                                        foreach (XElement firstele in mainele.Elements())
                                        {

                                            if (firstele.Attribute("ProductId") != null && firstele.Attribute("Qty") != null)
                                            {
                                                RemoveDiscWhileCSFailed(firstele, _bodyDataSource);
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
        /// This method is to apply multi Schemes with Mapping Combo.
        /// </summary>
        /// <param name="schemesList">Schemes List</param>
        /// <param name="_bodyDataSource">Sales Items List Collection</param>
        private void ApplyMultiComboSchemesAndOffers(List<XElement> schemesList,
            ObservableCollection<FTransDynamicData> _bodyDataSource)
        {
            // Each product in the rows is handled once, even if it appears on several rows.
            List<long> productIds = _bodyDataSource.Select(x => x.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id).Distinct().ToList();
            foreach (long productId in productIds)
            {
                decimal discount = new decimal(), value = new decimal(), schQty = new decimal();
                // Only the first item across all offers that names this product and has a Discount
                // is used. The break ends the search whether or not a discount was written.
                foreach (XElement ele in schemesList.Elements())
                {
                    if (ele.Attribute(LandevelEnums.FCols.ProductId.ToString()) != null && ele.Attribute(LandevelEnums.SchemesFeatures.Discount.ToString()) != null)
                    {
                        if (ele.Attribute(LandevelEnums.FCols.ProductId.ToString()).Value.Equals(productId.ToString()))
                        {
                            // Qty is read without a null check, so the matching item must carry
                            // it.
                            schQty = Convert.ToDecimal(ele.Attribute("Qty").Value);
                            discount = Convert.ToDecimal(ele.Attribute(LandevelEnums.SchemesFeatures.Discount.ToString()).Value);
                            // qty is the product's total Quantity over all rows, with no
                            // GivenFreeQty subtracted.
                            decimal qty = _bodyDataSource.Where(x => x.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id.Equals(productId)).Sum(x => x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()));
                            // A scheme quantity of 0 or less skips the product, which also avoids
                            // dividing by zero.
                            if (schQty > 0)
                            {
                                // value counts whole sets. Example: a total of 7 with schQty 3
                                // gives Math.Floor(2.33) = 2, so 6 units get the discount.
                                value = Math.Floor(qty / schQty);
                                if (value >= 1)
                                {
                                    ApplyDiscSchemes(productId, value, schQty, discount, _bodyDataSource);
                                }
                                else
                                {
                                    // With less than one full set, any discount already on the
                                    // product's rows is reset to 0.
                                    foreach (FTransDynamicData data in _bodyDataSource)
                                    {
                                        if (data.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id.Equals(productId))
                                        {
                                            if (data.GetDecimalTValue(LandevelEnums.FCols.CustomColumn12.ToString()) != 0)
                                                data.AssignKeyValue(LandevelEnums.FCols.CustomColumn12.ToString(), 0m);
                                        }
                                    }
                                }

                            }
                            break;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// This Method is to apply discount of the product to  various items lines in the sales Grid View.
        /// </summary>
        /// <param name="productId">product Id.</param>
        /// <param name="value">Division Value</param>
        /// <param name="schQty">Combo Scheme Qty</param>
        /// <param name="discount">Combo Scheme Discount.</param>
        /// <param name="_bodyDataSource">List.</param>
        private void ApplyDiscSchemes(long productId, decimal value, decimal schQty, decimal discount, ObservableCollection<FTransDynamicData> _bodyDataSource)
        {
            // temp is the number of units to discount, and difftemp is how many remain as the rows
            // are walked in list order.
            decimal temp = value * schQty;
            decimal difftemp = temp;
            foreach (FTransDynamicData data in _bodyDataSource)
            {
                if (data.GetCMDTValue(LandevelEnums.FCols.ProductId.ToString()).Id.Equals(productId))
                {
                    // Rows are filled in order. A row that fits wholly gets Quantity times
                    // discount, the row where the units run out gets the remainder times discount,
                    // and later rows get 0. Example: 6 units at discount 5 over rows of 4, 3 and 2
                    // give 20, 10 and 0. The value overwrites CustomColumn12 rather than adding to
                    // it.
                    if (difftemp != 0 && difftemp >= data.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()))
                    {
                        data.AssignKeyValue(LandevelEnums.FCols.CustomColumn12.ToString(), data.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) * discount);
                        difftemp -= data.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString());
                    }
                    else if (difftemp != 0 && difftemp < data.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()))
                    {
                        data.AssignKeyValue(LandevelEnums.FCols.CustomColumn12.ToString(), difftemp * discount);
                        difftemp = 0;
                    }
                    else if (difftemp == 0 && difftemp < data.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()))
                    {
                        data.AssignKeyValue(LandevelEnums.FCols.CustomColumn12.ToString(), difftemp * discount);
                        difftemp = 0;
                    }

                }
            }
        }
    }
}
