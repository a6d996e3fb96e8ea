/*
 * Binds the base master control to the ECMMediumOfInstructions master type id as an int; the bool
 * overload additionally passes true as the base constructor's first argument.
 */
using System;
using TalleTor;

namespace RalbeFen
{
    public class ECMMediumOfInstructions : BaseMasterUC
    {
        #region "Constructor"

        public ECMMediumOfInstructions()
            : base(Convert.ToInt32(LandevelEnums.MstTypeId.ECMMediumOfInstructions))
        {
        }

        public ECMMediumOfInstructions(bool forConfiguration)
            : base(true, Convert.ToInt32(LandevelEnums.MstTypeId.ECMMediumOfInstructions))
        {
        }

        #endregion
    }
}
