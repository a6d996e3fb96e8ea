/*
 * Product sub-type master screen, built wholly by BaseMasterUC from the ProductSubType master type
 * id.
 */
using System;
using System.Linq.Expressions;
using TalleTor;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using DevExpress.Xpf.Grid;

namespace RalbeFen.Masters
{
    public class ProductSubTypes : BaseMasterUC
    {
        public ProductSubTypes()
            : base(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ProductSubType))
        {
        }
        /// <summary>
        /// forConfiguration is never read: this overload always passes true to the base, with the
        /// same type id.
        /// </summary>
        public ProductSubTypes(bool forConfiguration)
            : base(true, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ProductSubType))
        {

        }
    }
}
