/*
 * Sets up the inherited customer-account control for suppliers by passing the Supplier master type
 * id to the base.
 */
using System;
using TalleTor;
using PrivoLia;

namespace RalbeFen.Masters
{
    public class SupplierAccounts : CustomerAccounts
    {
        public SupplierAccounts()
            : base(Convert.ToInt32(LandevelEnums.MstTypeId.Supplier))
        {
        }

        /// <summary>
        /// The base always receives true, whatever value is passed in.
        /// </summary>
        public SupplierAccounts(bool forConfiguration)
            : base(true ,Convert.ToInt32(LandevelEnums.MstTypeId.Supplier))
        {
        }
    }
}
