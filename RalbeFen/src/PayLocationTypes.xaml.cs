/*
 * Defines a master-data control for pay location types, converting the enum type id to an int for
 * either base constructor.
 */
using TalleTor;

namespace RalbeFen
{
    public class PayLocationTypes : BaseMasterUC
    {
        public PayLocationTypes()
            : base(System.Convert.ToInt32(LandevelEnums.MstTypeId.PayLocationType))
        {
        }

        public PayLocationTypes(bool forConfiguration)
            : base(true, System.Convert.ToInt32(LandevelEnums.MstTypeId.PayLocationType))
        {
        }
    }
}
