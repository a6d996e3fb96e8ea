/*
 * Binds the AdmissionType base to the MstFinanceType enum value, converted to an int, through both
 * constructors.
 */
using System;

using TalleTor;


namespace RalbeFen
{
    public class MstFinanceType : AdmissionType
    {
        public MstFinanceType()
            : base(Convert.ToInt32(LandevelEnums.MstTypeId.MstFinanceType))
        {
        }

        public MstFinanceType(bool forConfiguration)
            : base(true, Convert.ToInt32(LandevelEnums.MstTypeId.MstFinanceType))
        {
        }
    }
}
