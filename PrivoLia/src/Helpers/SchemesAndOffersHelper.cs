/*
 * Decides whether scheme and offer XML elements apply to a POS bill line, and works out how much
 * bill quantity a scheme may use. The class keeps no state, so each method reads only its
 * arguments. Most methods follow one pattern. They read the scheme element's ProductId attribute
 * and, when IsBarcodeWise is "1", also its EANCode. They then sum Qty minus GivenFreeQty over bill
 * lines whose FreeQtyGiven is false. Brand and category variants leave out lines already flagged
 * as handled at the product level (and, for category, the brand level). GetFinalList orders scheme
 * grandchildren so those without SchemeProType come first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor;
using TalleTor.FusilEnums;

namespace PrivoLia.Helpers
{
	public class SchemesAndOffersHelper
	{
		public SchemesAndOffersHelper() { }

		/// <summary>
		/// BranchValidationForSchemesAndOffers
		/// </summary>
		/// <param name="dataXele"></param>
		/// <param name="xele"></param>
		/// <param name="branchId"></param>
		/// <returns></returns>
		public bool BranchValidationForSchemesAndOffers(XElement dataXele, XElement xele, long branchId)
		{
			// Starts false, so the result stays false when dataXele has a Branch child but xele is
			// not itself named "Branch".
			bool isBranchAllow = false;
			// If dataXele has no Branch child there is no branch restriction, and the final else
			// returns true.
			if (dataXele.Element("Branch") != null)
			{
				if (xele.Name.ToString() == "Branch")
				{
					// A Branch element with no children restricts nothing, so every branch is
					// allowed.
					if (xele != null && xele.HasElements)
					{
						// Children without a BranchId attribute are skipped. A non-matching one
						// sets false, and the first match sets true and stops the scan. So the
						// result is true only if some child matches. Example: children with
						// BranchId 3 and 7 and branchId 7 give true, while branchId 5 gives false.
						// A non-numeric BranchId makes Convert.ToInt64 throw.
						foreach (var item in xele.Elements())
						{
							if (item.Attribute("BranchId") != null)
							{
								if (branchId.Equals(Convert.ToInt64(item.Attribute("BranchId").Value)))
								{
									isBranchAllow = true;
									break;
								}
								else
									isBranchAllow = false;
							}
						}
					}
					else
						isBranchAllow = true;
				}
			}
			else
				isBranchAllow = true;

			return isBranchAllow;
		}

		/// <summary>
		/// ValidationToCheckIsBarcodeWiseSchemes
		/// </summary>
		/// <param name="xele"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		public bool ValidationToCheckIsBarcodeWiseSchemes(XElement xele, AccountingPOSBodyData data)
		{
			// Only a scheme marked IsBarcodeWise "1" restricts by barcode; any other value or a
			// missing attribute returns true.
			if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
			{
				string eanCode = string.Empty;
				// A missing EANCode leaves an empty string, so only a line whose barcode is also
				// empty can match.
				if (xele.Attribute("EANCode") != null)
					eanCode = xele.Attribute("EANCode").Value;

				// The comparison ignores case by lower-casing both sides. For example, EANCode
				// "ab12" matches a line barcode of "AB12".
				if (eanCode.ToLower().Equals(data.Barcode.ToLower()))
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
		/// ValidBarcodeOrProduct
		/// </summary>
		/// <param name="isBarcodeWise"></param>
		/// <param name="xele"></param>
		/// <param name="item"></param>
		/// <param name="barcode"></param>
		/// <param name="schemeProType"></param>
		/// <returns></returns>
		public bool ValidBarcodeOrProduct(bool isBarcodeWise, XElement xele, AccountingPOSBodyData item, string barcode, int schemeProType)
		{
			// The scheme's ProductId attribute is compared with the line's Product.Id, Brand.Id or
			// Category.Id, depending on schemeProType. The same attribute name carries the brand
			// or category id in those cases. The attribute must be present and numeric, or the
			// conversion throws.
			if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Product))
			{
				// When barcode-wise, the line must also carry the given barcode, ignoring case.
				// For example, product 5 with barcode "X1" does not match a line for product 5
				// scanned as "X2".
				if (isBarcodeWise)
				{
					if (item.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && item.Barcode.ToLower().Equals(barcode.ToLower()))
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
					if (item.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)))
					{
						return true;
					}
					else
					{
						return false;
					}
				}
			}
			else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Brand))
			{
				// Brand case: the ProductId attribute is read as a brand id and checked against
				// item.Brand.Id.
				if (isBarcodeWise)
				{
					if (item.Brand.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && item.Barcode.ToLower().Equals(barcode.ToLower()))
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
					if (item.Brand.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)))
					{
						return true;
					}
					else
					{
						return false;
					}
				}
			}
			else if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Category))
			{
				// Category case: the ProductId attribute is read as a category id and checked
				// against item.Category.Id.
				if (isBarcodeWise)
				{
					if (item.Category.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && item.Barcode.ToLower().Equals(barcode.ToLower()))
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
					if (item.Category.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)))
					{
						return true;
					}
					else
					{
						return false;
					}
				}
			}

			// Any schemeProType other than Product, Brand or Category never matches.
			return false;
		}

		/// <summary>
		/// IsProductExistInList
		/// </summary>
		/// <param name="xele"></param>
		/// <param name="productId"></param>
		/// <returns></returns>
		public int IsProductExistInList(XElement xele, long productId)
		{
			// Looks two levels down, at the children of xele's children. It returns 1 when the
			// first of these has ProductId exactly "1", and 2 when any has a ProductId equal to
			// productId. Otherwise it returns 0, including when there are none.
			List<XElement> schemeXEle = xele.Elements().Elements().ToList();

			if (schemeXEle != null && schemeXEle.Count > 0)
			{
				// The first grandchild must have a ProductId attribute, or reading Value throws.
				var pId = schemeXEle[0].Attribute("ProductId").Value;
				if (!string.IsNullOrEmpty(pId) && pId == "1")
				{
					return 1;
				}

				// Grandchildren without ProductId are skipped here. Example: ProductIds 5 and 9
				// with productId 9 return 2, while productId 4 returns 0.
				var itemIfExist = schemeXEle.Where(x => x.Attribute("ProductId") != null && Convert.ToInt64(x.Attribute("ProductId").Value).Equals(productId) && Convert.ToInt64(x.Attribute("ProductId").Value) != 1).ToList();

				if (itemIfExist != null && itemIfExist.Count > 0)
				{
					return 2;
				}
			}
			return 0;
		}

		/// <summary>
		/// GetFinalList
		/// </summary>
		/// <param name="SchemeXEle"></param>
		/// <returns></returns>
		public List<XElement> GetFinalList(XElement SchemeXEle)
		{
			List<XElement> newList = new List<XElement>();

			// Flattens xele's grandchildren; the direct children are only containers here.
			List<XElement> schemeXEle = SchemeXEle.Elements().Elements().ToList();

			if (schemeXEle != null && schemeXEle.Count > 0)
			{
				// Sorts ascending by SchemeProType parsed as a decimal, so a non-numeric value
				// throws. OrderBy is stable, so equal types keep document order.
				var orderedList = schemeXEle.Where(x => x.Attribute("SchemeProType") != null).OrderBy(x => Convert.ToDecimal(x.Attribute("SchemeProType").Value)).ToList();
				var unOrderedList = schemeXEle.Where(x => x.Attribute("SchemeProType") == null).ToList();
				// Grandchildren without SchemeProType go first in document order, followed by the
				// sorted ones. Example: types 3, none, 1 give [none, 1, 3]. With none missing, the
				// result is just the sorted list.
				if (unOrderedList != null && unOrderedList.Count > 0)
				{
					foreach (var item in unOrderedList)
					{
						newList.Add(item);
					}
					foreach (var item in orderedList)
					{
						newList.Add(item);
					}
				}
				else
				{
					foreach (var item in orderedList)
					{
						newList.Add(item);
					}
				}
			}

			return newList;
		}

		/// <summary>
		/// GetAvailbleQtyForQtyBaseScheme
		/// </summary>
		/// <param name="_bodyDataSource"></param>
		/// <param name="xele"></param>
		/// <param name="barcode"></param>
		/// <param name="isBarcodeWise"></param>
		/// <returns></returns>
		public decimal GetAvailbleQtyForQtyBaseScheme(ObservableCollection<AccountingPOSBodyData> _bodyDataSource, XElement xele, out string barcode, out bool isBarcodeWise)
		{
			// Returns the bill quantity still usable by a quantity-based scheme for one product.
			// Lines already marked FreeQtyGiven are ignored. The out values tell the caller
			// whether the scheme is barcode-wise and which EAN it used, matching the inputs
			// ValidBarcodeOrProduct takes.
			decimal availbleQty = 0;
			barcode = string.Empty;
			isBarcodeWise = false;
			long productId = 0;
			// ProductId must be present and numeric, or this throws before any output is useful.
			productId = Convert.ToInt64(xele.Attribute("ProductId").Value);

			if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
			{
				string eanCode = string.Empty;
				if (xele.Attribute("EANCode") != null)
					eanCode = xele.Attribute("EANCode").Value;

				// Each line contributes Qty minus GivenFreeQty. Example: lines with Qty 3/Given 1
				// and Qty 2/Given 0 for the same product and EAN sum to 4.
				availbleQty = _bodyDataSource.Where(x => x.Product.Id.Equals(productId) && x.Barcode.ToLower().Equals(eanCode.ToLower()) && x.FreeQtyGiven == false).Sum(x => (x.Qty - x.GivenFreeQty));

				isBarcodeWise = true;
				barcode = eanCode;
			}
			else
			{
				// Without the barcode restriction, every unflagged line of the product counts,
				// whatever its barcode.
				availbleQty = _bodyDataSource.Where(x => x.Product.Id.Equals(productId) && x.FreeQtyGiven == false).Sum(x => (x.Qty - x.GivenFreeQty));
			}

			return availbleQty;
		}

        /// <summary>
        /// GetAvailbleQtyForDiscSchemeOnProType
        /// </summary>
        /// <param name="_bodyDataSource"></param>
        /// <param name="xele"></param>
        /// <param name="barcode"></param>
        /// <param name="isBarcodeWise"></param>
        /// <returns></returns>
        public decimal GetAvailbleQtyForDiscSchemeOnProType(ObservableCollection<AccountingPOSBodyData> _bodyDataSource,AccountingPOSBodyData data, XElement xele, out string barcode, out bool isBarcodeWise, int schemeProType)
		{
			// Disc-scheme variant whose matched id depends on schemeProType. Brand sums skip lines
			// with IsDiscProductWiseApply set. Category sums also skip lines with
			// IsDiscBrandWiseApply set. So a line flagged at a narrower level is not counted again
			// at a wider one. A schemeProType outside the three values returns 0.
			decimal availbleQty = 0;
			barcode = string.Empty;
			isBarcodeWise = false;
			long productId = 0;
			productId = Convert.ToInt64(xele.Attribute("ProductId").Value);

			if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
			{
				string eanCode = string.Empty;
				if (xele.Attribute("EANCode") != null)
					eanCode = xele.Attribute("EANCode").Value;

				// Barcode-wise path: the three checks are exclusive, since schemeProType equals at
				// most one value. barcode and isBarcodeWise are set even when no branch runs.
				if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Product))
				{
					availbleQty = _bodyDataSource.Where(x => x.Product.Id.Equals(productId) && x.Barcode.ToLower().Equals(eanCode.ToLower()) && x.FreeQtyGiven == false).Sum(x => (x.Qty - x.GivenFreeQty));
				}
				if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Brand))
				{
					availbleQty = _bodyDataSource.Where(x => x.Brand.Id.Equals(productId) && x.Barcode.ToLower().Equals(eanCode.ToLower()) && x.FreeQtyGiven == false && x.IsDiscProductWiseApply == false).Sum(x => (x.Qty - x.GivenFreeQty));
				}
				if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Category))
				{
					availbleQty = _bodyDataSource.Where(x => x.Category.Id.Equals(productId) && x.Barcode.ToLower().Equals(eanCode.ToLower()) && x.FreeQtyGiven == false && x.IsDiscProductWiseApply == false && x.IsDiscBrandWiseApply == false).Sum(x => (x.Qty - x.GivenFreeQty));
				}

				isBarcodeWise = true;
				barcode = eanCode;
			}
			else
			{
				if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Product))
				{
					availbleQty = _bodyDataSource.Where(x => x.Product.Id.Equals(productId) && x.FreeQtyGiven == false).Sum(x => (x.Qty - x.GivenFreeQty));
				}
				if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Brand))
				{
					// Non-barcode brand path: reads xele's grandchildren, and if there are none
					// the quantity stays 0. If the first grandchild's ProductId is "1", every
					// unflagged line of the brand counts. Otherwise only lines with the same
					// product as data count.
					var orderedList = xele.Elements().Elements().ToList();
					if (orderedList != null && orderedList.Count > 0)
					{
						var pId = orderedList[0].Attribute("ProductId").Value;
						if (!string.IsNullOrEmpty(pId) && pId == "1")
						{
							availbleQty = _bodyDataSource.Where(x => x.Brand.Id.Equals(productId) && x.FreeQtyGiven == false && x.IsDiscProductWiseApply == false).Sum(x => (x.Qty - x.GivenFreeQty));
						}
						else
						{
							// Example: brand 12 has lines for product 5 (net 2) and product 6 (net
							// 3). When data is product 5, this returns 2.
							availbleQty = _bodyDataSource.Where(x => x.Brand.Id.Equals(productId) && x.FreeQtyGiven == false && x.IsDiscProductWiseApply == false && x.Product.Id.Equals(data.Product.Id)).Sum(x => (x.Qty - x.GivenFreeQty));
						}
					}
				}
				if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Category))
				{
					// Category path mirrors the brand path, with the extra brand-level flag
					// filter.
					var orderedList = xele.Elements().Elements().ToList();
					if (orderedList != null && orderedList.Count > 0)
					{
						var pId = orderedList[0].Attribute("ProductId").Value;
						if (!string.IsNullOrEmpty(pId) && pId == "1")
						{
							availbleQty = _bodyDataSource.Where(x => x.Category.Id.Equals(productId) && x.FreeQtyGiven == false && x.IsDiscProductWiseApply == false && x.IsDiscBrandWiseApply == false).Sum(x => (x.Qty - x.GivenFreeQty));
						}
						else
						{
							availbleQty = _bodyDataSource.Where(x => x.Category.Id.Equals(productId) && x.FreeQtyGiven == false && x.IsDiscProductWiseApply == false && x.IsDiscBrandWiseApply == false && x.Product.Id.Equals(data.Product.Id)).Sum(x => (x.Qty - x.GivenFreeQty));
						}
					}
				}

			}

			return availbleQty;
		}

        /// <summary>
        /// GetAvailbleQtyForQtyInBaseDiscSchemeOnProType
        /// </summary>
        /// <param name="_bodyDataSource"></param>
        /// <param name="xele"></param>
        /// <param name="barcode"></param>
        /// <param name="isBarcodeWise"></param>
        /// <returns></returns>
        public decimal GetAvailbleQtyForQtyInBaseDiscSchemeOnProType(ObservableCollection<AccountingPOSBodyData> _bodyDataSource, XElement xele, out string barcode, out bool isBarcodeWise, int schemeProType, long barcodeProductId)
        {
            // Qty-in-base variant, filtered on the IsQtyInBase flags instead of the disc flags. In
            // the non-barcode brand and category paths, a first grandchild ProductId other than
            // "1" narrows the sum to barcodeProductId. The sum is taken only when some
            // grandchild's ProductId equals barcodeProductId, otherwise the result stays 0.
            decimal availbleQty = 0;
            barcode = string.Empty;
            isBarcodeWise = false;
            long productId = 0;
            productId = Convert.ToInt64(xele.Attribute("ProductId").Value);

            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                string eanCode = string.Empty;
                if (xele.Attribute("EANCode") != null)
                    eanCode = xele.Attribute("EANCode").Value;

                if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Product))
                {
                    availbleQty = _bodyDataSource.Where(x => x.Product.Id.Equals(productId) && x.Barcode.ToLower().Equals(eanCode.ToLower()) && x.FreeQtyGiven == false).Sum(x => (x.Qty - x.GivenFreeQty));
                }
                if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Brand))
                {
                    // Barcode-wise brand sum skips lines already flagged
                    // IsQtyInBaseProductWiseApply.
                    availbleQty = _bodyDataSource.Where(x => x.Brand.Id.Equals(productId) && x.Barcode.ToLower().Equals(eanCode.ToLower()) && x.FreeQtyGiven == false && x.IsQtyInBaseProductWiseApply == false).Sum(x => (x.Qty - x.GivenFreeQty));
                }
                if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Category))
                {
                    // Barcode-wise category sum skips lines flagged at either the product or the
                    // brand level.
                    availbleQty = _bodyDataSource.Where(x => x.Category.Id.Equals(productId) && x.Barcode.ToLower().Equals(eanCode.ToLower()) && x.FreeQtyGiven == false && x.IsQtyInBaseProductWiseApply == false && x.IsQtyInBaseBrandWiseApply == false).Sum(x => (x.Qty - x.GivenFreeQty));
                }

                isBarcodeWise = true;
                barcode = eanCode;
            }
            else
            {
                if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Product))
                {
                    availbleQty = _bodyDataSource.Where(x => x.Product.Id.Equals(productId) && x.FreeQtyGiven == false).Sum(x => (x.Qty - x.GivenFreeQty));
                }
                if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Brand))
                {
                    var orderedList = xele.Elements().Elements().ToList();
                    if (orderedList != null && orderedList.Count > 0)
                    {
                        var pId = orderedList[0].Attribute("ProductId").Value;
                        if (!string.IsNullOrEmpty(pId) && pId == "1")
                        {
                            availbleQty = _bodyDataSource.Where(x => x.Brand.Id.Equals(productId) && x.FreeQtyGiven == false && x.IsQtyInBaseProductWiseApply == false).Sum(x => (x.Qty - x.GivenFreeQty));
                        }
                        else
                        {
                           // Example: grandchild ProductIds 5 and 8. With barcodeProductId 8,
                           // lines of brand productId for product 8 are summed. With
                           // barcodeProductId 4, nothing is summed and 0 is returned.
                           var totalDiscApply =  orderedList.Where(x => x.Attribute("ProductId") != null && Convert.ToInt64(x.Attribute("ProductId").Value).Equals(barcodeProductId) && Convert.ToInt64(x.Attribute("ProductId").Value) != 1).ToList();
                            if (totalDiscApply != null && totalDiscApply.Count > 0)
                            {
                                availbleQty = _bodyDataSource.Where(x => x.Brand.Id.Equals(productId) && x.FreeQtyGiven == false && x.IsQtyInBaseProductWiseApply == false && x.Product.Id.Equals(barcodeProductId)).Sum(x => (x.Qty - x.GivenFreeQty));
                            }
                        }
                    }
                }
                if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Category))
                {
                    var orderedList = xele.Elements().Elements().ToList();
                    if (orderedList != null && orderedList.Count > 0)
                    {
                        var pId = orderedList[0].Attribute("ProductId").Value;
                        if (!string.IsNullOrEmpty(pId) && pId == "1")
                        {
                            availbleQty = _bodyDataSource.Where(x => x.Category.Id.Equals(productId) && x.FreeQtyGiven == false && x.IsQtyInBaseProductWiseApply == false && x.IsQtyInBaseBrandWiseApply == false).Sum(x => (x.Qty - x.GivenFreeQty));
                        }
                        else
                        {
                           // Same membership test as the brand path; only when it passes are the
                           // category lines for barcodeProductId summed.
                           var totalDiscApply =  orderedList.Where(x => x.Attribute("ProductId") != null && Convert.ToInt64(x.Attribute("ProductId").Value).Equals(barcodeProductId) && Convert.ToInt64(x.Attribute("ProductId").Value) != 1).ToList();
                            if (totalDiscApply != null && totalDiscApply.Count > 0)
                            {
                                availbleQty = _bodyDataSource.Where(x => x.Category.Id.Equals(productId) && x.FreeQtyGiven == false && x.IsQtyInBaseProductWiseApply == false && x.IsQtyInBaseBrandWiseApply == false && x.Product.Id.Equals(barcodeProductId)).Sum(x => (x.Qty - x.GivenFreeQty));
                            }
                        }
                    }
                }
            }

            return availbleQty;
        }

        /// <summary>
        /// GetAvailbleQtyForLeastMRPDiscSchemes
        /// </summary>
        /// <param name="_bodyDataSource"></param>
        /// <param name="xele"></param>
        /// <param name="barcode"></param>
        /// <param name="isBarcodeWise"></param>
        /// <returns></returns>
        public decimal GetAvailbleQtyForLeastMRPDiscSchemes(ObservableCollection<AccountingPOSBodyData> _bodyDataSource,AccountingPOSBodyData data, XElement xele, out string barcode, out bool isBarcodeWise, int schemeProType)
        {
            // Least-MRP variant, shaped like the disc variant (the narrowed case uses
            // data.Product.Id) but filtered on the IslMRP flags. Brand sums skip lines with
            // IslMRPProductWiseApply set, and category sums also skip lines with
            // IslMRPBrandWiseApply set.
            decimal availbleQty = 0;
            barcode = string.Empty;
            isBarcodeWise = false;
            long productId = 0;
            productId = Convert.ToInt64(xele.Attribute("ProductId").Value);

            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                string eanCode = string.Empty;
                if (xele.Attribute("EANCode") != null)
                    eanCode = xele.Attribute("EANCode").Value;

                if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Product))
                {
                    availbleQty = _bodyDataSource.Where(x => x.Product.Id.Equals(productId) && x.Barcode.ToLower().Equals(eanCode.ToLower()) && x.FreeQtyGiven == false).Sum(x => (x.Qty - x.GivenFreeQty));
                }
                if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Brand))
                {
                    // Barcode-wise brand sum: brand id match, EAN match ignoring case, and no
                    // product-level least-MRP flag.
                    availbleQty = _bodyDataSource.Where(x => x.Brand.Id.Equals(productId) && x.Barcode.ToLower().Equals(eanCode.ToLower()) && x.FreeQtyGiven == false && x.IslMRPProductWiseApply == false).Sum(x => (x.Qty - x.GivenFreeQty));
                }
                if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Category))
                {
                    // Barcode-wise category sum excludes lines flagged at both the brand and
                    // product levels.
                    availbleQty = _bodyDataSource.Where(x => x.Category.Id.Equals(productId) && x.Barcode.ToLower().Equals(eanCode.ToLower()) && x.FreeQtyGiven == false && x.IslMRPBrandWiseApply == false && x.IslMRPProductWiseApply == false).Sum(x => (x.Qty - x.GivenFreeQty));
                }

                isBarcodeWise = true;
                barcode = eanCode;
            }
            else
            {
                if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Product))
                {
                    availbleQty = _bodyDataSource.Where(x => x.Product.Id.Equals(productId) && x.FreeQtyGiven == false).Sum(x => (x.Qty - x.GivenFreeQty));
                }
                if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Brand))
                {
                    // Non-barcode brand path: no grandchildren leaves 0. A first ProductId of "1"
                    // counts the whole brand; otherwise only data's product within the brand
                    // counts.
                    var orderedList = xele.Elements().Elements().ToList();
                    if (orderedList != null && orderedList.Count > 0)
                    {
                        var pId = orderedList[0].Attribute("ProductId").Value;
                        if (!string.IsNullOrEmpty(pId) && pId == "1")
                        {
                            availbleQty = _bodyDataSource.Where(x => x.Brand.Id.Equals(productId) && x.FreeQtyGiven == false && x.IslMRPProductWiseApply == false).Sum(x => (x.Qty - x.GivenFreeQty));
                        }
                        else
                        {
                            availbleQty = _bodyDataSource.Where(x => x.Brand.Id.Equals(productId) && x.FreeQtyGiven == false && x.IslMRPProductWiseApply == false && x.Product.Id.Equals(data.Product.Id)).Sum(x => (x.Qty - x.GivenFreeQty));
                        }
                    }
                }
                if (schemeProType == Convert.ToInt32(SchemeOffersPropertyTypes.Category))
                {
                    // Category path mirrors the brand path, excluding lines with either least-MRP
                    // flag.
                    var orderedList = xele.Elements().Elements().ToList();
                    if (orderedList != null && orderedList.Count > 0)
                    {
                        var pId = orderedList[0].Attribute("ProductId").Value;
                        if (!string.IsNullOrEmpty(pId) && pId == "1")
                        {
                            availbleQty = _bodyDataSource.Where(x => x.Category.Id.Equals(productId) && x.FreeQtyGiven == false && x.FreeQtyGiven == false && x.IslMRPBrandWiseApply == false && x.IslMRPProductWiseApply == false).Sum(x => (x.Qty - x.GivenFreeQty));
                        }
                        else
                        {
                            // Example: category 4 has lines for product 7 (net 5) and product 9
                            // (net 1). With data on product 9 and a first grandchild ProductId
                            // other than "1", the result is 1.
                            availbleQty = _bodyDataSource.Where(x => x.Category.Id.Equals(productId) && x.FreeQtyGiven == false && x.FreeQtyGiven == false && x.IslMRPBrandWiseApply == false && x.IslMRPProductWiseApply == false && x.Product.Id.Equals(data.Product.Id)).Sum(x => (x.Qty - x.GivenFreeQty));
                        }
                    }
                }

            }

            return availbleQty;
        }

    }

}
