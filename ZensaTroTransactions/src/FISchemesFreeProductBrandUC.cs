using System.Collections.Generic;
using System.Xml.Linq;
using GarlaRex.Rules;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    /// <summary>
    /// The free-product dialog of a brand-wise or category-wise quantity scheme: as the
    /// product-wise one, with the sold quantity counted on the bill's lines of the scheme's brand
    /// and product (brand schemes) or of its category (category schemes).
    /// </summary>
    public class FISchemesFreeProductBrandUC : FISchemesFreeProductUC
    {
        public FISchemesFreeProductBrandUC(List<XElement> freeProductsList, FTransFeaturesData configData, decimal qty, int schemeProType, int schemeType, long brandId, long categoryId, long productId)
            : base(configData)
        {
            if (schemeProType == (int)SchemeOffersPropertyTypes.Category)
                FillFreeQtyProducts(freeProductsList, qty, "IsQtyCatgoryWiseApply", x => x.GetCMDTValue(FCols.SchemeCategory.ToString()).Id.Equals(categoryId));
            else
                FillFreeQtyProducts(freeProductsList, qty, "IsQtyBrandWiseApply", x => x.GetCMDTValue(FCols.SchemeBrand.ToString()).Id.Equals(brandId) && x.GetCMDTValue(FCols.Item.ToString()).Id.Equals(productId));
        }
    }
}
