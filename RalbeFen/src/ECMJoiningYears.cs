/*
 * Ties the base master control to the ECMJoiningYears master type id, converted to an int; the
 * overload taking a bool also passes true to the base constructor.
 */
using System;
using TalleTor;

namespace RalbeFen
{
    public class ECMJoiningYears : BaseMasterUC
    {
        #region "Constructor"

        public ECMJoiningYears()
            : base(Convert.ToInt32(LandevelEnums.MstTypeId.ECMJoiningYears))
        {
        }

        public ECMJoiningYears(bool forConfiguration)
            : base(true, Convert.ToInt32(LandevelEnums.MstTypeId.ECMJoiningYears))
        {
        }

        #endregion
    }
}
