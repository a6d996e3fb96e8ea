/*
 * A BaseMasterUC subclass whose two constructors both pass the JobWorks master-type id to the base
 * class.
 */
using System;
using TalleTor;

namespace RalbeFen
{
    public class JobWorks : BaseMasterUC
    {
        /// <summary>
        /// Converts the JobWorks enum member to its integer value for the base constructor.
        /// </summary>
        public JobWorks()
            : base(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.JobWorks))
        {

        }

        /// <summary>
        /// Always passes true as the leading base argument, along with the same id.
        /// </summary>
        public JobWorks(bool forConfiguration)
            : base(true, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.JobWorks))
        {

        }
    }
}
