/*
 * Reasons master screen, built wholly by BaseMasterUC from the Reasons master type id.
 */
using System;
using System.Linq.Expressions;
using TalleTor;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using DevExpress.Xpf.Grid;

namespace RalbeFen.Masters
{
    public class Reasons : BaseMasterUC
    {
        public Reasons()
            : base(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Reasons))
        {
        }
        /// <summary>
        /// forConfiguration is never read: this overload always passes true to the base, with the
        /// same type id.
        /// </summary>
        public Reasons(bool forConfiguration)
            : base(true, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Reasons))
        {
        }
    }
}
