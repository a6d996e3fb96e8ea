/*
 * Categories master screen, built wholly by BaseMasterUC from the Categories master type id.
 */
using System;
using System.Linq.Expressions;
using TalleTor;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using DevExpress.Xpf.Grid;

namespace RalbeFen.Masters
{
    public class ProductCategories : BaseMasterUC
    {
        public ProductCategories()
            : base(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Categories))
        {
        }
        /// <summary>
        /// forConfiguration is never read: this overload always passes true to the base, along with
        /// the same type id.
        /// </summary>
        public ProductCategories(bool forConfiguration)
            : base(true, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Categories))
        {

        }
    }
}
