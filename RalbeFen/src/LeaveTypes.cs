/*
 * Leave types master screen built on BaseMasterUC with the shift entitlements type id.
 */
using TalleTor;
using System;

namespace RalbeFen {
    public class LeaveTypes : BaseMasterUC {
        public LeaveTypes() : base(Convert.ToInt32(LandevelEnums.MstTypeId.SHIFTENTITLEMENTS_MST_TYPEID)) {
        }
    }
}
