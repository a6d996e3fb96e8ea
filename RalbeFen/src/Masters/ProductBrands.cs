/*
 * Brands master screen, built wholly by BaseMasterUC from the Brands master type id.
 */
using System;
using System.Linq.Expressions;
using TalleTor;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using DevExpress.Xpf.Grid;

namespace RalbeFen.Masters
{
    public class ProductBrands : BaseMasterUC
    {
        public ProductBrands()
            : base(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Brands))
        {
        }
        /// <summary>
        /// forConfiguration is never read: this overload always passes true to the base, with the
        /// same type id.
        /// </summary>
        public ProductBrands(bool forConfiguration)
            : base(true, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Brands))
        {

        }
    }
}
