/*
 * Ties the customer-account base to agent records through the integer value of their master-type
 * id.
 */
using System;

namespace RalbeFen.Masters
{
    public class Agents : CustomerAccounts
    {
        public Agents() : base(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Agents)) { }

        /// <summary>
        /// The base always receives true, whatever forConfiguration holds.
        /// </summary>
        public Agents(bool forConfiguration) : base(true, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Agents)) { }

    }
}
