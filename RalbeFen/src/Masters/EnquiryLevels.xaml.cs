/*
 * Points the shared master screen at the EnquiryLevels master type, converting the enum to an
 * integer id.
 */
using TalleTor;

namespace RalbeFen.Masters
{
    public class EnquiryLevels : BaseMasterUC
    {
        public EnquiryLevels() : base(System.Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.EnquiryLevels))
        {
        }

        /// <summary>
        /// Same type id, with true passed first.
        /// </summary>
        public EnquiryLevels(bool forConfiguration)
            : base(true, System.Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.EnquiryLevels))
        {
        }
    }
}
