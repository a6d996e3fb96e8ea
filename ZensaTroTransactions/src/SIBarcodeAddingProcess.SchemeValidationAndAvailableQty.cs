/*
 * Helpers that decide whether a scheme or offer, given as an XElement, applies to a branch and to
 * a transaction body row, and that total the net quantity of body rows falling under that scheme.
 * The scheme element supplies a ProductId attribute, an optional IsBarcodeWise flag with an
 * EANCode, and grandchild elements that carry their own ProductId values. The schemeProType
 * argument picks which row column is compared with the scheme's ProductId: Cum uses ItemId,
 * Specific uses CumGroupId and Pro_rata uses CumId, and this mapping is the same in
 * ValidBarcodeOrProduct and both quantity methods. None of the methods reads or writes struct
 * fields, so they depend only on their arguments. The barcode and isBarcodeWise out values of the
 * quantity methods have the same form as the inputs ValidBarcodeOrProduct takes.
 */
#region NameSpaces

using GarlaRex.Rules;
using TalleTor;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

#endregion NameSpaces

namespace ZensaTro.Transactions
{
    public partial struct SIBarcodeAddingProcess
    {
        /// <summary>
        /// XMLValidationForBranch for offers and schemes
        /// </summary>
        /// <param name="dataXele"></param>
        /// <param name="xele"></param>
        /// <param name="branchId"></param>
        /// <returns></returns>
        public bool BranchValidationForSchemesAndOffers(XElement dataXele, XElement xele, long branchId)
        {
            // Starts as not applicable, so the result is false whenever dataXele has a Branch
            // child but xele is not named Branch, or none of xele's children carries a BranchId
            // attribute.
            bool isApplicable = false;
            // A dataXele with no Branch child puts no branch limit on the scheme, so it applies
            // everywhere.
            if (dataXele.Element("Branch") != null)
            {
                if (xele.Name.ToString() == "Branch")
                {

                    // A Branch element with no children is treated as covering every branch.
                    if (xele != null && xele.HasElements)
                    {
                        foreach (XElement ix in xele.Elements())
                        {
                            // Children without a BranchId attribute are skipped and leave the
                            // current result unchanged; a non-numeric BranchId makes
                            // Convert.ToInt64 throw a FormatException.
                            if (ix.Attribute("BranchId") != null)
                            {
                                // The loop stops at the first match, so an earlier mismatch never
                                // overrides it. Example: branchId 5 with children BranchId 3 and 5
                                // gives false, then true, then break; children 3 and 7 end as
                                // false.
                                if (branchId.Equals(Convert.ToInt64(ix.Attribute("BranchId").Value)))
                                {
                                    isApplicable = true;
                                    break;
                                }
                                else
                                {
                                    isApplicable = false;
                                }
                            }
                        }
                    }
                    else
                        isApplicable = true;
                }
            }
            else
                isApplicable = true;

            return isApplicable;
        }

        /// <summary>
        /// ValidationToCheckIsBarcodeWiseSchemes For Offers and Schemes
        /// </summary>
        /// <param name="xele"></param>
        /// <param name="rowData"></param>
        /// <returns></returns>
        public bool ValidationToCheckIsBarcodeWiseSchemes(XElement xele, FTransDynamicData rowData)
        {
            // Only schemes whose IsBarcodeWise attribute is exactly the string "1" are checked
            // against the row; a missing or different flag makes every row pass.
            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                string barcode = string.Empty;
                // A missing EANCode attribute leaves the scheme barcode as an empty string for the
                // comparison below.
                if (xele.Attribute("EANCode") != null)
                    barcode = xele.Attribute("EANCode").Value;

                // Both sides are lowercased before comparing, so the match ignores case and is
                // checked against the row's Barcode column.
                if (barcode.ToLower().Equals(rowData.GetStringTValue(FCols.Barcode.ToString()).ToLower()))
                {
                    return true;
                }
                else
                { return false; }
            }
            else { return true; }
        }

        /// <summary>
        /// GetAvailbleQtyForQtyBaseScheme
        /// </summary>
        /// <param name="_bodyDataSource"></param>
        /// <param name="xele"></param>
        /// <param name="barcode"></param>
        /// <param name="isBarcodeWise"></param>
        public decimal GetAvailbleQtyForQtyBaseScheme(ObservableCollection<FTransDynamicData> _bodyDataSource, XElement xele, out string barcode, out bool isBarcodeWise)
        {
            // Only the out values are filled in here; the quantity returned is the initial zero.
            decimal ExistGivenFreeQty = 0;
            barcode = string.Empty;
            isBarcodeWise = false;

            #region Get Product Id Based On Is Barcode Wise is True

            long productId = 0;
            // The ProductId attribute must be present and numeric; otherwise reading .Value or
            // Convert.ToInt64 throws before any output is set.
            productId = Convert.ToInt64(xele.Attribute("ProductId").Value);

            // isBarcodeWise and barcode are set only when the flag is "1", so callers get false
            // and an empty string for every other scheme.
            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                string eanCode = string.Empty;
                if (xele.Attribute("EANCode") != null)
                    eanCode = xele.Attribute("EANCode").Value;
                isBarcodeWise = true;
                barcode = eanCode;

            }

            #endregion
            return ExistGivenFreeQty;
        }

        /// <summary>
        /// GetAvailbleQtyForDiscScheme
        /// </summary>
        /// <param name="_bodyDataSource"></param>
        /// <param name="data"></param>
        /// <param name="xele"></param>
        /// <param name="barcode"></param>
        /// <param name="isBarcodeWise"></param>
        public decimal GetAvailbleQtyForDiscSchemeOnProType(ObservableCollection<FTransDynamicData> _bodyDataSource, FTransDynamicData data, XElement xele, out string barcode, out bool isBarcodeWise, int schemeProType)
        {
            // Returns the sum of Quantity minus GivenFreeQty over the body rows that match the
            // scheme, so free quantity already given is not counted again. Example: two Cum rows
            // with ItemId 42, one with Quantity 5 and GivenFreeQty 1 and one with 3 and 0, give 4
            // + 3 = 7 for ProductId 42.
            decimal ExistGivenFreeQty = 0;
            barcode = string.Empty;
            isBarcodeWise = false;

            #region Get Product Id Based On Is Barcode Wise is True

            long productId = 0;
            // ProductId is parsed before any branch is chosen, so a missing or non-numeric
            // ProductId throws even when schemeProType matches no case.
            productId = Convert.ToInt64(xele.Attribute("ProductId").Value);

            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                string eanCode = string.Empty;
                if (xele.Attribute("EANCode") != null)
                    eanCode = xele.Attribute("EANCode").Value;

                // A schemeProType other than Cum, Specific or Pro_rata skips all three sums and
                // leaves the total at zero, but the barcode outputs are still set below.
                if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Cum))
                {
                    // In barcode-wise mode a row must match both the chosen id column and,
                    // ignoring case, the scheme's EANCode in its Barcode column.
                    ExistGivenFreeQty = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.ItemId.ToString()).Id.Equals(productId) && x.GetStringTValue(LandevelEnums.FCols.Barcode.ToString()).ToLower().Equals(eanCode.ToLower())).Sum(x => (x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty")));
                }
                else if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Specific))
                {
                    ExistGivenFreeQty = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.CumGroupId.ToString()).Id.Equals(productId) && x.GetStringTValue(LandevelEnums.FCols.Barcode.ToString()).ToLower().Equals(eanCode.ToLower())).Sum(x => (x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty")));
                }
                else if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Pro_rata))
                {
                    ExistGivenFreeQty = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.CumId.ToString()).Id.Equals(productId) && x.GetStringTValue(LandevelEnums.FCols.Barcode.ToString()).ToLower().Equals(eanCode.ToLower())).Sum(x => (x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty")));
                }

                // The out values are set only on the barcode-wise path; on the other path they
                // keep false and the empty string.
                isBarcodeWise = true;
                barcode = eanCode;

            }
            else
            {
                // Without barcode matching, Cum compares only ItemId, while Specific and Pro_rata
                // also look at the scheme's grandchild product list.
                if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Cum))
                {
                    ExistGivenFreeQty = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.ItemId.ToString()).Id.Equals(productId)).Sum(x => (x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty")));
                }
                else if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Specific))
                {
                    // Grandchildren of xele are the product entries; if there are none, the
                    // Specific sum is skipped and the result stays zero.
                    List<XElement> xEleProducts = xele.Elements().Elements().ToList();

                    if (xEleProducts != null && xEleProducts.Count > 0)
                    {
                        string pId = xEleProducts[0].Attribute("ProductId").Value;
                        // When the first product entry's ProductId is the string "1", every row in
                        // the matching CumGroupId is counted; the first entry must carry a
                        // ProductId attribute or reading .Value throws.
                        if (!string.IsNullOrEmpty(pId) && pId == "1")
                        {
                            ExistGivenFreeQty = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.CumGroupId.ToString()).Id.Equals(productId)).Sum(x => (x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty")));
                        }
                        else
                        {
                            // Otherwise the total is limited to rows in the group that also share
                            // the ItemId of the data row passed in, which is the only place the
                            // data argument is used.
                            ExistGivenFreeQty = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.CumGroupId.ToString()).Id.Equals(productId) && x.GetCMDTValue(FCols.ItemId.ToString()).Id.Equals(data.GetCMDTValue(FCols.ItemId.ToString()).Id)).Sum(x => (x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty")));
                        }
                    }
                }
                else if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Pro_rata))
                {
                    // Pro_rata repeats the Specific steps but groups rows by CumId instead of
                    // CumGroupId.
                    List<XElement> xEleProducts = xele.Elements().Elements().ToList();

                    if (xEleProducts != null && xEleProducts.Count > 0)
                    {
                        string pId = xEleProducts[0].Attribute("ProductId").Value;
                        if (!string.IsNullOrEmpty(pId) && pId == "1")
                        {
                            ExistGivenFreeQty = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.CumId.ToString()).Id.Equals(productId)).Sum(x => (x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty")));
                        }
                        else
                        {
                            ExistGivenFreeQty = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.CumId.ToString()).Id.Equals(productId) && x.GetCMDTValue(FCols.ItemId.ToString()).Id.Equals(data.GetCMDTValue(FCols.ItemId.ToString()).Id)).Sum(x => (x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty")));
                        }
                    }
                }
            }
            #endregion

            return ExistGivenFreeQty;

        }

        /// <summary>
        /// IsProductExistInList
        /// </summary>
        /// <param name="xele"></param>
        /// <param name="productId"></param>
        /// <returns></returns>
        public int IsProductExistInList(XElement xele, long productId)
        {
            // Returns 0, 1 or 2: 0 when there are no grandchild product entries or no entry
            // matches, 1 when the first entry's ProductId is the string "1", and 2 when some
            // entry's ProductId equals productId.
            List<XElement> xEleProducts = xele.Elements().Elements().ToList();
            if (xEleProducts != null && xEleProducts.Count > 0)
            {
                string pId = xEleProducts[0].Attribute("ProductId").Value;
                // The first entry is checked for "1" before any match, so the result is 1 whatever
                // productId is; the first entry needs a ProductId attribute or reading .Value
                // throws.
                if (!string.IsNullOrEmpty(pId) && pId == "1")
                {
                    return 1;
                }
                else
                {
                    // Entries without a ProductId are skipped, and entries whose parsed ProductId
                    // is 1 are excluded, so productId 1 can only yield 0 here. Example: entries 10
                    // and 20 with productId 20 give 2; with productId 30 they give 0.
                    List<XElement> xElePro = xEleProducts.Where(x => x.Attribute("ProductId") != null && (Convert.ToInt64(x.Attribute("ProductId").Value).Equals(productId) && !(Convert.ToInt64(x.Attribute("ProductId").Value) == 1L))).ToList();

                    if (xElePro != null && xElePro.Count > 0)
                    {
                        return 2;
                    }
                }
            }
            // Reached when the list is empty or the filtered list has no entries.
            return 0;
        }

        /// <summary>
        /// ValidBarcodeOrProduct for Schemes
        /// </summary>
        /// <param name="isBarcodeWise"></param>
        /// <param name="xele"></param>
        /// <param name="item"></param>
        /// <param name="barcode"></param>
        public bool ValidBarcodeOrProduct(bool isBarcodeWise, XElement xele, FTransDynamicData item, string barcode, int schemeProType)
        {
            // Compares the item's id column chosen by schemeProType with the scheme's ProductId;
            // when isBarcodeWise is true, the item's EANCode column must also equal barcode,
            // ignoring case.
            if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Cum))
            {
                // The barcode check here reads the EANCode column, while the quantity methods
                // filter rows on the Barcode column.
                if (isBarcodeWise ? (item.GetCMDTValue(FCols.ItemId.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && (item.GetStringTValue(LandevelEnums.FCols.EANCode.ToString()).ToLower().Equals(barcode.ToLower()))) : (item.GetCMDTValue(FCols.ItemId.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))))
                {
                    return true;
                }
                else
                    return false;
            }
            else if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Specific))
            {
                // Specific compares the item's CumGroupId with the scheme's ProductId.
                if (isBarcodeWise ? (item.GetCMDTValue(FCols.CumGroupId.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && (item.GetStringTValue(LandevelEnums.FCols.EANCode.ToString()).ToLower().Equals(barcode.ToLower()))) : (item.GetCMDTValue(FCols.CumGroupId.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))))
                {
                    return true;
                }
                else
                    return false;
            }
            else if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Pro_rata))
            {
                // Pro_rata compares CumId; any schemeProType outside the three cases returns
                // false.
                if (isBarcodeWise ? (item.GetCMDTValue(FCols.CumId.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && (item.GetStringTValue(LandevelEnums.FCols.EANCode.ToString()).ToLower().Equals(barcode.ToLower()))) : (item.GetCMDTValue(FCols.CumId.ToString()).Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))))
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// GetAvailbleQtyForDiscScheme
        /// </summary>
        /// <param name="_bodyDataSource"></param>
        /// <param name="data"></param>
        /// <param name="xele"></param>
        /// <param name="barcode"></param>
        /// <param name="isBarcodeWise"></param>
        public decimal GetAvailbleQtyForLeastMRPDiscSchemes(ObservableCollection<FTransDynamicData> _bodyDataSource, FTransDynamicData data, XElement xele, out string barcode, out bool isBarcodeWise, int schemeProType)
        {
            // Follows the same steps and mapping as GetAvailbleQtyForDiscSchemeOnProType,
            // returning Quantity minus GivenFreeQty summed over matching rows and filling the same
            // out values.
            decimal ExistGivenFreeQty = 0;
            barcode = string.Empty;
            isBarcodeWise = false;

            #region Get Product Id Based On Is Barcode Wise is True

            long productId = 0;
            productId = Convert.ToInt64(xele.Attribute("ProductId").Value);

            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                string eanCode = string.Empty;
                if (xele.Attribute("EANCode") != null)
                    eanCode = xele.Attribute("EANCode").Value;

                // Barcode-wise sums require both the id column chosen by schemeProType and a
                // case-insensitive Barcode match with EANCode.
                if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Cum))
                {
                    ExistGivenFreeQty = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.ItemId.ToString()).Id.Equals(productId) && x.GetStringTValue(LandevelEnums.FCols.Barcode.ToString()).ToLower().Equals(eanCode.ToLower())).Sum(x => (x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty")));
                }
                else if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Specific))
                {
                    ExistGivenFreeQty = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.CumGroupId.ToString()).Id.Equals(productId) && x.GetStringTValue(LandevelEnums.FCols.Barcode.ToString()).ToLower().Equals(eanCode.ToLower())).Sum(x => (x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty")));
                }
                else if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Pro_rata))
                {
                    ExistGivenFreeQty = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.CumId.ToString()).Id.Equals(productId) && x.GetStringTValue(LandevelEnums.FCols.Barcode.ToString()).ToLower().Equals(eanCode.ToLower())).Sum(x => (x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty")));
                }

                // Like the other quantity method, only this path sets isBarcodeWise to true and
                // barcode to the EANCode.
                isBarcodeWise = true;
                barcode = eanCode;
            }
            else
            {
                // Without barcode matching, Cum counts every row whose ItemId equals the scheme's
                // ProductId.
                if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Cum))
                {
                    ExistGivenFreeQty = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.ItemId.ToString()).Id.Equals(productId)).Sum(x => (x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty")));
                }
                else if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Specific))
                {
                    List<XElement> xEleProducts = xele.Elements().Elements().ToList();

                    if (xEleProducts != null && xEleProducts.Count > 0)
                    {
                        string pId = xEleProducts[0].Attribute("ProductId").Value;
                        // A first product entry with ProductId "1" counts the whole CumGroupId
                        // group; otherwise only rows sharing the data row's ItemId are counted.
                        if (!string.IsNullOrEmpty(pId) && pId == "1")
                        {
                            ExistGivenFreeQty = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.CumGroupId.ToString()).Id.Equals(productId)).Sum(x => (x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty")));
                        }
                        else
                        {
                            ExistGivenFreeQty = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.CumGroupId.ToString()).Id.Equals(productId) && x.GetCMDTValue(FCols.ItemId.ToString()).Id.Equals(data.GetCMDTValue(FCols.ItemId.ToString()).Id)).Sum(x => (x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty")));
                        }
                    }
                }
                else if (schemeProType == Convert.ToInt32(LandevelEnums.SchemeOffersPropertyTypes.Pro_rata))
                {
                    List<XElement> xEleProducts = xele.Elements().Elements().ToList();

                    if (xEleProducts != null && xEleProducts.Count > 0)
                    {
                        string pId = xEleProducts[0].Attribute("ProductId").Value;
                        // The same rule for Pro_rata, using the CumId column.
                        if (!string.IsNullOrEmpty(pId) && pId == "1")
                        {
                            ExistGivenFreeQty = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.CumId.ToString()).Id.Equals(productId)).Sum(x => (x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty")));
                        }
                        else
                        {
                            ExistGivenFreeQty = _bodyDataSource.Where(x => x.GetCMDTValue(FCols.CumId.ToString()).Id.Equals(productId) && x.GetCMDTValue(FCols.ItemId.ToString()).Id.Equals(data.GetCMDTValue(FCols.ItemId.ToString()).Id)).Sum(x => (x.GetDecimalTValue(LandevelEnums.FCols.Quantity.ToString()) - x.GetDecimalTValue("GivenFreeQty")));
                        }
                    }
                }
            }

            #endregion

            // Zero when no row matches, when the product list is empty, or when schemeProType is
            // not one of the three handled types.
            return ExistGivenFreeQty;
        }
    }
}
