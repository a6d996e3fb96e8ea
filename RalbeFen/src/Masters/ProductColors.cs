/*
 * Colors master screen, built wholly by BaseMasterUC from the Colors master type id.
 */
using System;
using System.Linq.Expressions;
using TalleTor;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using DevExpress.Xpf.Grid;

namespace RalbeFen.Masters
{
    public class ProductColors : BaseMasterUC
    {
        public ProductColors()
            : base(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Colors))
        {
        }
        /// <summary>
        /// forConfiguration is never read: this overload always passes true to the base, with the
        /// same type id.
        /// </summary>
        public ProductColors(bool forConfiguration)
            : base(true, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Colors))
        {

        }
    }
}
