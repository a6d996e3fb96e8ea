/*
 * Works out per-line discount amounts for a stock-transfer-in body when product-wise schemes are
 * enabled. ApplyDiscSchemes parses the scheme XML held in the SMSchemesTypes argument and walks
 * each scheme group and its entries. For each entry it checks the branch and matches the edited
 * row by product, serial number or serial master. Product-level matches are priced inline against
 * every body row of that product. Serial and serial-master matches go to
 * ApplyDiscSchemesBasedOnProType. Both paths flag every affected row through
 * AssignAppliedSchemeVarForDiscScheme and write the amount into the f_oframt column of the shared
 * body rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System.Windows;
using TalleTor.LandevelDesigner;
using System.Xml.Linq;
using GarlaRex.Rules;
using System.Collections.ObjectModel;
using GarlaRex.Helpers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ZendaVan.Masters;
using ZendaVan.BriroRen.Helpers;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using System.Data;
using GarlaRex;
using TalleTor;
using BribeVo;

namespace ZensaTro.Transactions
{
    public partial struct SIBarcodeAddingProcess
    {
        #region Apply Disc Schemes
        /// <summary>
        /// Entry point, called with the row just edited. It rebuilds the amount for every body row
        /// that shares the matched key, not only for rowData, so the whole grid stays consistent
        /// after one edit.
        /// </summary>
        public void ApplyDiscSchemes(FTransDynamicData rowData, SMSchemesTypes _sms, FTransFeaturesData configData)
        {
            // Schemes are skipped entirely unless the user option is on, and a null row is
            // ignored.
            if (LoginUserOptions.EnableProductWiseSchemes && rowData != null)
            {
                // Rows with zero or negative quantity get no scheme. This also keeps dQty above
                // zero, so the later division by dQty starts from a non-zero value.
                if (rowData.GetDecimalTValue(FCols.f_qty.ToString()) > 0)
                {
                    try
                    {
                        // Needs scheme XML and a selected product (Id above zero) before any
                        // parsing happens.
                        if (!string.IsNullOrEmpty(_sms.discSchemeData)
                                && rowData.GetCMDTValue(FCols.a_prdt.ToString()).Id > 0)
                        {
                            // Resolves the grid layout for the transfer-in tab so that the body
                            // rows can be fetched. Every discount below is written into these
                            // fetched rows, not into copies.
                            BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.transferin.ToString(), configData);
                            ObservableCollection<FTransDynamicData> _bodyDataSource = _dexHelp.GetBodyDataSource(bfd);
                            // A malformed XML string throws here. The empty catch at the end
                            // absorbs it, and no discount is applied.
                            XElement xDisc = XElement.Parse(_sms.discSchemeData);
                            List<XElement> eleList = new List<XElement>();
                            // The outer loop iterates over the elements GetFinalList returns, not
                            // over the raw parsed tree. The initial empty list is replaced at
                            // once.
                            eleList = GetFinalList(xDisc);

                            #region Select Product And Get Available Qty For Calculating and Applying Offers
                            // A null or empty list leaves every row untouched.
                            if (eleList != null && eleList.Count > 0)
                            {
                                foreach (XElement dt in eleList)
                                {
                                    // SelectAll="1" on a scheme group makes it valid for every
                                    // branch. Any other value, or no attribute, forces a per-entry
                                    // branch check.
                                    int selectAllBranch = 0;
                                    Boolean isValidBranch = false;
                                    if (dt.Attribute("SelectAll") != null)
                                        selectAllBranch = Convert.ToInt32(dt.Attribute("SelectAll").Value);
                                    if (selectAllBranch == 1)
                                        isValidBranch = true;
                                    // count records how many entries in this group have matched so
                                    // far. It restarts at zero for each group, and later branches
                                    // use count <= 1 to tell the first match from later ones.
                                    int count = 0;

                                    foreach (XElement xEle in dt.Elements())
                                    {
                                        // The branch check uses the header's location Id. Once one
                                        // entry passes, isValidBranch stays true for the rest of
                                        // the group's entries, so the check is not repeated.
                                        if (!isValidBranch)
                                            isValidBranch = BranchValidationForSchemesAndOffers(dt, xEle, configData._headerData.GetCMDTValue(FCols.a_loc.ToString()).Id);
                                        if (isValidBranch) // To Check Scheme is applicable to selected site
                                        {
                                            // Entries missing ProductId, Qty or DiscPercentage are
                                            // skipped. Discount itself is optional and defaults to
                                            // 0.
                                            if (xEle.Attribute("ProductId") != null && xEle.Attribute("Qty") != null && xEle.Attribute("DiscPercentage") != null)
                                            {
                                                #region To Check Sceheme-Unit Level(From 16.2.1)
                                                //To Calc Qty and Offer      
                                                if (rowData.GetCMDTValue(FCols.a_prdt.ToString()).Id.Equals(Convert.ToInt64(xEle.Attribute("ProductId").Value)) &&
                                                    ValidationToCheckIsBarcodeWiseSchemes(xEle, rowData) &&
                                                    (dt.Attribute("SchemeProType") == null || (dt.Attribute("SchemeProType") != null && Convert.ToInt32(dt.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(SchemeOffersPropertyTypes.ProductLevel)))))
                                                {
                                                    // The three branches are exclusive, tried in order:
                                                    // product Id with no SchemeProType or ProductLevel,
                                                    // then serial_no with SerialNoLevel, then a_serMas
                                                    // with BarcodeLevel. ProductId holds the Id to
                                                    // compare in each case.
                                                    count++;
                                                    Boolean isBarcodeWise = false; string barcode = string.Empty;
                                                    // Gets the quantity eligible for this entry across
                                                    // the body. It also reports whether the scheme is
                                                    // barcode-specific, and for which barcode, which
                                                    // narrows the rows matched below.
                                                    decimal avilableQty = GetAvailbleQtyForQtyBaseScheme(_bodyDataSource, xEle, out barcode, out isBarcodeWise);

                                                    //make Applied Qty Calculation
                                                    decimal dQty = rowData.GetDecimalTValue(FCols.f_qty.ToString()); decimal pQty = Convert.ToDecimal(xEle.Attribute("Qty").Value);
                                                    // A non-numeric DiscPercentage or Discount leaves
                                                    // the value at 0 through TryParse. A zero percentage
                                                    // sends the row down the flat per-unit Discount
                                                    // path.
                                                    decimal dOffer = 0; decimal dPercnt = 0;
                                                    if (xEle.Attribute("DiscPercentage") != null)
                                                        decimal.TryParse(xEle.Attribute("DiscPercentage").Value, out dPercnt);
                                                    if (xEle.Attribute("Discount") != null)
                                                        decimal.TryParse(xEle.Attribute("Discount").Value, out dOffer);

                                                    // multiMulVal counts how many whole scheme
                                                    // quantities fit in the available quantity.
                                                    // remainSchemeQty is the pool that rows consume.
                                                    // Both stay 0 when the available quantity is below
                                                    // the scheme Qty.
                                                    int multiMulVal = 0; int remainSchemeQty = 0;
                                                    // A Qty of 0 makes the division below throw, and the
                                                    // outer catch absorbs it.
                                                    if (avilableQty >= pQty)
                                                    {
                                                        // Takes the integer part by formatting with the
                                                        // invariant culture and splitting on '.'. For
                                                        // example, available 7 and Qty 3 give 2.333…, so "2"
                                                        // and multiMulVal 2. An exact 6/3 formats without a
                                                        // dot, and values[0] is "2".
                                                        string[] values = (avilableQty / pQty).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                                        if (values != null) int.TryParse(values[0], out multiMulVal);

                                                        // Convert.ToInt32 rounds to the nearest even
                                                        // integer, so a fractional available quantity such
                                                        // as 2.5 gives a pool of 2.
                                                        remainSchemeQty = Convert.ToInt32(avilableQty);
                                                    }

                                                    // Every body row of the matched product is priced,
                                                    // with a case-insensitive barcode match added when
                                                    // the scheme is barcode-wise.
                                                    foreach (FTransDynamicData item in _bodyDataSource)
                                                    {
                                                        //Set Applied Qty and Assign
                                                        if ((isBarcodeWise ? item.GetCMDTValue(FCols.a_prdt.ToString()).Id.Equals(Convert.ToInt64(xEle.Attribute("ProductId").Value)) &&
                                                                                    item.GetStringTValue(FCols.mcbarcode.ToString()).ToLower().Equals(barcode.ToLower())
                                                                                         : item.GetCMDTValue(FCols.a_prdt.ToString()).Id.Equals(Convert.ToInt64(xEle.Attribute("ProductId").Value))))
                                                        {
                                                            // Flags this row and its siblings as carrying a
                                                            // product-wise discount before the amount is set.
                                                            AssignAppliedSchemeVarForDiscScheme(Convert.ToInt32(SchemeOffersPropertyTypes.ProductLevel), item, isBarcodeWise, _bodyDataSource);

                                                            // Percentage path. The amount is qty × f_lqty ×
                                                            // percent / 100, rounded to 2 decimals.
                                                            if (dPercnt > 0)
                                                            {
                                                                // A row smaller than the available quantity draws
                                                                // from the pool. For example, pool 7 and row qty 3
                                                                // leave 4, so the row gets 3 × f_lqty × pct / 100.
                                                                // If the available quantity was below Qty the pool
                                                                // starts at 0, so a row of 1 drives it to −1 and the
                                                                // amount becomes 0.
                                                                if (item.GetDecimalTValue(FCols.f_qty.ToString()) < avilableQty)
                                                                {
                                                                    remainSchemeQty -= Convert.ToInt32(item.GetDecimalTValue(FCols.f_qty.ToString()));
                                                                    //If Remain Qty is Available for Next Scheme Take if Not assign Zero
                                                                    if (!(remainSchemeQty < 0))
                                                                        item.AssignKeyValue(FCols.f_oframt.ToString(), Math.Round((item.GetDecimalTValue(FCols.f_qty.ToString())) * (item.GetDecimalTValue(FCols.f_lqty.ToString())) * dPercnt / 100, 2));
                                                                    else
                                                                        item.AssignKeyValue(FCols.f_oframt.ToString(), 0);
                                                                }
                                                                else
                                                                {
                                                                    // A row holding at least the whole available
                                                                    // quantity is priced on the available quantity, not
                                                                    // on its own qty. For example, available 7, f_lqty
                                                                    // 50 and 10% give 35. With no whole multiple, only
                                                                    // the group's first match clears the amount, and
                                                                    // later matches keep what an earlier entry wrote.
                                                                    if (multiMulVal > 0)
                                                                        item.AssignKeyValue(FCols.f_oframt.ToString(), Math.Round((avilableQty) * (item.GetDecimalTValue(FCols.f_lqty.ToString())) * dPercnt / 100, 2));
                                                                    else if (count <= 1)
                                                                        item.AssignKeyValue(FCols.f_oframt.ToString(), 0);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Flat path. The amount is qty × Discount per unit,
                                                                // drawn from the same pool as the percentage path.
                                                                if (item.GetDecimalTValue(FCols.f_qty.ToString()) < avilableQty)
                                                                {
                                                                    remainSchemeQty -= Convert.ToInt32(item.GetDecimalTValue(FCols.f_qty.ToString()));
                                                                    if (!(remainSchemeQty < 0))
                                                                    {
                                                                        // When the row quantity is not an exact multiple of
                                                                        // Qty and an earlier entry in the group already
                                                                        // matched, the existing amount is folded in. For
                                                                        // example, an existing 12 with dQty 3 gives norval
                                                                        // 4, dQty drops to 2, and qty 1 × Discount 5 gives
                                                                        // 9.
                                                                        if (dQty % pQty != 0 && count > 1)
                                                                        {
                                                                            decimal norval = (item.GetDecimalTValue(FCols.f_oframt.ToString())) / dQty;
                                                                            if (norval > 0) dQty--;
                                                                            item.AssignKeyValue(FCols.f_oframt.ToString(), norval + item.GetDecimalTValue(FCols.f_qty.ToString()) * dOffer);
                                                                        }
                                                                        else
                                                                        {
                                                                            // Plain case. For example, row qty 2 × Discount 5
                                                                            // gives 10.
                                                                            item.AssignKeyValue(FCols.f_oframt.ToString(), item.GetDecimalTValue(FCols.f_qty.ToString()) * dOffer);
                                                                        }
                                                                    }
                                                                    else
                                                                        item.AssignKeyValue(FCols.f_oframt.ToString(), 0);
                                                                }
                                                                else
                                                                {
                                                                    // A row at or above the available quantity gets
                                                                    // available × Discount, again combined with the
                                                                    // earlier per-unit share for a non-multiple quantity
                                                                    // on a later match.
                                                                    if (multiMulVal > 0)
                                                                    {
                                                                        if (dQty % pQty != 0 && count > 1)
                                                                        {
                                                                            decimal norval = (item.GetDecimalTValue(FCols.f_oframt.ToString())) / dQty;
                                                                            if (norval > 0) dQty--;
                                                                            item.AssignKeyValue(FCols.f_oframt.ToString(), norval + avilableQty * dOffer);
                                                                        }
                                                                        else
                                                                        {
                                                                            item.AssignKeyValue(FCols.f_oframt.ToString(), avilableQty * dOffer);
                                                                        }
                                                                    }
                                                                    else if (count <= 1)
                                                                        item.AssignKeyValue(FCols.f_oframt.ToString(), 0);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                #endregion

                                                #region To Check Sceheme-Serial No Level(From 16.2.1)
                                                else if (rowData.GetCMDTValue(FCols.serial_no.ToString()).Id.Equals(Convert.ToInt64(xEle.Attribute("ProductId").Value)) &&
                                                    ValidationToCheckIsBarcodeWiseSchemes(xEle, rowData) &&
                                                    dt.Attribute("SchemeProType") != null && Convert.ToInt32(dt.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(SchemeOffersPropertyTypes.SerialNoLevel)))
                                                {
                                                    // Serial-number-level scheme. The row's serial_no Id
                                                    // matches ProductId, and the group is marked
                                                    // SerialNoLevel. count is passed as schemeNo so the
                                                    // callee applies the same first-match rules.
                                                    count++;
                                                    ApplyDiscSchemesBasedOnProType(rowData, xEle, count, Convert.ToInt32(SchemeOffersPropertyTypes.SerialNoLevel), _bodyDataSource);
                                                }
                                                #endregion

                                                #region To Check Sceheme-Serial-Master(From 16.11.1)
                                                else if (rowData.GetCMDTValue(FCols.a_serMas.ToString()).Id.Equals(Convert.ToInt64(xEle.Attribute("ProductId").Value)) &&
                                                    ValidationToCheckIsBarcodeWiseSchemes(xEle, rowData) &&
                                                    dt.Attribute("SchemeProType") != null && Convert.ToInt32(dt.Attribute("SchemeProType").Value).Equals(Convert.ToInt32(SchemeOffersPropertyTypes.BarcodeLevel)))
                                                {
                                                    // Serial-master scheme, matched on a_serMas and
                                                    // typed as BarcodeLevel.
                                                    count++;
                                                    ApplyDiscSchemesBasedOnProType(rowData, xEle, count, Convert.ToInt32(SchemeOffersPropertyTypes.BarcodeLevel), _bodyDataSource);
                                                }
                                                #endregion
                                            }
                                        }
                                    }
                                }
                            }
                            #endregion
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Marks the rows a scheme touched with the IsDiscProductWiseApply flag. It first registers
        /// the key on the row with a default of false. It then sets the flag to true on the row and
        /// on every body row sharing its key for the given level. An unknown level only registers
        /// the key.
        /// </summary>
        private void AssignAppliedSchemeVarForDiscScheme(int schemeProType, FTransDynamicData item, Boolean isBarcodeWise, ObservableCollection<FTransDynamicData> _bodyDataSource)
        {
            item.AddMemberToDict("IsDiscProductWiseApply", FDataTypes.IntegerType.ToString(), false);

            if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.ProductLevel))
            {
                item.AssignKeyValue("IsDiscProductWiseApply", true);
                // The Select with a side effect does the assignment. ToList forces the lazy query
                // to run, and without it no row would be updated. In barcode-wise mode only rows
                // with the same product and the same barcode, compared case-insensitively, are
                // flagged.
                if (isBarcodeWise)
                    _bodyDataSource.Where(x => x.GetCMDTValue(FCols.a_prdt.ToString()).Id.Equals(item.GetCMDTValue(FCols.a_prdt.ToString()).Id) && x.GetStringTValue(FCols.mcbarcode.ToString()).ToLower().Equals(item.GetStringTValue(FCols.mcbarcode.ToString()).ToLower())).Select(x => { x.AssignKeyValue("IsDiscProductWiseApply", true); return x; }).ToList();
                else
                    _bodyDataSource.Where(x => x.GetCMDTValue(FCols.a_prdt.ToString()).Id.Equals(item.GetCMDTValue(FCols.a_prdt.ToString()).Id)).Select(x => { x.AssignKeyValue("IsDiscProductWiseApply", true); return x; }).ToList();
            }
            else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.SerialNoLevel))
            {
                item.AssignKeyValue("IsDiscProductWiseApply", true);
                // At serial-number level, siblings are all rows with the same serial_no Id,
                // whatever their product.
                _bodyDataSource.Where(x => x.GetCMDTValue(FCols.serial_no.ToString()).Id.Equals(item.GetCMDTValue(FCols.serial_no.ToString()).Id)).Select(x => { x.AssignKeyValue("IsDiscProductWiseApply", true); return x; }).ToList();
            }
            else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.BarcodeLevel))
            {
                item.AssignKeyValue("IsDiscProductWiseApply", true);
                // At barcode level, siblings share the a_serMas Id.
                _bodyDataSource.Where(x => x.GetCMDTValue(FCols.a_serMas.ToString()).Id.Equals(item.GetCMDTValue(FCols.a_serMas.ToString()).Id)).Select(x => { x.AssignKeyValue("IsDiscProductWiseApply", true); return x; }).ToList();
            }
        }

        /// <summary>
        /// Serial and serial-master counterpart of the inline product-level pricing. schemeNo is
        /// the caller's running match count within the scheme group. Unlike the inline path, the
        /// percentage branch also stores the percentage in f_ofr next to the amount.
        /// </summary>
        private void ApplyDiscSchemesBasedOnProType(FTransDynamicData data, XElement xele, int schemeNo, int schemeProType, ObservableCollection<FTransDynamicData> _bodyDataSource)
        {
            bool isBarcodeWise = false; string barcode = string.Empty;
            // The available quantity is computed for the given level. When it is zero or less,
            // nothing is touched.
            decimal avilableQty = GetAvailbleQtyForDiscSchemeOnProType(_bodyDataSource, data, xele, out barcode, out isBarcodeWise, schemeProType);

            // Because the available quantity is positive here, a non-positive pool can only come
            // from a Qty larger than the available quantity.
            if (avilableQty > 0)
            {
                //make Applied Qty Calculation
                decimal dQty = data.GetDecimalTValue(FCols.f_qty.ToString()); decimal pQty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                decimal dPercnt = 0; decimal dOffer = 0;
                if (xele.Attribute("DiscPercentage") != null)
                    decimal.TryParse(xele.Attribute("DiscPercentage").Value, out dPercnt);
                if (xele.Attribute("Discount") != null)
                    decimal.TryParse(xele.Attribute("Discount").Value, out dOffer);
                int multiMulVal = 0; int remainSchemeQty = 0;

                // Same whole-multiple and pool computation as the product-level path. For example,
                // available 5 and Qty 2 give multiMulVal 2 and a pool of 5.
                if (avilableQty >= pQty)
                {
                    string[] values = (avilableQty / pQty).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                    if (values != null) int.TryParse(values[0], out multiMulVal);

                    remainSchemeQty = Convert.ToInt32(avilableQty);
                }

                List<FTransDynamicData> list = new List<FTransDynamicData>();

                // The result picks the row set. 1 takes every row with the matching serial or
                // serial-master Id. 2 also requires the same product as the edited row. Any other
                // value leaves the list empty, so nothing is priced.
                int checkIsExistInList = IsProductExistInList(xele, data.GetCMDTValue(FCols.a_prdt.ToString()).Id);
                if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.ProductLevel))
                    list = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.a_prdt.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).ToList<FTransDynamicData>();
                else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.SerialNoLevel))
                {
                    if (checkIsExistInList == 1)
                        list = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.serial_no.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).ToList<FTransDynamicData>();
                    else if (checkIsExistInList == 2)
                        list = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.serial_no.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && x.GetCMDTValue(FCols.a_prdt.ToString()).Id.Equals(data.GetCMDTValue(FCols.a_prdt.ToString()).Id)).ToList<FTransDynamicData>();
                }
                else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.BarcodeLevel))
                {
                    if (checkIsExistInList == 1)
                        list = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.a_serMas.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).ToList<FTransDynamicData>();
                    else if (checkIsExistInList == 2)
                        list = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.a_serMas.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && x.GetCMDTValue(FCols.a_prdt.ToString()).Id.Equals(data.GetCMDTValue(FCols.a_prdt.ToString()).Id)).ToList<FTransDynamicData>();
                }

                // Rows in the list are priced only when ValidBarcodeOrProduct accepts them for
                // this level and barcode mode.
                foreach (FTransDynamicData item in list)
                {
                    if (ValidBarcodeOrProduct(isBarcodeWise, xele, item, barcode, schemeProType))
                    {
                        AssignAppliedSchemeVarForDiscScheme(schemeProType, item, isBarcodeWise, _bodyDataSource);

                        // Percentage path with the same pool rules as the product-level loop.
                        if (dPercnt > 0)
                        {
                            if (item.GetDecimalTValue(FCols.f_qty.ToString()) < avilableQty)
                            {
                                // If the pool goes negative, neither f_ofr nor f_oframt is
                                // written, so the row keeps its previous values.
                                remainSchemeQty -= Convert.ToInt32(item.GetDecimalTValue(FCols.f_qty.ToString()));
                                if (!(remainSchemeQty < 0))
                                {
                                    item.AssignKeyValue(FCols.f_ofr.ToString(), dPercnt);
                                    item.AssignKeyValue(FCols.f_oframt.ToString(), Math.Round((item.GetDecimalTValue(FCols.f_qty.ToString())) * (item.GetDecimalTValue(FCols.f_lqty.ToString())) * dPercnt / 100, 2));
                                }
                            }
                            else
                            {
                                // For a row at or above the available quantity, the rate and the
                                // amount on the available quantity are stored. With no whole
                                // multiple, the first match in the group clears both columns.
                                if (multiMulVal > 0)
                                {
                                    item.AssignKeyValue(FCols.f_ofr.ToString(), dPercnt);
                                    item.AssignKeyValue(FCols.f_oframt.ToString(), Math.Round((avilableQty) * (item.GetDecimalTValue(FCols.f_lqty.ToString())) * dPercnt / 100, 2));
                                }
                                else if (schemeNo <= 1)
                                {
                                    item.AssignKeyValue(FCols.f_ofr.ToString(), 0);
                                    item.AssignKeyValue(FCols.f_oframt.ToString(), 0);
                                }
                            }
                        }
                        else
                        {
                            // Flat per-unit Discount path. Only f_oframt is written here, and
                            // f_ofr is left as it was.
                            if (item.GetDecimalTValue(FCols.f_qty.ToString()) < avilableQty)
                            {
                                remainSchemeQty -= Convert.ToInt32(item.GetDecimalTValue(FCols.f_qty.ToString()));
                                if (!(remainSchemeQty < 0))
                                {
                                    // On a later match in the group with a non-multiple quantity,
                                    // the row's existing amount divided by dQty is added. For
                                    // example, an existing 8 with dQty 4 gives 2, plus row qty 1 ×
                                    // Discount 3, for 5.
                                    if (dQty % pQty != 0 && schemeNo > 1)
                                    {
                                        decimal norval = (item.GetDecimalTValue(FCols.f_oframt.ToString())) / dQty;
                                        if (norval > 0) dQty--;
                                        item.AssignKeyValue(FCols.f_oframt.ToString(), norval + item.GetDecimalTValue(FCols.f_qty.ToString()) * dOffer);
                                    }
                                    else
                                    {
                                        item.AssignKeyValue(FCols.f_oframt.ToString(), item.GetDecimalTValue(FCols.f_qty.ToString()) * dOffer);
                                    }
                                }
                                else
                                    item.AssignKeyValue(FCols.f_oframt.ToString(), 0);
                            }
                            else
                            {
                                // A row at or above the available quantity is priced on the
                                // available quantity × Discount, with the same carry-over rule for
                                // later matches.
                                if (multiMulVal > 0)
                                {
                                    if (dQty % pQty != 0 && schemeNo > 1)
                                    {
                                        decimal norval = (item.GetDecimalTValue(FCols.f_oframt.ToString())) / dQty;
                                        if (norval > 0) dQty--;
                                        item.AssignKeyValue(FCols.f_oframt.ToString(), norval + avilableQty * dOffer);
                                    }
                                    else
                                    {
                                        item.AssignKeyValue(FCols.f_oframt.ToString(), avilableQty * dOffer);
                                    }
                                }
                                else if (schemeNo <= 1)
                                    item.AssignKeyValue(FCols.f_oframt.ToString(), 0);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
