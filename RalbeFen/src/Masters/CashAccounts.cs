/*
 * Ties the customer-account base to cash-account records through their master-type id, passed as
 * an int.
 */
using System;

namespace RalbeFen.Masters
{
    public class CashAccounts : CustomerAccounts
    {
        public CashAccounts() : base(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.CashAccounts)) { }

        /// <summary>
        /// Any forConfiguration value leads to the same base call with true.
        /// </summary>
        public CashAccounts(bool forConfiguration) : base(true, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.CashAccounts)) { }
    }
}
