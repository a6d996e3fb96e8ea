/*
 * Variants master screen, built wholly by BaseMasterUC from the Variants master type id.
 */
using System;
using System.Linq.Expressions;
using TalleTor;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using DevExpress.Xpf.Grid;

namespace RalbeFen.Masters
{
    public class ProductVariants : BaseMasterUC
    {
        public ProductVariants()
            : base(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Variants))
        {
        }
        /// <summary>
        /// forConfiguration is never read: this overload always passes true to the base, with the
        /// same type id.
        /// </summary>
        public ProductVariants(bool forConfiguration)
            : base(true, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Variants))
        {

        }
    }
}
