/*
 * Specialises the master base class for pay modes by passing it the PayModes master type id.
 */
using System;

namespace RalbeFen.Masters
{
    public class PayModes : BaseMasterUC
    {
        public PayModes() : base(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.PayModes))
        {
        }

        /// <summary>
        /// Calls the base overload that takes true before the same type id.
        /// </summary>
        public PayModes(bool forConfiguration) : base(true, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.PayModes))
        {
        }

    }
}
