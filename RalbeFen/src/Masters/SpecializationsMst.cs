/*
 * Subclass of BaseMasterUC that only supplies the Specializations master type id to its base
 * constructors.
 */
using GarlaRex;
using TalleTor;
using ZendaVan;
using RalbeFen.Reports;

namespace RalbeFen.Masters
{
    public class SpecializationsMst : BaseMasterUC
    {
        public SpecializationsMst()
            : base((int)LandevelEnums.MstTypeId.Specializations)
        {
        }

        /// <summary>
        /// Chooses the base overload that takes a leading true flag with the same type id.
        /// </summary>
        public SpecializationsMst(bool forConfiguration) : base(true, (int)LandevelEnums.MstTypeId.Specializations)
        {
        }
    }
}
