/*
 * Ties the customer-account base to bank-account records through their master-type id, passed as
 * an int.
 */
using System;

namespace RalbeFen.Masters
{
    public class BankAccounts : CustomerAccounts
    {
        public BankAccounts() : base(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BankAccounts)) { }

        /// <summary>
        /// The flag is not forwarded, so the base always gets true.
        /// </summary>
        public BankAccounts(bool forConfiguration) : base(true, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BankAccounts)) { }
    }
}
