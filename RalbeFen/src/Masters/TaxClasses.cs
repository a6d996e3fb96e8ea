/*
 * Points the generic master control at tax classes by passing the TaxClass master type id to its
 * base.
 */
using System;
using TalleTor;
using PrivoLia;

namespace RalbeFen.Masters
{
    public class TaxClasses : BaseMasterUC
    {
        public TaxClasses()
            : base(Convert.ToInt32(LandevelEnums.MstTypeId.TaxClass))
        {
        }

        /// <summary>
        /// The base always receives true, whatever value is passed in.
        /// </summary>
        public TaxClasses(bool forConfiguration)
            : base(true,Convert.ToInt32(LandevelEnums.MstTypeId.TaxClass))
        {
        }
    }
}
