/*
 * Reuses the AdmissionType screen for the Standard master type rather than the Unit or
 * EnquiryLevels types.
 */
using System;
using TalleTor;

namespace RalbeFen.Masters
{
    public class DocumentsStructure : AdmissionType
    {
        public DocumentsStructure()
            : base(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Standard))
        {
        }

        /// <summary>
        /// Passes true ahead of the Standard type id, like the other configuration constructors.
        /// </summary>
        public DocumentsStructure(bool forConfiguration)
            : base(true, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Standard))
        {
        }
    }
}
