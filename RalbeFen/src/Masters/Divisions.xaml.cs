/*
 * Points the shared master screen at the Unit master type, passing the enum value as an integer
 * id.
 */
using TalleTor;

namespace RalbeFen.Masters
{
    public class Divisions : BaseMasterUC
    {
        public Divisions() : base(System.Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Unit))
        {
        }

        /// <summary>
        /// Passes true as the extra first base argument.
        /// </summary>
        public Divisions(bool forConfiguration)
            : base(true, System.Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Unit))
        {
        }
    }
}
