/*
 * Styles master screen, built wholly by BaseMasterUC from the Styles master type id.
 */
using System;
using System.Linq.Expressions;
using TalleTor;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using DevExpress.Xpf.Grid;

namespace RalbeFen.Masters
{
    public class ProductStyles : BaseMasterUC
    {
        public ProductStyles()
            : base(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Styles))
        {
        }
        /// <summary>
        /// forConfiguration is never read: this overload always passes true to the base, with the
        /// same type id.
        /// </summary>
        public ProductStyles(bool forConfiguration)
            : base(true, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Styles))
        {

        }
    }
}
