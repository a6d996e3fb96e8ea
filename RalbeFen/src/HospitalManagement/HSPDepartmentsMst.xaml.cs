/*
 * Points BaseMasterUC at the HSP_DEPARTMENTS master type by its integer id; the bool overload
 * instead calls the base constructor whose first argument is true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.LandevelEnums;

namespace RalbeFen.HospitalManagement
{
    public class HSPDepartmentsMst : BaseMasterUC
    {
       

        public HSPDepartmentsMst()
            : base(Convert.ToInt32(MstTypeId.HSP_DEPARTMENTS))
        {
        }


        
        public HSPDepartmentsMst(bool forConfiguration)
            : base(true, Convert.ToInt32(MstTypeId.HSP_DEPARTMENTS))
        {
        }
    }
}
