/*
 * Binds the shared master base control to the Department master type by passing that enum value as
 * an integer id.
 */
using System;
using TalleTor;

namespace RalbeFen
{
    public class Departments : BaseMasterUC
    {
        public Departments() : base(Convert.ToInt32(LandevelEnums.MstTypeId.Department))
        {

        }

        /// <summary>
        /// Calls the other base constructor, with true before the same Department type id.
        /// </summary>
        public Departments(bool forConfiguration) : base(true, Convert.ToInt32(LandevelEnums.MstTypeId.Department))
        {

        }
    }
}
