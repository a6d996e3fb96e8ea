/*
 * Passes either the Worker type id as an int or true to TmsBaseMasterUC.
 */
using TalleTor.Constants;
using System;

namespace RalbeFen
{
    public class Workers : TmsBaseMasterUC
    {
        public Workers() : base(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Worker)) { }

        /// <summary>
        /// The flag's value is not used; the base always receives true.
        /// </summary>
        public Workers(bool forConfiguration)
            : base(true)
        {
        }
    }
}
