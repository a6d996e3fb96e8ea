/*
 * Product type master screen, built wholly by BaseMasterUC from the ProductType master type id.
 */
using System;
using System.Linq.Expressions;
using TalleTor;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using DevExpress.Xpf.Grid;

namespace RalbeFen.Masters
{
    public class ProductTypes : BaseMasterUC
    {
        public ProductTypes()
            : base(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ProductType))
        {
        }
        /// <summary>
        /// forConfiguration is never read: this overload always passes true to the base, with the
        /// same type id.
        /// </summary>
        public ProductTypes(bool forConfiguration)
            : base(true, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ProductType))
        {

        }
    }
}
