/*
 * Applies quantity-based discount schemes, read from an XML string, to the body rows of a
 * transaction. The entry method parses the scheme XML and walks each scheme element and its child
 * rules. It checks each rule for the branch, then matches the rule's ProductId against the current
 * row's product, additional-sell product or taxable product. For each match it counts how many
 * whole scheme-quantity blocks the available quantity covers. It then writes a Discount into the
 * matching body rows, either as a percentage of Rate or as a fixed amount. A shared helper flags
 * the touched rows, and a second method handles the additional-sell and taxable cases by filtering
 * rows by type before doing the same arithmetic.
 */
using System;
using System.Xml.Linq;
using System.Windows;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using GarlaRex.Rules;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.FusilEnums;
using TalleTor.Constants;
using ZendaVan;
using ZendaVan.BriroRen.Helpers;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public partial struct SIBarcodeAddingProcess
    {
        /// <summary>
        /// Entry point: data is the current row, _sms carries the scheme XML, and configData
        /// supplies the body layout and the header warehouse. Nothing happens unless product-wise
        /// schemes are on, the row exists and its Qty is positive.
        /// </summary>
        public void ApplyQtyBaseDiscSchemes(FTransDynamicData data, SMSchemesTypes _sms, FTransFeaturesData configData)
        {
            if (LoginUserOptions.EnableProductWiseSchemes && data != null && data.GetDecimalTValue(FCols.Qty.ToString()) > 0)
            {
                // The catch below discards every exception, so malformed XML, a non-numeric
                // attribute or a zero Qty stops the pass silently. A zero Qty throws at the
                // block-count division. Discounts already written to rows before the failure stay
                // as they are.
                try
                {
                    // A scheme string is required, and the row must carry a product with a
                    // positive id; otherwise no row changes.
                    if (!string.IsNullOrEmpty(_sms.qtyBaseDiscSchemeData) && data.GetCMDTValue(FCols.ProductCode.ToString()).Id > 0)
                    {
                        // Resolves the body tab's definition from configData and fetches its row
                        // collection. Discounts are written to rows of this collection, and the
                        // same collection is passed to each helper, so flags and quantities are
                        // read from one place.
                        BFD bfd = new FusilDesignerHelper().GetBFD(FTabs.Body.ToString(), configData);
                        var _bodyDataSource = _dexHelp.GetBodyDataSource(bfd);

                        XElement xe = XElement.Parse(_sms.qtyBaseDiscSchemeData);

                        List<XElement> lstForFilter = new List<XElement>();
                        // GetFinalList chooses which scheme elements are evaluated; its result
                        // replaces the empty list allocated just before.
                        lstForFilter = GetFinalList(xe);

                        if (lstForFilter != null && lstForFilter.Count > 0)
                        {
                            foreach (XElement itForFor in lstForFilter)
                            {
                                // SelectAll of 1 marks a scheme as valid for every branch, so the
                                // branch check is skipped for it. Any other value, or a missing
                                // attribute, leaves the check to each child.
                                int isAllFlag = 0;
                                bool IsSelectedAll = false;
                                if (itForFor.Attribute("SelectAll") != null)
                                    isAllFlag = Convert.ToInt32(itForFor.Attribute("SelectAll").Value);

                                if (isAllFlag == 1)
                                    IsSelectedAll = true;
                                // Counts the child rules of this scheme element that matched the
                                // current row. It restarts at zero for each scheme element and
                                // decides below whether a zero-block result may clear a discount.
                                int isAppliedRowNo = 0;
                                foreach (XElement itgrps in itForFor.Elements())
                                {
                                    // Once one child passes the branch check against the header
                                    // warehouse, IsSelectedAll stays true, so later children of
                                    // the same scheme element are not checked again.
                                    if (!IsSelectedAll)
                                        IsSelectedAll = BranchValidationForSchemesAndOffers(itForFor, itgrps, configData._headerData.GetCMDTValue(FCols.Warehouse.ToString()).Id);

                                    if (IsSelectedAll)
                                    {
                                        // A child rule is considered only if it has ProductId, Qty
                                        // and DiscPercentage. This guarantees that the unguarded
                                        // reads of these attributes below, and in
                                        // ApplyQtyInBaseDiscSchemesBasedOnProType, find them
                                        // present.
                                        if (itgrps.Attribute("ProductId") != null && itgrps.Attribute("Qty") != null
                                            && itgrps.Attribute("DiscPercentage") != null)
                                        {
                                            // The scheme-product branch needs the row's product to
                                            // equal ProductId, the barcode check to pass, and
                                            // SchemeProType to be absent or equal to the
                                            // scheme-product type. A missing SchemeProType
                                            // therefore counts as a scheme-product rule.
                                            if (data.GetCMDTValue(FCols.ProductCode.ToString()).Id.Equals(Convert.ToInt64(itgrps.Attribute("ProductId").Value))
                                                && ValidationToCheckIsBarcodeWiseSchemes(itgrps, data)
                                                && (itForFor.Attribute("SchemeProType") == null ||
                                                (itForFor.Attribute("SchemeProType") != null && Convert.ToInt32(itForFor.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(SchemeOffersPropertyTypes.SchemeProductProptyId)))))
                                            {
                                                isAppliedRowNo++;
                                                bool isBarcodeWise = false;
                                                string productScheme = string.Empty;

                                                // Returns the quantity the scheme works on. Through
                                                // the out parameters it also gives the barcode to
                                                // match and whether matching is by barcode; both
                                                // steer the row filter below.
                                                Decimal availableQty = GetAvailbleQtyForQtyBaseScheme(_bodyDataSource, itgrps, out productScheme, out isBarcodeWise);
                                                Decimal schemeQty = Convert.ToDecimal(itgrps.Attribute("Qty").Value);
                                                decimal discPer = 0;
                                                decimal discAmt = 0;

                                                if (itgrps.Attribute("DiscPercentage") != null)
                                                {
                                                    // TryParse leaves 0 on bad text, so a non-numeric
                                                    // DiscPercentage sends the rule down the
                                                    // fixed-amount path.
                                                    decimal.TryParse(itgrps.Attribute("DiscPercentage").Value, out discPer);
                                                }
                                                if (itgrps.Attribute("Discount") != null)
                                                {
                                                    decimal.TryParse(itgrps.Attribute("Discount").Value, out discAmt);
                                                }

                                                // Number of complete scheme blocks, taken from the
                                                // integer part of the quotient. Example: available
                                                // 7, scheme qty 3, gives 2.33, so 2 blocks. The
                                                // quotient is written in the invariant number
                                                // format, so '.' is always its decimal point.
                                                int noAppliedBaseOnQty = 0;
                                                string[] numberStr = (availableQty / schemeQty).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                                if (numberStr != null)

                                                    int.TryParse(numberStr[0], out noAppliedBaseOnQty);

                                                // Finds the largest whole number not above
                                                // availableQty that is a multiple of schemeQty; this
                                                // is the budget of units that may take a discount
                                                // across rows. Example: available 7 and scheme qty 3
                                                // give 6. If available is below schemeQty, nothing
                                                // divides and the budget stays 0. Convert.ToInt32
                                                // first rounds a fractional available quantity to
                                                // the nearest integer.
                                                int availabelQtyForApply = 0;
                                                for (int a = Convert.ToInt32(availableQty); a > 0; a--)
                                                {
                                                    if (a % schemeQty == 0)
                                                    {
                                                        availabelQtyForApply = a;
                                                        break;
                                                    }
                                                }

                                                // Walks every body row of the scheme product. In
                                                // barcode-wise mode the row's BarCode must also
                                                // equal the scheme barcode, ignoring case. Rows are
                                                // handled in collection order, which decides which
                                                // rows use up the budget first.
                                                foreach (var item in _bodyDataSource)
                                                {
                                                    if (isBarcodeWise ? item.GetCMDTValue(FCols.ProductCode.ToString()).Id.Equals(Convert.ToInt64(itgrps.Attribute("ProductId").Value)) && item.GetStringTValue(FCols.BarCode.ToString()).ToLower().Equals(productScheme.ToLower()) :
                                                       item.GetCMDTValue(FCols.ProductCode.ToString()).Id.Equals(Convert.ToInt64(itgrps.Attribute("ProductId").Value)))
                                                    {
                                                        // Flags this row, and its same-product peers, as
                                                        // having a product-wise scheme before the discount
                                                        // is set.
                                                        AssignAppliedSchemeVarForQtyInBaseDiscScheme(Convert.ToInt32(SchemeOffersPropertyTypes.SchemeProductProptyId), item, isBarcodeWise, _bodyDataSource);
                                                        if (discPer > 0)
                                                        {
                                                            // A row holding less than availableQty is one of
                                                            // several rows sharing the quantity, so it draws its
                                                            // Qty from the budget. A row holding all of the
                                                            // quantity gets the whole-block discount instead.
                                                            if (item.GetDecimalTValue(FCols.Qty.ToString()) < availableQty)
                                                            {
                                                                // Example: budget 6 with rows of Qty 2 and 5
                                                                // (available 7). The first row leaves 4 and gets its
                                                                // discount; the second leaves -1 and is set to 0. A
                                                                // row that would overrun the budget therefore earns
                                                                // nothing, not a partial discount.
                                                                availabelQtyForApply -= Convert.ToInt32(item.GetDecimalTValue(FCols.Qty.ToString()));

                                                                if (availabelQtyForApply >= 0)
                                                                {
                                                                    // Percentage discount on the row's own units,
                                                                    // rounded to two places: Qty 2, Rate 10 and 5% give
                                                                    // 1.00.
                                                                    item.AssignKeyValue(FCols.Discount.ToString(), Math.Round((item.GetDecimalTValue(FCols.Qty.ToString()) * item.GetDecimalTValue(FCols.Rate.ToString()) * discPer) / 100, 2));
                                                                }
                                                                else
                                                                {
                                                                    item.AssignKeyValue(FCols.Discount.ToString(), 0m);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Full-row case: only whole blocks are discounted.
                                                                // Qty 7, scheme qty 3, Rate 10 and 5% give 2 blocks,
                                                                // 6 units and 3.00.
                                                                if (noAppliedBaseOnQty > 0)
                                                                {
                                                                    item.AssignKeyValue(FCols.Discount.ToString(), Math.Round((noAppliedBaseOnQty * schemeQty * item.GetDecimalTValue(FCols.Rate.ToString()) * discPer) / 100, 2));
                                                                }
                                                                else if (isAppliedRowNo <= 1)
                                                                {
                                                                    // With no whole block, only the first matched rule
                                                                    // of this scheme element clears the discount; a
                                                                    // later rule leaves the value an earlier rule set.
                                                                    item.AssignKeyValue(FCols.Discount.ToString(), 0m);
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Fixed-amount path, used when the percentage is
                                                            // zero: Discount is an amount per unit on partial
                                                            // rows and per unit of the whole blocks on a full row.
                                                            if (item.GetDecimalTValue(FCols.Qty.ToString()) < availableQty)
                                                            {
                                                                // Same budget draw as the percentage path, so
                                                                // partial rows compete for the same whole-block
                                                                // units.
                                                                availabelQtyForApply -= Convert.ToInt32(item.GetDecimalTValue(FCols.Qty.ToString()));


                                                                if (availabelQtyForApply >= 0)
                                                                {
                                                                    // Fixed amount per unit: Qty 2 with Discount 5 gives
                                                                    // 10.
                                                                    item.AssignKeyValue(FCols.Discount.ToString(), item.GetDecimalTValue(FCols.Qty.ToString()) * discAmt);
                                                                }
                                                                else
                                                                {
                                                                    item.AssignKeyValue(FCols.Discount.ToString(), 0m);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (noAppliedBaseOnQty > 0)
                                                                {
                                                                    // Example: 2 blocks of scheme qty 3 at a Discount of
                                                                    // 5 give 30, with no rounding.
                                                                    item.AssignKeyValue(FCols.Discount.ToString(), (noAppliedBaseOnQty * schemeQty * discAmt));
                                                                }
                                                                else if (isAppliedRowNo <= 1)
                                                                {
                                                                    // As in the percentage path, only the first matched
                                                                    // rule of the scheme element resets a zero-block
                                                                    // row.
                                                                    item.AssignKeyValue(FCols.Discount.ToString(), 0m);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // When the row's product is not the rule's product,
                                                // the rule may instead match the row's
                                                // additional-sell product or its taxable product.
                                                // Each of these needs SchemeProType to name that
                                                // type explicitly, so a missing SchemeProType never
                                                // takes them.
                                                if (data.GetCMDTValue(FCols.AddSellProduct.ToString()) != null && (data.GetCMDTValue(FCols.AddSellProduct.ToString()).Id.Equals(Convert.ToInt64(itgrps.Attribute("ProductId").Value))
                                                    && ValidationToCheckIsBarcodeWiseSchemes(itgrps, data) && itForFor.Attribute("SchemeProType") != null
                                                    && Convert.ToInt32(itForFor.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(SchemeOffersPropertyTypes.AddtionalSellProducts))))
                                                {
                                                    isAppliedRowNo++;
                                                    // The helper repeats the block arithmetic over rows
                                                    // filtered by additional-sell product. It receives
                                                    // the rule counter so it applies the same first-rule
                                                    // reset.
                                                    ApplyQtyInBaseDiscSchemesBasedOnProType(data, itgrps, isAppliedRowNo, Convert.ToInt32(SchemeOffersPropertyTypes.AddtionalSellProducts), _bodyDataSource);
                                                }
                                                else if (data.GetCMDTValue(FCols.TaxableProduct.ToString()) != null && data.GetCMDTValue(FCols.TaxableProduct.ToString()).Id.Equals(Convert.ToInt64(itgrps.Attribute("ProductId").Value))
                                                    && ValidationToCheckIsBarcodeWiseSchemes(itgrps, data) && itForFor.Attribute("SchemeProType") != null
                                                    && Convert.ToInt32(itForFor.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(SchemeOffersPropertyTypes.TaxableProducts)))
                                                {
                                                    isAppliedRowNo++;
                                                    // Same as above, with rows filtered by taxable
                                                    // product.
                                                    ApplyQtyInBaseDiscSchemesBasedOnProType(data, itgrps, isAppliedRowNo, Convert.ToInt32(SchemeOffersPropertyTypes.TaxableProducts), _bodyDataSource);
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
        /// <summary>
        /// Marks rows touched by a scheme. The processed row gets IsDiscProductWiseApply, and its
        /// peer body rows get IsQtyInBaseCatgoryWiseApply. The member is first registered as a bool
        /// with false, then set to true for each of the three known types; any other schemeProType
        /// does only the registration.
        /// </summary>
        private void AssignAppliedSchemeVarForQtyInBaseDiscScheme(int schemeProType, FTransDynamicData item, bool isBarcodeWise, ObservableCollection<FTransDynamicData> _bodyDataSource)
        {
            item.AddMemberToDict("IsDiscProductWiseApply", FDataTypes.BOOL.ToString(), false);
            if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.SchemeProductProptyId))
            {

                item.AssignKeyValue("IsDiscProductWiseApply", true);
                if (isBarcodeWise)
                {
                    // Barcode-wise peers are rows of the same product whose ProductBarCode equals
                    // this row's BarCode, ignoring case. The Select is used only for its side
                    // effect, and ToList forces it to run; without ToList the lambda would never
                    // execute and no flag would be set.
                    _bodyDataSource.Where(x => x.GetCMDTValue(FCols.ProductCode.ToString()).Id.Equals(item.GetCMDTValue(FCols.ProductCode.ToString()).Id) && x.GetStringTValue(FCols.ProductBarCode.ToString()).ToLower().Equals(item.GetStringTValue(FCols.BarCode.ToString()).ToLower())).Select(x =>
                    {
                        x.AssignKeyValue("IsQtyInBaseCatgoryWiseApply", true);
                        return x;
                    }).ToList();
                }
                else
                {
                    _bodyDataSource.Where(x => x.GetCMDTValue(FCols.ProductCode.ToString()).Id.Equals(item.GetCMDTValue(FCols.ProductCode.ToString()).Id)).Select(x =>
                    {
                        x.AssignKeyValue("IsQtyInBaseCatgoryWiseApply", true);
                        return x;
                    }).ToList();
                }
            }
            else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.AddtionalSellProducts))
            {
                item.AssignKeyValue("IsDiscProductWiseApply", true);
                // Additional-sell peers are matched on the AddSellProduct id rather than the
                // product code.
                _bodyDataSource.Where(x => x.GetCMDTValue(FCols.AddSellProduct.ToString()).Id.Equals(item.GetCMDTValue(FCols.AddSellProduct.ToString()).Id)).Select(x =>
                {
                    x.AssignKeyValue("IsQtyInBaseCatgoryWiseApply", true);
                    return x;
                }).ToList();
            }
            else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.TaxableProducts))
            {
                item.AssignKeyValue("IsDiscProductWiseApply", true);
                // Taxable rules flag peers by product code, not by the taxable product id.
                _bodyDataSource.Where(x => x.GetCMDTValue(FCols.ProductCode.ToString()).Id.Equals(item.GetCMDTValue(FCols.ProductCode.ToString()).Id)).Select(x =>
                {
                    x.AssignKeyValue("IsQtyInBaseCatgoryWiseApply", true);
                    return x;
                }).ToList();
            }
        }
        /// <summary>
        /// Applies one rule to rows chosen by schemeProType, using the same block and budget
        /// arithmetic as ApplyQtyBaseDiscSchemes. schemeRNo is the caller's count of matched rules
        /// in the current scheme element and controls the zero-block reset.
        /// </summary>
        private void ApplyQtyInBaseDiscSchemesBasedOnProType(FTransDynamicData data, XElement xele, int schemeRNo, int schemeProType, ObservableCollection<FTransDynamicData> _bodyDataSource)
        {
            bool isBarcodeWise = false;
            string barcode = string.Empty;
            // Available quantity is computed for this type and the current row's product code.
            // With none available, no row is changed.
            Decimal availableQty = GetAvailbleQtyForQtyInBaseDiscSchemeOnProType(_bodyDataSource, xele, out barcode, out isBarcodeWise, schemeProType, data.GetCMDTValue(FCols.ProductCode.ToString()).Id);
            if (availableQty > 0)
            {
                // Qty is present because the caller only passes children that have it.
                Decimal schemeQty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                decimal discPer = 0;
                decimal discAmt = 0;
                if (xele.Attribute("DiscPercentage") != null)
                {
                    decimal.TryParse(xele.Attribute("DiscPercentage").Value, out discPer);
                }
                if (xele.Attribute("Discount") != null)
                {
                    decimal.TryParse(xele.Attribute("Discount").Value, out discAmt);
                }

                int noAppliedBaseOnQty = 0;
                // Integer part of available over scheme qty gives the number of whole blocks; the
                // quotient is written in the invariant number format as above.
                string[] numberStr = (availableQty / schemeQty).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                if (numberStr != null)
                    int.TryParse(numberStr[0], out noAppliedBaseOnQty);

                // Same largest-multiple budget as the entry method: available 10 and scheme qty 4
                // give 8.
                int availabelQtyForApply = 0;
                for (int a = Convert.ToInt32(availableQty); a > 0; a--)
                {
                    if (a % schemeQty == 0)
                    {
                        availabelQtyForApply = a;
                        break;
                    }
                }
                List<FTransDynamicData> lstFTDData = new List<FTransDynamicData>();
                // For the additional-sell and taxable types, j picks the row filter. A value of 1
                // takes every row whose matching id equals ProductId, and 2 also requires the
                // row's product code to equal the current row's. Any other value leaves lstFTDData
                // empty, so nothing is flagged or discounted.
                int j = IsProductExistInList(xele, data.GetCMDTValue(FCols.ProductCode.ToString()).Id);
                if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.SchemeProductProptyId))
                {
                    // Scheme-product rules filter only by product code and ignore j.
                    lstFTDData = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.ProductCode.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).ToList();
                }
                else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.AddtionalSellProducts))
                {
                    if (j == 1)
                        lstFTDData = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.AddSellProduct.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).ToList();
                    else if (j == 2)
                        lstFTDData = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.AddSellProduct.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))
                            && x.GetCMDTValue(FCols.ProductCode.ToString()).Id.Equals(data.GetCMDTValue(FCols.ProductCode.ToString()).Id)).ToList();
                }
                else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.TaxableProducts))
                {
                    if (j == 1)
                        lstFTDData = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.TaxableProduct.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).ToList();
                    else if (j == 2)
                        lstFTDData = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.TaxableProduct.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))
                            && x.GetCMDTValue(FCols.ProductCode.ToString()).Id.Equals(data.GetCMDTValue(FCols.ProductCode.ToString()).Id)).ToList();
                }
                foreach (var item in lstFTDData)
                {
                    // ValidBarcodeOrProduct applies the barcode or product match for this type
                    // before any change is made.
                    if (ValidBarcodeOrProduct(isBarcodeWise, xele, item, barcode, schemeProType))
                    {
                        AssignAppliedSchemeVarForQtyInBaseDiscScheme(schemeProType, item, isBarcodeWise, _bodyDataSource);
                        // Unlike the entry method, the percentage path here also writes
                        // DiscPercentage on each row it discounts.
                        if (discPer > 0)
                        {
                            if (item.GetDecimalTValue(FCols.Qty.ToString()) < availableQty)
                            {
                                availabelQtyForApply -= Convert.ToInt32(item.GetDecimalTValue(FCols.Qty.ToString()));
                                // A partial row that would overrun the budget is passed over here
                                // and keeps its existing values, while the fixed-amount path below
                                // sets such a row to 0.
                                if (availabelQtyForApply >= 0)
                                {
                                    item.AssignKeyValue(FCols.DiscPercentage.ToString(), discPer);
                                    item.AssignKeyValue(FCols.Discount.ToString(), Math.Round((item.GetDecimalTValue(FCols.Qty.ToString()) * item.GetDecimalTValue(FCols.Rate.ToString()) * discPer) / 100, 2));
                                }
                            }
                            else
                            {
                                // Whole-block case: Qty 9, scheme qty 4, Rate 5 and 10% give 2
                                // blocks, 8 units and 4.00.
                                if (noAppliedBaseOnQty > 0)
                                {
                                    item.AssignKeyValue(FCols.DiscPercentage.ToString(), discPer);
                                    item.AssignKeyValue(FCols.Discount.ToString(), Math.Round((noAppliedBaseOnQty * schemeQty * item.GetDecimalTValue(FCols.Rate.ToString()) * discPer) / 100, 2));
                                }
                                else if (schemeRNo <= 1)
                                {
                                    // With no whole block, only the first matched rule clears both
                                    // DiscPercentage and Discount.
                                    item.AssignKeyValue(FCols.DiscPercentage.ToString(), 0m);
                                    item.AssignKeyValue(FCols.Discount.ToString(), 0m);
                                }
                            }
                        }
                        else
                        {
                            // Fixed-amount path: a partial row gets Qty times Discount while
                            // within budget, and 0 once past it.
                            if (item.GetDecimalTValue(FCols.Qty.ToString()) < availableQty)
                            {
                                availabelQtyForApply -= Convert.ToInt32(item.GetDecimalTValue(FCols.Qty.ToString()));
                                if (availabelQtyForApply >= 0)
                                    item.AssignKeyValue(FCols.Discount.ToString(), item.GetDecimalTValue(FCols.Qty.ToString()) * discAmt);
                                else
                                    item.AssignKeyValue(FCols.Discount.ToString(), 0m);
                            }
                            else
                            {
                                // A full row gets blocks times scheme qty times Discount: 2 blocks
                                // of 4 at 1.5 give 12.0, with no rounding.
                                if (noAppliedBaseOnQty > 0)
                                    item.AssignKeyValue(FCols.Discount.ToString(), (noAppliedBaseOnQty * schemeQty * discAmt));
                                else if (schemeRNo <= 1)
                                    item.AssignKeyValue(FCols.Discount.ToString(), 0m);
                            }
                        }
                    }
                }
            }
        }
    }
}
